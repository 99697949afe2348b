/*
 * Runs the end-of-round screen. Start reads the round's points from PlayerPrefs, converts them to
 * money, adds that to the stored balance and saves it at once, so the animations only replay a
 * total already kept. AddMoneyRound counts the round money up on its label and then chains into
 * AddMoneyPlayer, which counts the balance up in the same steps. ScoreAnimation1 likewise chains
 * into ScoreAnimation2. Showing the name window, submitting the score to scoreListController,
 * opening the link and returning to the store are separate public actions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

public class ScoresController : MonoBehaviour 
{
    public Text RoundPoints;
    public Text RoundMoney;
    public Text YourMoney;
    public Text DistanceText;
    public Text BestDistanceText;
    public Text PlayerNameInput;
    public Text inputPlaceHolder;
    string playerName;
    int roundPoints;
    public int playerMoney;
    public int moneyPerPoint = 20;
    public GameObject InputWindow;
    public GameObject RanksWindow;
    public GameObject Loading;
    public GameObject RoundStatsWindow;
    public string Facebook;
    
    public AudioClip a1;
    public AudioClip a2;
    int roundMoney;
    int distance;
    int bestDistance;

    public ScoreListController scoreListController;

	// Use this for initialization
    public void Start () 
    {
        // Resetting timeScale to 1 lets the coroutines' timed waits advance even if the game was
        // left paused.
        Time.timeScale = 1;
        playerMoney = PlayerPrefs.GetInt("PlayerMoney");
        roundPoints = PlayerPrefs.GetInt("RoundPoints");
        // The distance shown and submitted is the same number as the round points.
        distance = roundPoints;
        bestDistance = PlayerPrefs.GetInt("BestDistance");

        DistanceText.text = distance.ToString();
        BestDistanceText.text = bestDistance.ToString();
        RoundPoints.text = roundPoints.ToString();
        
        roundMoney = roundPoints * moneyPerPoint;
        RoundMoney.text = roundMoney.ToString() + " $";
        // The balance is saved before any animation runs, so leaving the screen early still keeps
        // the round's money.
        playerMoney += roundMoney;
        PlayerPrefs.SetInt("PlayerMoney", playerMoney);
        // pointsPerTick is the points counted per tick and is never below 10. 150 points gives
        // 150/30 = 5, which is raised to 10, so each tick adds 200 and 3000 takes 15 ticks.
        pointsPerTick = roundPoints / 30;
        if (pointsPerTick < 10)
            pointsPerTick = 10;
        YourMoney.text = playerMoney.ToString() + " $";
	}

    int pointsPerTick;

    IEnumerator AddMoneyRound()
    {
        WaitForSeconds wait003sec = new WaitForSeconds(0.03f);
        audio.clip = a1;
        int  shownRoundMoney = 0;
        while (shownRoundMoney < roundMoney)
        {
            // The steps can pass roundMoney, so the label is set to the exact total after the
            // loop; with zero round money the loop never runs.
            shownRoundMoney += (moneyPerPoint * pointsPerTick);
            RoundMoney.text = shownRoundMoney.ToString() + " $";
            audio.Play();
            yield return wait003sec;
        }
        RoundMoney.text = roundMoney.ToString() + " $";

        // A short pause separates the round count from the balance count.
        yield return new WaitForSeconds(0.3f);

        StartCoroutine(AddMoneyPlayer());

        
    }

    IEnumerator AddMoneyPlayer()
    {
        WaitForSeconds wait003sec = new WaitForSeconds(0.03f);

        // roundMoneyLeft counts the round amount down while shownPlayerMoney counts the shown
        // balance up, in the same steps.
        int roundMoneyLeft = roundMoney;
        // The count starts from the balance before the round, because Start has already added the
        // round money.
        int shownPlayerMoney = playerMoney - roundMoney;
        audio.clip = a1;
        while (roundMoneyLeft > 0)
        {
            roundMoneyLeft -= (moneyPerPoint * pointsPerTick);
            shownPlayerMoney += (moneyPerPoint * pointsPerTick);
            YourMoney.text = shownPlayerMoney.ToString() + " $";
            audio.Play();
            yield return wait003sec;
        }
        // Any overshoot in the last step is replaced by the real balance, and the save writes the
        // same value Start stored.
        YourMoney.text = playerMoney.ToString() + " $";
        PlayerPrefs.SetInt("PlayerMoney", playerMoney);
    }


    IEnumerator ScoreAnimation1()
    {
        WaitForSeconds wait001sec = new WaitForSeconds(0.01f);
        audio.clip = a2;
        audio.Play();
        // The label jumps 20 points larger and shrinks one point per wait back to its starting
        // size.
        DistanceText.fontSize += 20;
        for (int i = 0; i < 20; i++)
        {
            DistanceText.fontSize--;
            yield return wait001sec;
        }
        StartCoroutine(ScoreAnimation2());
    }

    IEnumerator ScoreAnimation2()
    {
        WaitForSeconds wait001sec = new WaitForSeconds(0.01f);
        audio.clip = a2;
        audio.Play();
        BestDistanceText.fontSize += 20;
        for (int i = 0; i < 20; i++)
        {
            BestDistanceText.fontSize--;
            yield return wait001sec;
        }
    }

    public void ShowInputForSavingScore()
    {
        // if score list is active we are in the middle of sending the request to server
        // so we do nothing
        if (RanksWindow.active)
            return;
        RoundStatsWindow.SetActive(false);
        InputWindow.SetActive(true);
        string savedName = "name";
        // The fields are prefilled only when a name was saved earlier.
        if (PlayerPrefs.HasKey("PlayerName"))
        {
            savedName = PlayerPrefs.GetString("PlayerName");

            inputPlaceHolder.text = savedName;
            PlayerNameInput.text = savedName;
        }
    }

    public void SaveScore()
    {
        // An empty entry falls back to the placeholder text, which holds the saved name when one
        // exists.
        if (PlayerNameInput.text.Length < 1)
            playerName = inputPlaceHolder.text;
        else
            playerName = PlayerNameInput.text;

        PlayerPrefs.SetString("PlayerName", playerName);
        InputWindow.SetActive(false);
        // Showing RanksWindow here is what makes ShowInputForSavingScore return early while the
        // score is being added.
        RanksWindow.SetActive(true);

        ScoreRecord scoreRecord = new ScoreRecord();
        scoreRecord.Nick = playerName;
        scoreRecord.Score = distance;

        scoreListController.AddScore(scoreRecord);
    }

    public void LoadPage()
    {
        string eventName = "Facebook";
        var eventPayload = new Dictionary<string, object>
        {
            { "", 0 },
        };
        // An analytics event is logged before the page in the public URL field is opened.
        UnityAnalytics.CustomEvent(eventName, eventPayload);
        Application.OpenURL(Facebook);
    }

    public void Restart()
    {
        Loading.SetActive(true);
        // timeScale is a global setting that carries across scene loads, so it is reset again
        // before loading the STORE scene.
        Time.timeScale = 1;
        Application.LoadLevel("STORE");
    }
}
