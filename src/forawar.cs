/*
 * Moves the object forward along its own axis, one unit per second.
 */
using UnityEngine;

public class forawar : MonoBehaviour 
{
    void Start () 
	{
        
	}
	
    void Update () 
	{
        transform.Translate(Vector3.forward * Time.deltaTime);

    }
}
