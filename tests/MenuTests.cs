/*
 * Drives the title and menu scenes through Play and checks the paper camera filter, hit effects,
 * panels, stage select, store, ad reward, wallpapers and tips against ES2 values, UI text and
 * printed lines. Each test starts from Play.Open's fresh save folder, so keys not passed to it,
 * such as fire, do not exist until the scene saves them. AssertPaper reads the first paper filter
 * found in the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static void AssertPaper(float correction, float fade, float corner)
    {
        CameraFilterPack_Drawing_Paper3 paper = Play.Find<CameraFilterPack_Drawing_Paper3>();
        // The three filter fields are compared as one array with exact float equality, so each
        // value must land exactly on its target.
        Assert.Equal(new[] { correction, fade, corner }, new[] { paper.Pencil_Correction, paper.Fade_With_Original, paper.Corner_Lose });
    }

    [Fact]
    public void TitleTapAfterHalfSecondCoversFilterAndLoadsMenu()
    {
        Play.Open("Title");
        Image panel = Play.Get<Image>("Panel");
        Assert.True(panel.color.r == 0 && panel.color.a > 0.9f);
        // The first tap comes right after opening. Only the tap at 0.5 s is followed, 3.4 s later,
        // by the filter at (0, 1, 1) and a clear panel, and the Menu load lands in the next 0.2 s.
        Engine.Tap(0, 1, 1);
        AssertPaper(1.8f, 0.5f, 1);
        Engine.Run(0.5f);
        Engine.Tap(0, 1, 1);
        Engine.Run(3.4f);
        AssertPaper(0, 1, 1);
        Assert.Equal(Color.clear, panel.color);
        Assert.DoesNotContain("scene Menu", Play.Output);
        Engine.Run(0.2f);
        Assert.Contains("scene Menu", Play.Output);
    }

    [Fact]
    public void MenuClearsFilterPlaysHitEffectsAndTogglesPanels()
    {
        Play.Open("Menu");
        Engine.Run(1.1f);
        AssertPaper(1, 0, 0);
        // Seventeen quick taps at screen centre leave only 16 HitEffect clones playing and 16 hit
        // sounds, placed at (0, 0, -15). After a further 1 s a tap plays the sound again, for 17
        // in all.
        for (int i = 0; i < 17; i++)
        {
            Engine.Tap(0, 960, 540);
        }
        ParticleSystem[] playing = Engine.objects.Where(o => o.name == "HitEffect(Clone)").Select(o => o.GetComponent<ParticleSystem>()).Where(p => !p.isStopped).ToArray();
        Assert.Equal(16, playing.Length);
        Assert.Equal(new Vector3(0, 0, -15).ToString(), playing[0].transform.position.ToString());
        Assert.Equal(16, Play.Count("sound hit"));
        Engine.Run(1);
        Engine.Tap(0, 960, 540);
        Assert.Equal(17, Play.Count("sound hit"));

        // MenuNarabe 1 opens the store at (-150, 0, 0), full size, and shrinks SelectPanel to 0. A
        // second press with the same index closes the store.
        Play.Press("MenuScene.MenuNarabe 1");
        Engine.Run(0.2f);
        Transform store = Play.Named("StorePanel").transform;
        Assert.Equal("(-150, 0, 0) (1, 1, 1)", store.position + " " + store.localScale);
        Assert.Equal(0, Play.Named("SelectPanel").transform.localScale.x);
        Play.Press("MenuScene.MenuNarabe 1");
        Engine.Run(0.2f);
        Assert.False(store.gameObject.activeSelf);
    }

    [Fact]
    public void StageSelectUnlocksShowsBestTimeAndStartsBattle()
    {
        // Normal best times use the 3high keys and Easy ones use e3high, so moving to Easy changes
        // "TIME 1:5" to "TIME 2:7". With no clear saved, only Level1 is usable and Level9 is
        // hidden.
        Play.Open("Menu", "3highMin", 1, "3highSec", 5, "e3highMin", 2, "e3highSec", 7);
        Play.Press("MenuScene.MenuNarabe 0");
        Assert.Equal(new[] { true, false, false, false, false, false, false, false }, Enumerable.Range(1, 8).Select(i => Play.Get<Button>("Level" + i).interactable));
        Assert.False(Play.Named("Level9").activeSelf);
        Play.Press("MonsterSelectScript.LevelSelect 3");
        Assert.Equal(new[] { "Monster3" }, Engine.objects.Where(o => o.name.StartsWith("Monster") && o.activeSelf).Select(o => o.name));
        Assert.Equal("TIME 1:5", Play.Get<Text>("BestTime").text);
        Play.Press("MonsterSelectScript.NanidoSelectLeft");
        Assert.Equal("Easy", Play.Get<Text>("Difficulty").text);
        Assert.Equal("TIME 2:7", Play.Get<Text>("BestTime").text);
        // Starting the battle plays one hit sound, saves nanido -1 and loads Battle3 between 2.9 s
        // and 3.1 s later.
        Play.Press("MonsterSelectScript.BattleStart");
        Assert.Equal(1, Play.Count("sound hit"));
        Assert.Equal(-1, ES2.Load<int>("nanido"));
        Play.AssertLoadsAfter("Battle3", 2.9f);
    }

    [Fact]
    public void StageSelectOpensAllLevelsAtEightClearsAndKeepsDifficultyInRange()
    {
        Play.Open("Menu", "clear", 8);
        Play.Press("MenuScene.MenuNarabe 0");
        Assert.True(Enumerable.Range(1, 8).All(i => Play.Get<Button>("Level" + i).interactable));
        Assert.True(Play.Named("Level9").activeSelf);
        // Difficulty is held in -1..1. Two lefts stop at -1, and three rights from -1 would reach
        // 2 but stop at 1, shown as "Hard".
        Play.Press("MonsterSelectScript.NanidoSelectLeft");
        Play.Press("MonsterSelectScript.NanidoSelectLeft");
        Assert.Equal(-1, ES2.Load<int>("nanido"));
        Play.Press("MonsterSelectScript.NanidoSelectRight");
        Play.Press("MonsterSelectScript.NanidoSelectRight");
        Play.Press("MonsterSelectScript.NanidoSelectRight");
        Assert.Equal("Hard", Play.Get<Text>("Difficulty").text);
        Assert.Equal(1, ES2.Load<int>("nanido"));
    }

    [Fact]
    public void StoreSellsHealAndRefusesFireWithoutMoney()
    {
        Play.Open("Menu");
        Text money = Play.Get<Text>("Money");
        Assert.Equal("100  P", money.text);
        // Heal costs 30, so money goes 100 → 70 → 40. Fire costs 80, so at 40 it is refused
        // without saving fire and its button stays usable.
        Play.Press("StoreSelct.HealItem");
        Assert.Equal("70  P", money.text);
        Assert.Equal(1, ES2.Load<int>("heal"));
        Play.Press("StoreSelct.HealItem");
        Play.Press("StoreSelct.FireItem");
        Assert.Equal("40  P", money.text);
        Assert.Equal(2, ES2.Load<int>("heal"));
        Assert.False(ES2.Exists("fire"));
        Assert.True(Play.Get<Button>("FireButton").interactable);
    }

    [Fact]
    public void StoreSellsFireOnce()
    {
        Play.Open("Menu", "money", 100);
        // Fire takes 100 to 20, saves fire true and disables its button, so it can be bought once.
        Play.Press("StoreSelct.FireItem");
        Assert.Equal("20  P", Play.Get<Text>("Money").text);
        Assert.True(ES2.Load<bool>("fire"));
        Assert.False(Play.Get<Button>("FireButton").interactable);
    }

    [Fact]
    public void OtherPaysForTheAdOpensLinksAndPanels()
    {
        Play.Open("Menu", "money", 40);
        // A finished ad adds 100, taking 40 to 140. The four link presses each print one url line.
        Play.Press("OtherSelect.MoviePlay");
        Assert.Contains("ad rewardedVideo Finished", Play.Output);
        Assert.Equal("140  P", Play.Get<Text>("Point").text);
        Play.Press("OtherSelect.OpenZenrolioTwitter");
        Play.Press("OtherSelect.OpenWeb");
        Play.Press("OtherSelect.OpenPon");
        Play.Press("OtherSelect.PonPon");
        Assert.Equal(4, Play.Output.Split('\n').Count(l => l.StartsWith("url https://")));
        Play.Press("OtherSelect.MovieParmi");
        // Both panels scale to 1 within 0.3 s and back to 0 after their close presses.
        Play.Press("OtherSelect.OpenOtOt");
        Engine.Run(0.3f);
        Assert.Equal(1, Play.Named("MovieParmi").transform.localScale.x);
        Assert.Equal(1, Play.Named("OtherOthers").transform.localScale.x);
        Play.Press("OtherSelect.CancelMovie");
        Play.Press("OtherSelect.CloseOtOt");
        Engine.Run(0.3f);
        Assert.Equal(0, Play.Named("MovieParmi").transform.localScale.x);
        Assert.Equal(0, Play.Named("OtherOthers").transform.localScale.x);
    }

    [Fact]
    public void OtherPaysNothingWhenTheAdFailed()
    {
        Play.Open("Menu", "money", 40);
        // The ad stub reports Failed for the next show, and money stays at 40.
        Advertisement.nextResult = ShowResult.Failed;
        Play.Press("OtherSelect.MoviePlay");
        Assert.Contains("ad rewardedVideo Failed", Play.Output);
        Assert.Equal(40, ES2.Load<int>("money"));
    }

    [Fact]
    public void WallpaperCyclesTheUnlockedOnesAndIsKept()
    {
        Play.Open("Menu");
        Assert.Equal(0, ES2.Load<int>("clear"));
        Assert.Equal(0, ES2.Load<int>("kabegami"));
        Image image = Play.Get<Image>("Wallpaper");
        // With clear 0, right presses cycle between two wallpapers only (0 → 1 → 0), and a left
        // press from 0 wraps to 1. The choice is saved in kabegami, so reloading Menu shows
        // wallpaper1 again.
        Play.Press("Kabegami.InputRight");
        Assert.Equal("wallpaper1", image.sprite.name);
        Assert.Equal(1, ES2.Load<int>("kabegami"));
        Play.Press("Kabegami.InputRight");
        Assert.Equal("wallpaper0", image.sprite.name);
        Play.Press("Kabegami.InputLeft");
        Assert.Equal("Wallpaper 1", Play.Get<Text>("WallpaperTitle").text);
        Program.Run("scene Menu");
        Assert.Equal("wallpaper1", Play.Get<Image>("Wallpaper").sprite.name);
    }

    [Fact]
    public void NewWallpaperIsAnnouncedForThreeSeconds()
    {
        // A saved kabegaming of 2 announces Wallpaper 3 and is reset to 0 at once. The banner
        // grows to full height within 0.3 s and is gone after 3 s more.
        Play.Open("Menu", "kabegaming", 2);
        Transform banner = Play.Named("Kabegaming").transform;
        Assert.Equal("壁紙「Wallpaper 3」を手に入れた。", banner.GetComponent<Text>().text);
        Assert.Equal(0, ES2.Load<int>("kabegaming"));
        Engine.Run(0.3f);
        Assert.Equal(1, banner.localScale.y);
        Engine.Run(3);
        Assert.Equal(0, banner.localScale.y);
    }

    [Fact]
    public void TipsCycleOpenAndClose()
    {
        Play.Open("Menu");
        Text title = Play.Get<Text>("TipTitle");
        // Left from Tip 0 wraps to Tip 4 and right wraps back to 0. One more right selects Tip 1,
        // which InputTips opens and Finish closes.
        Play.Press("Tips.InputLeft");
        Assert.Equal("Tip 4", title.text);
        Play.Press("Tips.InputRight");
        Assert.Equal("Tip 0", title.text);
        Play.Press("Tips.InputRight");
        Play.Press("Tips.InputTips");
        Engine.Run(0.3f);
        Assert.True(Play.Named("Tip 1").activeSelf);
        Assert.Equal(1, Play.Named("Tip").transform.localScale.x);
        Play.Press("Tips.Finish");
        Engine.Run(0.3f);
        Assert.False(Play.Named("Tip 1").activeSelf);
        Assert.Equal(0, Play.Named("Tip").transform.localScale.x);
    }
}
