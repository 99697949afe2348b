/*
 * Checks the Scores scene: figures and money from saved preferences, the share link and restart,
 * and the online table. The table is served by a local HttpListener that the game reaches through
 * the SCORE_SERVER_URL variable. The last two tests call the Database component directly, one of
 * them its private JSON reader, to pin down how records merge and which shapes are read.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.UI;
using Xunit;

public class ScoresTests : SceneTest
{
    [Fact]
    public void TheRoundsFiguresShowAndItsMoneyIsSaved()
    {
        // 150 points earn 3000 at 20 a point; with 100 already held, the player ends on 3100,
        // which is saved back.
        Load("Scores", ("RoundPoints", 150), ("BestDistance", 200), ("PlayerMoney", 100));
        Assert.Equal("150", Find<Text>("RoundPoints").text);
        Assert.Equal("150", Find<Text>("Distance").text);
        Assert.Equal("200", Find<Text>("BestDistance").text);
        Assert.Equal("3000 $", Find<Text>("RoundMoney").text);
        Assert.Equal("3100 $", Find<Text>("YourMoney").text);
        Assert.Equal(3100, PlayerPrefs.GetInt("PlayerMoney"));

        Run("Scores LoadPage");
        Assert.Equal("Facebook", UnityAnalytics.events[^1]);
        Assert.Equal("https://www.facebook.com/", Application.openedURL);

        // Taken before Restart, so the check reaches this object whatever the scene holds
        // afterwards.
        GameObject loading = Object("Loading");
        Run("Scores Restart");
        Assert.True(loading.activeSelf);
        Assert.Equal("STORE", Application.requestedLevel);
    }

    static string PointTheGameAtAFreeAddress()
    {
        // Port 0 lets the system pick a free port, which is read and then released for a listener
        // to take. The base ends in a slash, as HttpListener prefixes need.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        string address = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
        port.Stop();
        Environment.SetEnvironmentVariable("SCORE_SERVER_URL", address + "scores");
        return address;
    }

    [Fact]
    public void SavedScoresComeBackRankedWithThePlayersRowMarked()
    {
        HttpListener server = ScoreServer.Start(PointTheGameAtAFreeAddress());
        try
        {
            Load("Scores", ("RoundPoints", 40));
            // The name, with a quote and a backslash, must come back unchanged. 200 frames give
            // the save more than three seconds of simulated time.
            Run("Scores ShowInputForSavingScore", "type NameInput Ann \"Q\" \\o/", "Scores SaveScore", "frames 200");
            Assert.Equal("1. Ann \"Q\" \\o/  40", Find<Text>("Row1").text);
            Assert.Equal(Gold, Find<Text>("Row1").color);

            PlayerPrefs.SetInt("RoundPoints", 90);
            // Host.Load rather than Load keeps PlayerPrefs; with nothing typed, the row still
            // carries the first name.
            Host.Load("Scores");
            Run("Scores ShowInputForSavingScore", "type NameInput", "Scores SaveScore", "frames 200");
            Assert.Equal("1. Ann \"Q\" \\o/  90", Find<Text>("Row1").text);
            Assert.Equal(Gold, Find<Text>("Row1").color);
            // Two rows for one name show that each save is its own record, ranked by score, with
            // only the player's row in gold.
            Assert.Equal("2. Ann \"Q\" \\o/  40", Find<Text>("Row2").text);
            Assert.Equal(White, Find<Text>("Row2").color);
            Assert.Equal("", Find<Text>("Row3").text);
        }
        finally
        {
            // Clearing the variable keeps later tests off this server.
            server.Stop();
            Environment.SetEnvironmentVariable("SCORE_SERVER_URL", null);
        }
    }

    [Fact]
    public void AnAnswerWithoutThePlayersRecordStillShowsTheRanks()
    {
        var server = new HttpListener();
        server.Prefixes.Add(PointTheGameAtAFreeAddress());
        server.Start();
        // Serves exactly one request with a fixed body whose CurrentRecord is null, whatever was
        // posted.
        Task.Run(() =>
        {
            HttpListenerContext context = server.GetContext();
            byte[] body = Encoding.UTF8.GetBytes("{\"FirstRecord\":{\"Id\":1,\"Nick\":\"Bo\",\"Score\":50,\"Ranking\":1,\"Date\":\"2026-01-02\"},\"CurrentRecord\":null}");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        });
        try
        {
            Load("Scores", ("RoundPoints", 40));
            Run("Scores ShowInputForSavingScore", "Scores SaveScore", "frames 200");
            Assert.Equal("1. Bo  50", Find<Text>("Row1").text);
            // With no current record, no row is the player's, so the only row stays white.
            Assert.Equal(White, Find<Text>("Row1").color);
        }
        finally
        {
            server.Stop();
            Environment.SetEnvironmentVariable("SCORE_SERVER_URL", null);
        }
    }

    [Fact]
    public void TheScoreListIsOrderedByRankingWithOneRecordOfEachId()
    {
        Database database = new GameObject("Database").AddComponent<Database>();
        var current = new ScoreRecord { Id = 7, Ranking = 10 };
        // SecondRecord and BeforeRecord share Id 2 and give one entry; rankings 1, 2, 10 and 11
        // order the ids 1, 2, 7 and 8.
        var list = database.BuildScoreList(new ScoresInfo
        {
            FirstRecord = new ScoreRecord { Id = 1, Ranking = 1 },
            SecondRecord = new ScoreRecord { Id = 2, Ranking = 2 },
            BeforeRecord = new ScoreRecord { Id = 2, Ranking = 2 },
            CurrentRecord = current,
            AfterRecord = new ScoreRecord { Id = 8, Ranking = 11 },
        });
        Assert.Equal(new[] { 1, 2, 7, 8 }, list.ConvertAll(record => record.Id));
    }

    [Fact]
    public void ARecordOfAnotherShapeIsLeftOut()
    {
        Database database = new GameObject("Database").AddComponent<Database>();
        string record = "\"Id\":3,\"Nick\":\"Bo\",\"Score\":5,\"Ranking\":2";
        string json = "{\"FirstRecord\":{" + record + "},\"SecondRecord\":{" + record + ",\"Date\":\"2026-01-02\",\"X\":1},"
            + "\"ThirdRecord\":null,\"CurrentRecord\":{" + record + ",\"Date\":\"2026-01-02\"}}";
        // JsonToScoreInfo is private, so it is called through reflection.
        var info = (ScoresInfo)typeof(Database).GetMethod("JsonToScoreInfo", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(database, new object[] { json });
        // The record without Date and the one with an extra X are both dropped, an explicit null
        // stays null, and only the record with all five fields is read.
        Assert.Null(info.FirstRecord);
        Assert.Null(info.SecondRecord);
        Assert.Null(info.ThirdRecord);
        Assert.Equal("Bo", info.CurrentRecord.Nick);
        Assert.Equal(2, info.CurrentRecord.Ranking);
    }
}
