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

/// <summary>
/// A touch area on the screen, in screen pixels from the bottom left as touches give them.
/// </summary>
[System.Serializable]
public class TouchScreenVal
{
	public Rect Area;
	public Texture2D Texture;
	Vector2 lastMousePosition;
	bool mouseDragging;

	/// <summary>
	/// How far a touch inside the area moved since the last frame; zero when nothing drags there.
	/// With mouseAsTouch a held mouse button counts as a touch.
	/// </summary>
	public Vector2 OnDragDirection(bool mouseAsTouch)
	{
		foreach (Touch touch in Input.touches)
		{
			if (Area.Contains(touch.position))
				return touch.deltaPosition;
		}

		Vector2 mousePosition = Input.mousePosition;
		bool wasDragging = mouseDragging;
		mouseDragging = mouseAsTouch && Input.GetMouseButton(0) && Area.Contains(mousePosition);
		Vector2 drag = wasDragging && mouseDragging ? mousePosition - lastMousePosition : Vector2.zero;
		lastMousePosition = mousePosition;
		return drag;
	}

	public void Draw()
	{
		// GUI rectangles count y from the top of the screen.
		GUI.DrawTexture(new Rect(Area.x, Screen.height - Area.y - Area.height, Area.width, Area.height), Texture);
	}
}
