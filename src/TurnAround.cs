/*
 * When a Player-tagged collider enters the trigger, this fades a black screen in, calls
 * Game.GameController.UpdateDistance, and teleports the player to its starting position. Every
 * Enemy-tagged object is shifted by the same offset, so the enemies keep their positions relative
 * to the player, and each Enemy gains speed and attack range. After half a second the speed text
 * appears; it fades three seconds later. The black screen then fades out, and while input speed is
 * below 2, player speed, music pitch and spawner enemy count rise first. ShowBlackScreen starts
 * both other coroutines, so the fade-out always follows the teleport.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurnAround : MonoBehaviour
{
    public Image BlackScreen;
    private Collider playerCollider;
    public InputControl inputController;
    public Text speedText;
    public AudioSource music;
    public AudioClip[] musicClips;
    public Spawner spawner;
    int index = 0;
    int iteration = 0;
    /// <summary>
    /// Player start position minus its position at the trigger; each enemy is moved by this vector.
    /// </summary>
    Vector3 transformDistanceVector;

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            playerCollider = other;
            StartCoroutine(ShowBlackScreen());   
        }            
    }

    public IEnumerator ShowBlackScreen()
    {
        WaitForSeconds wait001sec = new WaitForSeconds(0.01f);       
        // Alpha rises 0.05 about every 0.01 s, and the loop ends only once alpha passes 1.
        while (BlackScreen.color.a <= 1f)
        {
            Color c = BlackScreen.color;
            c.a += 0.05f;
            BlackScreen.color = c;    
            yield return wait001sec;           
        }

        Game.GameController.UpdateDistance();
        // Taken before the teleport, so it holds the full jump back to the start.
        transformDistanceVector = playerCollider.GetComponent<FPSPlayer>().startingPosition - playerCollider.transform.position;
        playerCollider.transform.position = playerCollider.GetComponent<FPSPlayer>().startingPosition;        
        MoveZombiesAlong();

        yield return new WaitForSeconds(0.5f);
        Color speedTextColor = speedText.color;
        speedTextColor.a = 1f;
        speedText.color = speedTextColor;
        StartCoroutine(HideSpeedText());                      

        StartCoroutine(HideBlackScreen());

    }

    void MoveZombiesAlong()
    {
        GameObject[] gameObjectArray = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject go in gameObjectArray)
        {
            go.transform.Translate(transformDistanceVector, Space.World);

            if (go.GetComponent<Enemy>() != null)
            {
                go.GetComponent<Enemy>().Speed += 0.15f;
                go.GetComponent<Enemy>().attackRange += 0.2f;
            }
        }
    }

    public void IncreaseMusicTempo()
    {
        // Pitch climbs 0.01 per call and stops growing once it is at or above 1.
        if (music.pitch < 1)
        {
            music.pitch += 0.01f;
        }
    }

    public void SendCustomEvent()
    {
    }

    public IEnumerator HideBlackScreen()
    {       
        WaitForSeconds wait001sec = new WaitForSeconds(0.01f);

        // The ramp only runs while speed is below 2, but the fade-out below runs either way.
        if (inputController.speed < 2)
        {
            iteration++;
            inputController.speed += 0.15f;
            IncreaseMusicTempo();          
            SendCustomEvent();

            if (spawner.enemyCount < 100)
            {
                // Adds 20 while the count is below 100, so a count of 90 ends at 110.
                spawner.enemyCount += 20;
            }

        }

        while (BlackScreen.color.a > 0f)
        {
            Color c = BlackScreen.color;
            c.a -= 0.1f;
            BlackScreen.color = c;
            yield return wait001sec;            
        }
    }

    public IEnumerator HideSpeedText()
    {
        WaitForSeconds wait001sec = new WaitForSeconds(0.01f); 

        yield return new WaitForSeconds (3.0f);
        while (speedText.color.a > 0f)
        {
            Color c = speedText.color;
            c.a -= 0.1f;
            speedText.color = c;
            yield return wait001sec;
        }
    }
}
