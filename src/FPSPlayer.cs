using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    // Where each lap starts; taken from the transform when the player starts.
    public Vector3 startingPosition;

    void Start()
    {
        startingPosition = transform.position;
    }
}
