/*
 * Builds every scene's objects in code, as a scene file would hold them. Register adds the
 * HitEffect resource and then the scenes in build order: Title 0, Menu 1, Tutorial 2, Battle1 to
 * Battle9 at 3 to 11, Ending 12, TimeAttack 13. A builder runs inside Engine.Load while loading is
 * set, so Make puts each new object straight into Engine.objects, Add fills script fields by
 * reflection, and no Awake runs until the whole scene stands.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes in build order, with the objects, tags, names and fields that the scripts look up,
/// set as Unity's loader would set them. The art is blank placeholders named by what they show.
/// </summary>
public static class Scenes
{
    // Stands for the game ID that the ads dashboard gives this game.
    const string AdsGameId = "1000000";

    public static void Register()
    {
        // Built as a non-looping particle system, then taken out of the scene by AddResource, so
        // it is reachable only through Resources.Load("HitEffect").
        GameObject hit = new GameObject("HitEffect");
        Add<ParticleSystem>(hit, "loop", false);
        Engine.AddResource("HitEffect", hit);
        Engine.AddScene("Title", BuildTitle);
        Engine.AddScene("Menu", BuildMenu);
        Engine.AddScene("Tutorial", BuildTutorial);
        for (int stage = 1; stage <= 9; stage++)
        {
            // A copy for each pass: the lambda would otherwise capture the one loop variable and
            // see 10 when it runs.
            int level = stage;
            Engine.AddScene("Battle" + stage, () => BuildBattle(level));
        }
        // Ending builds nothing, so loading it leaves an empty scene.
        Engine.AddScene("Ending", () => { });
        Engine.AddScene("TimeAttack", BuildTimeAttack);
    }

    /// <summary>
    /// scale sets all three axes, so scale 0 builds the object collapsed to a point; left at their
    /// defaults, the arguments give an active, untagged root object.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float scale = 1)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        o.transform.parent = parent == null ? null : parent.transform;
        o.transform.localScale = new Vector3(scale, scale, scale);
        o.SetActive(active);
        return o;
    }

    // Adds a component and sets its serialized fields, given as name, value pairs.
    static T Add<T>(GameObject o, params object[] fields) where T : Component, new()
    {
        // Fields come as name, value pairs at even and odd indices. The lookup finds private
        // fields declared on T and public ones it inherits; a name it cannot find gives a null
        // FieldInfo and throws. Each value must already have the field's exact type: "maxValue",
        // 300f works where 300 would throw.
        T component = o.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
        return component;
    }

    static Text Label(string name, GameObject parent = null, string text = "")
    {
        return Add<Text>(Make(name, parent), "text", text);
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static AudioSource Sound(GameObject o, string clip)
    {
        return Add<AudioSource>(o, "clip", new AudioClip { name = clip });
    }

    static void MainCamera(bool filterOn)
    {
        // The MainCamera tag is what Camera.main looks for; z -10 sets the camera back from the
        // scene.
        GameObject camera = Make("Main Camera", tag: "MainCamera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        Add<Camera>(camera);
        // The paper filter is on in Title and Menu, off in Tutorial and the battles; TimeAttack
        // gets no camera at all, so Camera.main is null there.
        Add<CameraFilterPack_Drawing_Paper3>(camera, "enabled", filterOn);
    }

    static void BuildTitle()
    {
        MainCamera(true);
        GameObject title = Make("Title");
        Add<Title>(title);
        Add<ParticleSystem>(title);
        Sound(title, "title");
        Add<CameraEffectController>(title);
        GameObject panel = Make("Panel");
        Add<Image>(panel);
        Add<Panel>(panel);
    }

    static void BuildMenu()
    {
        MainCamera(true);
        // The order fixes the indices of the menuChild array that MenuScene receives: 0 select, 1
        // store, 2 other, 3 wallpaper, 4 tips.
        string[] names = { "SelectPanel", "StorePanel", "OtherPanel", "WallpaperPanel", "TipsPanel" };
        // Every panel starts inactive, at scale 0 and at x -500.
        GameObject[] panels = names.Select(n => Make(n, active: false, scale: 0)).ToArray();
        foreach (GameObject panel in panels)
        {
            panel.transform.localPosition = new Vector3(-500, 0, 0);
        }

        GameObject select = panels[0];
        // Level1 to Level8 start non-interactable, each holding its number 1 to 8 in i; Level9 is
        // a separate, inactive button passed as level9Button.
        for (int i = 1; i <= 8; i++)
        {
            GameObject button = Make("Level" + i, select);
            Add<Button>(button, "interactable", false);
            Add<AvailebleButton>(button, "i", i);
        }
        GameObject level9 = Make("Level9", select, false);
        Add<Button>(level9);
        // Ten monster images, Monster0 to Monster9, of which only Monster0 starts active.
        GameObject[] monsters = Enumerable.Range(0, 10).Select(i => Make("Monster" + i, select, i == 0)).ToArray();
        foreach (GameObject monster in monsters)
        {
            Add<Image>(monster, "sprite", Art(monster.name));
        }
        Text best = Label("BestTime", select);
        Text difficulty = Label("Difficulty", select, "Normal");

        Text money = Label("Money", panels[1]);
        Button fire = Add<Button>(Make("FireButton", panels[1]));

        Text point = Label("Point", panels[2]);
        GameObject movie = Make("MovieParmi", panels[2], scale: 0);
        GameObject others = Make("OtherOthers", panels[2], scale: 0);

        // Eleven wallpaper entries; the image and its title start on entry 0.
        Kabegami.SpriteSet[] wallpapers = Enumerable.Range(0, 11).Select(i => new Kabegami.SpriteSet { sprite = Art("wallpaper" + i), str = "Wallpaper " + i }).ToArray();
        Image wallpaper = Add<Image>(Make("Wallpaper", panels[3]), "sprite", wallpapers[0].sprite);
        Text wallpaperTitle = Label("WallpaperTitle", panels[3], wallpapers[0].str);
        GameObject kabegaming = Make("Kabegaming");
        // Kabegaming is a root object, not under a panel, collapsed on y only.
        kabegaming.transform.localScale = new Vector3(1, 0, 1);
        Text kabegamingText = Add<Text>(kabegaming);

        GameObject tipParent = Make("Tip", panels[4], scale: 0);
        // Five titles, Tip 0 to Tip 4; each tip object takes its title as its name and starts
        // inactive, and TipTitle shows the first one.
        string[] tipTitles = Enumerable.Range(0, 5).Select(i => "Tip " + i).ToArray();
        GameObject[] tips = tipTitles.Select(t => Make(t, tipParent, false)).ToArray();
        Text tipTitle = Label("TipTitle", panels[4], tipTitles[0]);

        // One System object carries every menu script; each field name string must match the
        // script's field spelling exactly, or Add throws.
        GameObject system = Make("System");
        Add<MenuScene>(system, "menuChild", panels);
        Add<CameraEffectController>(system);
        AudioSource sound = Sound(system, "hit");
        Add<StoreSelct>(system, "shojikinText", money, "fireButton", fire);
        Add<MonsterSelectScript>(system, "higeText", best, "monsterSelectObj", monsters, "startSE", sound, "nanidoText", difficulty, "level9Button", level9);
        Add<OtherSelect>(system, "pointText", point, "movieParmi", movie, "otherOthers", others, "gameId", AdsGameId);
        Add<Kabegami>(system, "spriteSets", wallpapers, "image", wallpaper, "titleText", wallpaperTitle, "kabegaming", kabegaming, "kabegamingTxt", kabegamingText);
        Add<Tips>(system, "tips", tips, "parent", tipParent, "TipsTitle", tipTitles, "titleText", tipTitle);
    }

    static void BuildTutorial()
    {
        MainCamera(false);
        GameObject overlay = Make("Tutrial");
        GameObject pages = Make("Pages", overlay);
        pages.transform.localPosition = new Vector3(-200, 0, 0);
        // Ten pages, Page0 to Page9, under Pages, which sits at x -200.
        for (int i = 0; i < 10; i++)
        {
            Add<Image>(Make("Page" + i, pages), "sprite", Art("tutorial" + i));
        }
        Slider slider = Add<Slider>(Make("Slider", overlay), "maxValue", 300f);
        Add<Tutrial>(overlay, "tutrial", pages, "slider", slider, "parent", overlay);
    }

    static void BuildBattle(int stage)
    {
        MainCamera(false);
        // Tagged Player, with MutekiImage and Fire as inactive children handed to its scripts.
        GameObject player = Make("Player", tag: "Player");
        Add<Player>(player, "mutekiImage", Make("MutekiImage", player, false));
        Add<Animator>(player);
        Add<HitFire>(player, "fire", Make("Fire", player, false));
        GameObject enemy = Make("Enemy", tag: "Enemy");
        // enemyName carries the stage number: stage 3 gives "Monster 3".
        Add<Enemy>(enemy, "enemyName", "Monster " + stage);
        Add<Animator>(enemy);
        GameObject gear = Make("Gear", tag: "Gear");
        Add<ParticleSystem>(gear);
        // The Rigidbody2D is added inside the call and that same instance goes into rb2D; its
        // angularDrag of 1 replaces the default 0.05.
        Add<Gear>(gear, "rb2D", Add<Rigidbody2D>(gear, "angularDrag", 1f));

        // maxValue is set by Add before value because the Slider clamps to maxValue: against the
        // default maxValue of 1, a value of 50 would become 1. PlayerUI starts at 50 of 100,
        // EnemyUI full.
        Add<Slider>(Make("PlayerUI"), "maxValue", 100f).value = 50;
        Add<Slider>(Make("EnemyUI"), "maxValue", 100f).value = 100;
        Add<Slider>(Make("SpecialGage"), "maxValue", 600f);
        Add<ParticleSystem>(Make("SpecialBurstPar"));
        Add<MeleeWeaponTrail>(Make("Sword"), "_colors", new[] { new Color(1, 1, 1, 1) });
        Make("ScshoCam");
        // PauseCanvas and Result start inactive, so their children are missed by Find and
        // FindWithTag and get no Update until activated.
        GameObject pauseCanvas = Make("PauseCanvas", active: false);
        Button heal = Add<Button>(Make("HealButton", pauseCanvas), "interactable", false);
        Text healText = Label("HealText", pauseCanvas);
        Button special = Add<Button>(Make("SpecialButton"), "interactable", false);
        Collider collider = Add<Collider>(Make("SpecialCollider"), "enabled", false);
        ParticleSystem specialParticles = Add<ParticleSystem>(Make("SpecialPar"));
        Color[] colors = { new Color(1, 0.5f, 0, 1), new Color(0, 0.5f, 1, 1) };
        GameObject result = Make("Result", active: false);
        Text best = Label("Best", result);
        Text now = Label("Now", result);
        Text monsterName = Label("MonsterName", result);

        // Tagged System, so scripts can reach it with FindWithTag.
        GameObject system = Make("System", tag: "System");
        Add<CameraEffectController>(system);
        Add<HitStop>(system);
        Add<CameraControll>(system);
        Add<SocialConnector.Pause>(system, "pauseCanvas", pauseCanvas, "specialCol", collider, "specialPar", specialParticles, "healButton", heal, "spButton", special, "healTxt", healText, "color", colors);
        Add<SocialConnector.Score>(system, "highText", best, "nowText", now, "child", result, "monNameText", monsterName, "stageInt", stage, "gameId", AdsGameId);
    }

    static void BuildTimeAttack()
    {
        // Made and then taken out of the scene by Asset, so Creater lives only in SystemManager's
        // creater field and is never updated or listed by show.
        GameObject creater = Engine.Asset(Make("Creater"));
        Text score = Label("Score", text: "撃破数：0体");
        Text lastTime = Label("LastTime");
        Text timePlus = Label("TimePlus", text: "+0.05");
        timePlus.enabled = false;
        Text highScore = Label("HighScore", Make("HighScorePanel"));
        GameObject gameOver = Make("GameOver", active: false);
        Text gameOverText = Label("GameOverText", gameOver);
        GameObject stops = Make("Stops", active: false);
        Make("SpecialButton");
        ParticleSystem specialParticles = Add<ParticleSystem>(Make("SpecialPar"));
        Collider collider = Add<Collider>(Make("SpecialCollider"), "enabled", false);

        GameObject system = Make("System");
        Add<SystemManager>(system, "scoreTxt", score, "gameOverObj", gameOver, "gotxt", gameOverText, "highScore", highScore, "lastTime", lastTime, "timePlus", timePlus, "stops", stops, "creater", creater, "spPar", specialParticles, "spCol", collider, "aS", Sound(system, "slash"));
    }
}
