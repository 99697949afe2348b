using UnityEngine;

internal struct casthit
{
	public int index;
	public float distance;
	
	public string name;
}

/// <summary>
/// Nine screen regions: three rows, plus a left and right for each row.
/// </summary>
public enum TouchPosition { Top, Middle, Bottom, 
	TopLeft, TopRight, MiddleLeft, MiddleRight, BottomLeft, BottomRight }
