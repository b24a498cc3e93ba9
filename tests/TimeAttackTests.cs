/*
 * Drives the TimeAttack scene through scripted input and simulated time, checking its countdown,
 * scoring, pause, game-over, screenshot and special-attack behaviour. Open seeds the select and
 * hige preferences before loading the scene, and the tests later read hige back to see whether a
 * run's count was stored as the best.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimeAttackTests
{
    static void Open(int select, int hige)
    {
        // Preferences are written before the scene command and one frame runs afterwards, so the
        // high-score label already shows hige when a test reads it.
        Play.Open("Ending");
        PlayerPrefs.SetInt("select", select);
        PlayerPrefs.SetInt("hige", hige);
        Program.Run("scene TimeAttack");
        Engine.Frame();
    }

    [Fact]
    public void TimeAttackCountsDownScoresAndKeepsTheHighScore()
    {
        Open(2, 1);
        // A select of 2 yields two spawner clones; a select of 0 yields none.
        Assert.Equal(2, Engine.objects.Count(o => o.name == "Creater(Clone)"));
        Assert.Equal("最高記録：1体", Play.Get<Text>("HighScore").text);
        // The countdown starts at 30, so 1.1 seconds leaves 29.
        Engine.Run(1.1f);
        Assert.Equal("残り時間：29", Play.Get<Text>("LastTime").text);
        Play.Press("SystemManager.ScorePlus");
        Play.Press("SystemManager.ScorePlus");
        Assert.Equal("撃破数：2体", Play.Get<Text>("Score").text);
        Assert.True(Play.Get<Text>("TimePlus").enabled);
        Engine.Run(0.15f);
        Assert.False(Play.Get<Text>("TimePlus").enabled);

        // While paused, 5 seconds pass with the countdown unchanged.
        Program.Run("rtap");
        Assert.True(Play.Named("Stops").activeSelf);
        Engine.Run(5);
        Assert.Equal("残り時間：29", Play.Get<Text>("LastTime").text);
        Play.Press("SystemManager.Play");
        // 30.2 seconds outlasts the 29 remaining; a count of 2 beats the stored 1, so hige becomes
        // 2 and time stops.
        Engine.Run(30.2f);
        Assert.Equal("残り時間：0", Play.Get<Text>("LastTime").text);
        Assert.Equal("撃破数：2体", Play.Get<Text>("GameOverText").text);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("hige"));
        Program.Run("scene TimeAttack");
        Engine.Frame();
        Assert.Equal("最高記録：2体", Play.Get<Text>("HighScore").text);
        Play.Press("SystemManager.ScorePlus");
        // A failed game-over keeps hige at 2 even though one kill was scored.
        Play.Press("SystemManager.GameOver false");
        Assert.Equal("失敗", Play.Get<Text>("GameOverText").text);
        Assert.Equal(2, PlayerPrefs.GetInt("hige"));

        Play.Press("SystemManager.ScreenShotMode");
        Assert.False(Play.Named("HighScorePanel").activeSelf);
        Program.Run("tap 1 1");
        Assert.True(Play.Named("HighScorePanel").activeSelf);
        Play.Press("SystemManager.SceneChange 1");
        Engine.Frame();
        // Changing scene restores the time scale to 1.
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("scene Menu", Play.Output);
    }

    [Fact]
    public void SpecialAttackSoundsTwentyTimesAndReturnsTheButton()
    {
        Open(1, 0);
        Program.Run("rtap");
        Play.Press("SystemManager.SpecialAttack SpecialButton");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Named("SpecialButton").activeSelf);
        Assert.True(Play.Get<Collider>("SpecialCollider").enabled);
        Engine.Run(1.1f);
        Assert.Equal(20, Play.Count("sound slash"));
        Assert.False(Play.Get<Collider>("SpecialCollider").enabled);
        // The button stays hidden at 9.9 seconds and returns by 10.1.
        Engine.Run(8.8f);
        Assert.False(Play.Named("SpecialButton").activeSelf);
        Engine.Run(0.2f);
        Assert.True(Play.Named("SpecialButton").activeSelf);
    }

    [Fact]
    public void NoSpawnersOrCountdownWithoutSelectAndNoHighScoreOnLowerCount()
    {
        Open(0, 3);
        Engine.Run(2);
        Assert.DoesNotContain(Engine.objects, o => o.name == "Creater(Clone)");
        Assert.Equal("残り時間：30", Play.Get<Text>("LastTime").text);
        Play.Press("SystemManager.ScorePlus");
        // A count of 1 is below the stored 3, so hige stays 3.
        Play.Press("SystemManager.GameOver true");
        Assert.Equal(3, PlayerPrefs.GetInt("hige"));
    }
}
