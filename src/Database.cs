using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using UnityEngine;

using UnityEngine.UI;

public class Database : MonoBehaviour {
	public string gameName = "UNDEFINED";//You can change it in the UI.
	public string ApiUrl;

	public delegate void ScoreSavedDelegate(List<ScoreRecord> recordsList, int currentRecordIndex);

	public event ScoreSavedDelegate OnScoreSaved;

	/* Saves a new record in the database; the best records are delivered through OnScoreSaved.
	 */
	public ScoresInfo SaveRecord(ScoreRecord record) {
		// The result arrives later through OnScoreSaved; the coroutine stops if this component is
		// disabled or destroyed first.
		StartCoroutine (SaveAndDowload (record));

		//This coroutine will raise the OnScoreSaved event.

		return null;
	}
		
	private string BuildJsonBody(ScoreRecord record) {
		StringBuilder builder = new StringBuilder();

		// Nick and gameName are escaped as JSON strings, so any name makes a body the service
		// can parse.
		builder.Append("{\"Nick\":\"");
		builder.Append(EscapeJson(record.Nick));
		builder.Append("\",\"Score\":");
		builder.Append(record.Score);
		builder.Append(",\"GameName\":\"");
		builder.Append(EscapeJson(gameName));
		builder.Append("\"}");

		return builder.ToString();
	}

	private static string EscapeJson(string value) {
		StringBuilder builder = new StringBuilder();

		foreach (char c in value) {
			if (c == '"' || c == '\\')
				builder.Append('\\').Append(c);
			else if (c < ' ')
				builder.AppendFormat("\\u{0:x4}", (int) c);
			else
				builder.Append(c);
		}

		return builder.ToString();
	}

	private WWW BuildWWWRequest(string jsonInput) {
		Hashtable headers = new Hashtable ();
		headers.Add ("Content-Type", "application/json");

		byte[] bodyRaw = Encoding.UTF8.GetBytes (jsonInput);

		return new WWW (ApiUrl, bodyRaw, headers);

	}

	private IEnumerator SaveAndDowload(ScoreRecord record) {

		//The HTTP request
		// - Only necessary for saving the record in the Database.
		// - This should be done before the user goes to the 
		//   menu again, or if possible, even before the user goes
		//   to the HighscoresScene.

		string input = BuildJsonBody(record);

		WWW www = BuildWWWRequest (input);

		yield return www;

		//DEBUG: for testing purposes
		yield return new WaitForSeconds(3.0f);

		string jsonString = www.text;

		/* The jsonString has this Json format (n = should be a number):
		{
			"FirstRecord": jsonString or null,
			"SecondRecord": jsonString or null,
			"ThirdRecord": jsonString or null,
			"BeforeRecord": jsonString or null,
			"CurrentRecord": jsonString or null,
			"AfterRecord": jsonString or null
		}
		*/

		ScoresInfo scoreInfo = JsonToScoreInfo (jsonString);

		List<ScoreRecord> scoreList = BuildScoreList (scoreInfo);

		// The index is -1 when CurrentRecord is null or did not come back in the list.
		int currentRecordIndex = scoreInfo.CurrentRecord == null ? -1 : scoreList.FindIndex(x => x.Id == scoreInfo.CurrentRecord.Id);

		// The null check keeps the call from throwing when no listener has subscribed.
		if (OnScoreSaved != null) {
			this.OnScoreSaved (scoreList, currentRecordIndex);
		}
	}

	private ScoresInfo JsonToScoreInfo(string json) {
		ScoresInfo scoreInfo = new ScoresInfo ();

		JSONObject jo = new JSONObject (json);

		JSONObject jsonFirstRecord = jo.GetField ("FirstRecord"),
				   jsonSecondRecord = jo.GetField ("SecondRecord"),
				   jsonThirdRecord = jo.GetField ("ThirdRecord"),
			       jsonBeforeRecord = jo.GetField ("BeforeRecord"),
				   jsonCurrentRecord = jo.GetField ("CurrentRecord"),
				   jsonAfterRecord = jo.GetField ("AfterRecord");

		ScoreRecord recordOne = this.GetScoreRecordFromJson (jsonFirstRecord),
				    recordTwo = this.GetScoreRecordFromJson (jsonSecondRecord),
				    recordThree = this.GetScoreRecordFromJson (jsonThirdRecord),
				    recordBefore = this.GetScoreRecordFromJson (jsonBeforeRecord),
					recordCurrent = this.GetScoreRecordFromJson (jsonCurrentRecord),
					recordAfter = this.GetScoreRecordFromJson (jsonAfterRecord);

		scoreInfo.FirstRecord = recordOne;
		scoreInfo.SecondRecord = recordTwo;
		scoreInfo.ThirdRecord = recordThree;
		scoreInfo.BeforeRecord = recordBefore;
		scoreInfo.CurrentRecord = recordCurrent;
		scoreInfo.AfterRecord = recordAfter;

		return scoreInfo;
	}

	public List<ScoreRecord> BuildScoreList(ScoresInfo scoreInfo) {
		//An addition to the list must be ignored if the new element is
		//already there.

		//Add all records present in the ScoreInfo, all that are not null
		List<ScoreRecord> scoreList = new List<ScoreRecord>();

		if (scoreInfo.FirstRecord != null) {
			scoreList.Add (scoreInfo.FirstRecord);
		}
		if (scoreInfo.SecondRecord != null) {
			scoreList.Add (scoreInfo.SecondRecord);
		}
		if (scoreInfo.ThirdRecord != null) {
			scoreList.Add (scoreInfo.ThirdRecord);
		}
		if (scoreInfo.BeforeRecord != null) {
			scoreList.Add (scoreInfo.BeforeRecord);
		}
		if (scoreInfo.AfterRecord != null) {
			scoreList.Add (scoreInfo.AfterRecord);
		}
		if (scoreInfo.CurrentRecord != null) {
			scoreList.Add (scoreInfo.CurrentRecord);
		}

		this.LogList (scoreList);

		//Group by and transorm to list, this eliminates the super scpecial
		//edge case in the backend where the the Record to save is one of the
		//highest of the scoreboard.
		IEnumerable<ScoreRecord> scoreListGrouped = scoreList.GroupBy(record => record.Id)
											 .Select(grp => grp.First());

		// OrderBy is stable, so records with equal Ranking keep the order they were added in
		// above.
		var orderedScoreList = scoreListGrouped.OrderBy(record => record.Ranking);

		this.LogList (orderedScoreList.ToList ());

		return orderedScoreList.ToList ();
	}

	private ScoreRecord GetScoreRecordFromJson(JSONObject jsonObject) {
		// Only an object with exactly five fields counts as a record; a null field or any other
		// shape becomes a null entry and is skipped when the list is built.
		if (jsonObject == null || jsonObject.Count != 5)
			return null;

		ScoreRecord record = new ScoreRecord {
			Score = (int) jsonObject ["Score"].n,
			Nick = jsonObject ["Nick"].str,
			Ranking = (int) jsonObject ["Ranking"].n,
			Date = DateTime.Parse (jsonObject ["Date"].str),
			Id = (int) jsonObject["Id"].n
		};

		return record;
	}

	private void LogList(List<ScoreRecord> list) {
	}

}
