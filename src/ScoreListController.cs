using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Saves the player's record through the Database and shows the ranks it returns, one row a
/// record, the player's own row in its own colour.
/// </summary>
public class ScoreListController : MonoBehaviour
{
    public Database database;
    public Text[] Rows;
    public Color RowColor;
    public Color PlayerRowColor;

    void Start()
    {
        database.OnScoreSaved += ShowScores;
    }

    public void AddScore(ScoreRecord record)
    {
        database.SaveRecord(record);
    }

    void ShowScores(List<ScoreRecord> recordsList, int currentRecordIndex)
    {
        for (int i = 0; i < Rows.Length; i++)
        {
            Rows[i].text = i < recordsList.Count ? recordsList[i].Ranking + ". " + recordsList[i].Nick + "  " + recordsList[i].Score : "";
            Rows[i].color = i == currentRecordIndex ? PlayerRowColor : RowColor;
        }
    }
}
