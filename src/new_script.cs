/*
 * Exposes a field of a two-value enum, for setting in the inspector.
 */
using UnityEngine;

public class new_script : MonoBehaviour {

	public enum Type { one, two };
	public Type type;
	
	
}
