using UnityEngine;

/// <summary>
/// The player's look input and run speed, set by FPSInputController and TurnAround.
/// </summary>
public class InputControl : MonoBehaviour
{
    public float lookX;
    public float lookY;
    public float speed;
}
