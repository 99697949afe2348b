using UnityEngine;

public class GameController : MonoBehaviour
{
    public FPSPlayer Player;
    float roundDistance;

    /// <summary>
    /// Called at the end of a lap, before the player goes back to the start: the lap's distance
    /// is added to the round's total, saved as "RoundPoints" and kept as "BestDistance" when it
    /// beats it.
    /// </summary>
    public void UpdateDistance()
    {
        roundDistance += (Player.transform.position - Player.startingPosition).magnitude;
        int points = (int)roundDistance;
        PlayerPrefs.SetInt("RoundPoints", points);
        if (points > PlayerPrefs.GetInt("BestDistance"))
            PlayerPrefs.SetInt("BestDistance", points);
    }
}
