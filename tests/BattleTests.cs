/*
 * Drives the tutorial and battle scenes through Play, then checks UI state, ES2 values and printed
 * lines after simulated presses and elapsed time. Play.Open gives each test a fresh save folder,
 * saves the given key/value pairs, resets Time.timeScale to 1 and captures console output. Scene
 * loads, shares, ads and sounds are seen only as lines such as "scene Menu" in that output. Play
 * keeps the output in a static writer, so the assembly turns off test parallelization and tests
 * run one at a time.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Alternating ES2 keys and values, passed straight in as the params array of Play.Open: nanido
    /// 1 and 100 money, with no heal, fire or ads key.
    /// </summary>
    static readonly object[] FromMenu = { "nanido", 1, "money", 100 };

    [Fact]
    public void TutorialPagesMoveByHandAndWhenTheSliderFills()
    {
        Play.Open("Tutorial");
        Slider slider = Play.Get<Slider>("Slider");
        Transform pages = Play.Named("Pages").transform;
        // Two runs, 5 s and then 0.3 s more, before the position is read; by then the pages must
        // sit at x = -1200 and the slider must be back under 30.
        Engine.Run(5);
        Engine.Run(0.3f);
        Assert.Equal(-1200, pages.localPosition.x);
        Assert.True(slider.value < 30);
        // Two left presses and 0.3 s move the pages from -1200 to -200, a shift of 1000 in all.
        Play.Press("Tutrial.InputLeft");
        Play.Press("Tutrial.InputLeft");
        Engine.Run(0.3f);
        Assert.Equal(-200, pages.localPosition.x);
        // Ten right presses must be enough to leave the tutorial, because a single frame later the
        // output must show the Menu load.
        for (int i = 0; i < 10; i++)
        {
            Play.Press("Tutrial.InputRight");
        }
        Engine.Frame();
        Assert.Contains("scene Menu", Play.Output);
    }

    [Fact]
    public void TutorialClosesWhenFalsing()
    {
        Play.Open("Tutorial");
        Play.Press("Tutrial.Falsing");
        // The value is read right after Falsing, and it must be the same 1 s later, so closing
        // also stops the slider.
        float value = Play.Get<Slider>("Slider").value;
        Engine.Run(1);
        Assert.False(Play.Named("Tutrial").activeSelf);
        Assert.Equal(value, Play.Get<Slider>("Slider").value);
    }

    [Fact]
    public void PauseMenuHealsFillsTheGaugeAndSpecialAttacks()
    {
        // nanido 0 and two stored heals, so HealButton starts out usable.
        Play.Open("Battle1", "nanido", 0, "money", 100, "heal", 2);
        Slider hp = Play.Get<Slider>("PlayerUI");
        Button heal = Play.Get<Button>("HealButton");
        Assert.True(heal.interactable);
        // The first heal puts hp at 80 and the second at 100, which uses up both stored heals (2 →
        // 1 → 0). At 0, the saved value, the text and the button all show that none are left.
        Play.Press("Pause.Heal");
        Assert.Equal(80, hp.value);
        Assert.Equal("残り 1", Play.Get<Text>("HealText").text);
        Play.Press("Pause.Heal");
        Assert.Equal(100, hp.value);
        Assert.Equal(0, ES2.Load<int>("heal"));
        Assert.False(heal.interactable);

        Button special = Play.Get<Button>("SpecialButton");
        // The special charge completes between 9.9 s and 10.0 s after the scene opens.
        Engine.Run(9.9f);
        Assert.False(special.interactable);
        Engine.Run(0.1f);
        Assert.True(special.interactable);
        Assert.False(Play.Get<ParticleSystem>("Gear").isStopped);
        Player player = Play.Find<Player>();
        Collider collider = Play.Get<Collider>("SpecialCollider");
        // Using the special stops the Gear particles, sets muteki with its image and enables the
        // collider for less than 0.9 s. It also sets all three effects to the first colour and the
        // gear's angular drag to 0.8 (checked to 3 decimals).
        Play.Press("Pause.Special");
        Assert.True(Play.Get<ParticleSystem>("Gear").isStopped);
        Assert.False(special.interactable);
        Assert.True(player.muteki && player.mutekiImage.activeSelf && collider.enabled);
        Color[] colors = { new Color(1, 0.5f, 0, 1), new Color(0, 0.5f, 1, 1) };
        Assert.Equal(colors[0], Play.Get<ParticleSystem>("SpecialPar").main.startColor);
        Assert.Equal(colors[0], Play.Get<ParticleSystem>("SpecialBurstPar").main.startColor);
        Assert.Equal(colors[0], Play.Find<MeleeWeaponTrail>()._colors[0]);
        Assert.Equal(0.8f, Play.Get<Rigidbody2D>("Gear").angularDrag, 3);
        Engine.Run(0.9f);
        Assert.False(player.muteki || player.mutekiImage.activeSelf || collider.enabled);
        // The second special switches the effect colour from colors[0] to colors[1].
        Play.Press("Pause.Special");
        Assert.Equal(colors[1], Play.Get<ParticleSystem>("SpecialPar").main.startColor);
    }

    [Fact]
    public void PauseResumesGoesHomeRestartsAndShares()
    {
        Play.Open("Battle2", FromMenu);
        // FromMenu saves no heal key, so the count shows none and the button is off.
        Assert.Equal("残り 0", Play.Get<Text>("HealText").text);
        Assert.False(Play.Get<Button>("HealButton").interactable);
        // "rtap" pauses the game: timeScale drops to 0 and the pause canvas appears. Play resumes
        // both.
        Program.Run("rtap");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Named("PauseCanvas").activeSelf);
        Play.Press("Pause.Play");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Named("PauseCanvas").activeSelf);

        // The screenshot camera is on for under 0.1 s. The printed share line joins the message, a
        // link and the image path with " | ".
        Play.Press("Pause.Share");
        Assert.True(Play.Named("ScshoCam").activeSelf);
        Engine.Run(0.1f);
        Assert.False(Play.Named("ScshoCam").activeSelf);
        string image = Application.persistentDataPath + "/image.png";
        Assert.Contains("screenshot " + image, Play.Output);
        Assert.Contains("share 戦闘中！ #FlowerBlade2  | https://game.example/flowerblade2 | " + image, Play.Output);

        Program.Run("rtap");
        // Restart from pause sets timeScale back to 1 and turns on the paper filter. After 2.1 s
        // Battle2 has been printed twice: once by Play.Open and once by the restart.
        Play.Press("Pause.Restart");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Find<CameraFilterPack_Drawing_Paper3>().enabled);
        Engine.Run(2.1f);
        Assert.Equal(2, Play.Count("scene Battle2"));
        Play.Press("Pause.Home");
        Engine.Run(2.1f);
        Assert.Contains("scene Menu", Play.Output);
    }

    [Fact]
    public void NoPauseWhileTheFilterIsOn()
    {
        Play.Open("Battle1", FromMenu);
        // While the camera effect is on, "rtap" leaves timeScale at 1 and the pause canvas hidden.
        Play.Find<CameraEffectController>().EnableEffect();
        Program.Run("rtap");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Named("PauseCanvas").activeSelf);
    }

    [Fact]
    public void HitStopsFreezeAnimatorsAndTweens()
    {
        Play.Open("Battle1", FromMenu);
        HitStop hitStop = Play.Find<HitStop>();
        Transform player = Play.Named("Player").transform, enemy = Play.Named("Enemy").transform;
        Animator animator = player.GetComponent<Animator>();
        Tweener playerTween = player.DOLocalMoveX(10, 1).SetEase(Ease.Linear), enemyTween = enemy.DOLocalMoveX(10, 1).SetEase(Ease.Linear);
        // One frame runs so the two linear tweens have begun before the hit stop starts.
        Engine.Frame();
        // HitStopCor with 0.5 s sets both animator speeds to 0 and holds the player for at least
        // 0.45 s. By 1.65 s the player animator is back to speed 1 and the player tween reaches
        // 10, while the enemy stays where it was frozen.
        hitStop.StartCoroutine(hitStop.HitStopCor(0.5f, playerTween, enemyTween));
        float x = player.localPosition.x, enemyX = enemy.localPosition.x;
        Assert.Equal(0, animator.speed);
        Assert.Equal(0, enemy.GetComponent<Animator>().speed);
        Engine.Run(0.45f);
        Assert.Equal(x, player.localPosition.x);
        Engine.Run(1.2f);
        Assert.Equal(1, animator.speed);
        Assert.Equal(10, player.localPosition.x);
        Assert.Equal(enemyX, enemy.localPosition.x);

        enemyTween = enemy.DOLocalMoveX(0, 1);
        playerTween = player.DOLocalMoveX(0, 1);
        Engine.Frame();
        // HitStopCor2 also holds the enemy for at least 0.45 s, but afterwards both tweens run on
        // to their end value of 0.
        hitStop.StartCoroutine(hitStop.HitStopCor2(0.5f, playerTween, enemyTween));
        enemyX = enemy.localPosition.x;
        Engine.Run(0.45f);
        Assert.Equal(enemyX, enemy.localPosition.x);
        Engine.Run(1.2f);
        Assert.Equal(0, enemy.localPosition.x);
        Assert.Equal(0, player.localPosition.x);
    }

    [Fact]
    public void CameraShakesGearSpinsFireShowsAndFilterTurnsOff()
    {
        Play.Open("Battle1", "nanido", 0, "money", 100, "fire", true);
        Assert.True(Play.Named("Fire").activeSelf);
        Transform camera = Camera.main.transform;
        Vector3 start = camera.position;
        CameraControll control = Play.Find<CameraControll>();
        // Positions are compared as text, so differences below the printed precision do not count.
        // The 0.2 s shake has moved the camera at 0.1 s and put it back by 0.9 s.
        control.StartCoroutine(control.Shaking(0.2f, 1));
        Engine.Run(0.1f);
        Assert.NotEqual(start.ToString(), camera.position.ToString());
        Engine.Run(0.8f);
        Assert.Equal(start.ToString(), camera.position.ToString());

        // With argument 100, the gear's angular velocity reads 0.5 right after the press.
        Play.Press("Gear.Accel 100");
        Assert.Equal(0.5f, Play.Get<Rigidbody2D>("Gear").angularVelocity);

        CameraFilterPack_Drawing_Paper3 paper = Play.Find<CameraFilterPack_Drawing_Paper3>();
        Play.Press("CameraEffectController.EnableEffect");
        // With 0.5 as its argument, the filter is still on at 0.45 s and off by 0.55 s.
        Play.Press("CameraEffectController.DestroyEffectCor 0.5");
        Engine.Run(0.45f);
        Assert.True(paper.enabled);
        Engine.Run(0.1f);
        Assert.False(paper.enabled);

        Play.Open("Battle1", "nanido", 0, "money", 100, "fire", false);
        Assert.False(Play.Named("Fire").activeSelf);
    }

    [Fact]
    public void ResultRecordsTheClearBestTimeAndReward()
    {
        Play.Open("Battle3", FromMenu);
        // 65 s of play shows as "1:5" (1 min 5 s, seconds not padded). With nanido 1 the record
        // goes to the h3high keys, clear and kabegaming become 3, and money rises from 100 to 130.
        Engine.Run(65);
        Play.Press("Score.TimeScore");
        Assert.False(Play.Named("PlayerUI").activeSelf || Play.Named("EnemyUI").activeSelf);
        Assert.True(Play.Named("Result").activeSelf);
        Assert.Equal("Monster 3", Play.Get<Text>("MonsterName").text);
        Assert.Equal("New Record!", Play.Get<Text>("Best").text);
        Assert.Equal("1:5", Play.Get<Text>("Now").text);
        Assert.Equal(new[] { 1, 5, 3, 3, 130 }, new[] { "h3highMin", "h3highSec", "clear", "kabegaming", "money" }.Select(ES2.Load<int>));
        Assert.False(ES2.Load<bool>("fire"));
        Play.Press("Score.Share");
        Engine.Frame();
        Assert.Contains("share Monster 3撃破！ #FlowerBlade2 ", Play.Output);

        // A slower 70 s rerun keeps the 1:5 best and the saved 5 seconds.
        Program.Run("scene Battle3");
        Engine.Run(70);
        Play.Press("Score.TimeScore");
        Assert.Equal("1:5", Play.Get<Text>("Best").text);
        Assert.Equal(5, ES2.Load<int>("h3highSec"));
    }

    [Fact]
    public void ResultKeepsClearOnLowerStagesAndNoRecordOnATieOrUnknownDifficulty()
    {
        // With clear 5 above stage 2, clear stays 5 and kabegaming stays 0, and money goes from 0
        // to 20. An immediate finish ties the saved 0:0 best, and Best still shows 0:0.
        Play.Open("Battle2", "nanido", 0, "money", 0, "clear", 5, "kabegaming", 0, "2highMin", 0, "2highSec", 0);
        Play.Press("Score.TimeScore");
        Assert.Equal("0:0", Play.Get<Text>("Best").text);
        Assert.Equal(new[] { 5, 0, 20 }, new[] { "clear", "kabegaming", "money" }.Select(ES2.Load<int>));

        // With nanido 7 no record key is written at all, and Best shows 0:0.
        Play.Open("Battle2", "nanido", 7, "money", 0);
        Play.Press("Score.TimeScore");
        Assert.Equal("0:0", Play.Get<Text>("Best").text);
        Assert.False(ES2.Exists("2highMin"));
    }

    [Fact]
    public void ResultGoesToEndingAfterStageEight()
    {
        Play.Open("Battle8", FromMenu);
        Play.Press("Score.TimeScore");
        // After stage eight the Ending load comes between 7.4 s and 7.6 s after the result.
        Play.AssertLoadsAfter("Ending", 7.4f);
    }

    [Fact]
    public void ResultShowsAnAdEveryThirdHomeOrRestart()
    {
        Play.Open("Battle4", FromMenu);
        // Home, Restart and Restart make three result exits: the third plays exactly one rewarded
        // ad and resets the ads counter to 0. Battle4 is printed four times, once by Play.Open,
        // once by Program.Run and once by each restart.
        Play.Press("Score.Home");
        Engine.Run(1.6f);
        Assert.Contains("scene Menu", Play.Output);
        Program.Run("scene Battle4");
        Engine.Frame();
        Play.Press("Score.Restart");
        Engine.Run(1.6f);
        Play.Press("Score.Restart");
        Assert.Equal(0, ES2.Load<int>("ads"));
        Assert.Equal(1, Play.Count("ad rewardedVideo Finished"));
        Engine.Run(1.6f);
        Assert.Equal(4, Play.Count("scene Battle4"));

        // ads is already 2, so this Home would be the third exit, yet adsDisable true means no ad
        // line is printed.
        Play.Open("Battle4", "nanido", 0, "money", 0, "ads", 2, "adsDisable", true);
        Play.Press("Score.Home");
        Assert.DoesNotContain("ad rewardedVideo", Play.Output);
    }
}
