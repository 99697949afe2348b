using UnityEngine;
using UnityEngine.UI;

public class temp : MonoBehaviour 
{
    public bool isButtonEnabled = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Requires a Button on this object, and copies its enabled state every frame.
        isButtonEnabled = GetComponent<Button>().enabled;

        
	}
}
