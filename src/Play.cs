using UnityEngine;

public class Play : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Pressing the Fire1 input on any frame goes straight to the Demo scene.
        if(Input.GetButtonDown("Fire1"))
        {
            Application.LoadLevel("Demo");
        }
	}
}
