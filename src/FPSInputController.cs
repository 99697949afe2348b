using UnityEngine;

public class FPSInputController : MonoBehaviour {
	
	public InputControl InputControl;
	public TouchScreenVal TouchAim;

    public Texture2D ImgButton;

	public float TouchSensMult = 0.05f;
	
	void Start()
	{
		// Run the game at 60 frames per second
		Application.targetFrameRate = 60;
		
		// Hide mouse cursor when locking mouse
		Screen.lockCursor = true;
	}
	
	void Update()
     {       
		// Touch to action
		Vector2 TouchPos = TouchAim.OnDragDirection(true);

		// Vertical drag is scaled less (1/24 vs 1/10) and sign-flipped, so a drag of 48 gives
		// lookY -2.
		InputControl.lookX = TouchPos.x / 10;
		InputControl.lookY = -TouchPos.y / 24;
	}
		
	
	void OnGUI()
	{
		TouchAim.Draw();
	}
}
