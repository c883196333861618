using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds a scene through the example host's builders and plays it as a player would.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one; the scene list and
    /// time scale are static and would otherwise carry over from the test before.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        Time.timeScale = 1;
    }

    static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        // Run rounds 0.04 / 0.02 to two frames whatever the time scale: the first builds the
        // pending scene at its end, the second sends Start to the new behaviours.
        Engine.Run(0.04f);
    }

    /// <summary>
    /// The game scene with the named panel loaded and started; Level1 is put away first, as each level
    /// does before it loads the next.
    /// </summary>
    static void Play(string panel)
    {
        Load(1);
        Panel().SetActive(false);
        GameManager.Instance.NextLevel(panel);
        // This frame sends Start to the new panel's behaviours, as Frame does for any behaviour
        // not yet started.
        Engine.Frame();
    }

    /// <summary>
    /// Single throws unless uiPanel has exactly one child, which fails the test.
    /// </summary>
    static GameObject Panel() => GameObject.Find("Canvas/uiPanel").transform.Cast<Transform>().Single().gameObject;

    static Transform Find(string name) => GameObject.Find(name).transform;

    static void Click(string name) => Assert.True(EventSystem.Click(name));

    /// <summary>
    /// Each Click runs the button's listeners at once, so repeated clicks happen with no frame,
    /// physics step or Update between them.
    /// </summary>
    static void Click(string name, int times) => Enumerable.Range(0, times).ToList().ForEach(i => Click(name));

    /// <summary>
    /// The console is restored in finally, so a throwing action does not leave later output going
    /// into this buffer.
    /// </summary>
    static string Output(Action action)
    {
        TextWriter standard = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(standard);
        }
        return output.ToString();
    }

    [Fact]
    public void LaunchPlaysTheMusicAndLoadsLevel1()
    {
        Load(1);
        AudioSource music = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal("bg", music.clip.name);
        // Instantiate's copy takes its prefab's name plus "(Clone)", which is how the tests tell
        // which level is loaded.
        Assert.Equal("Level1(Clone)", Panel().name);
    }

    [Fact]
    public void StartScreenStartsTheGameAndExitQuits()
    {
        Load(0);
        bool quit = false;
        Application.quitting += () => quit = true;
        // Quit only raises quitting, so the start screen stays loaded and startBtn can still be
        // clicked.
        Click("exitBtn");
        Assert.True(quit);
        Click("startBtn");
        // LoadScene waits for the end of a frame, so GameManager exists only after this one.
        Engine.Frame();
        Assert.NotNull(GameObject.Find("GameManager"));
    }

    [Fact]
    public void Level1TargetFallsOntoTheApple()
    {
        Play("Level1");
        Click("targetBtn");
        Engine.Run(1.5f);
        Assert.Equal("Level2(Clone)", Panel().name);
    }

    [Fact]
    public void Level2EnemyPatrolsAndIsWonOnTimeAndRestartsWhenBothMiss()
    {
        Play("Level2");
        Click("playerA");
        Engine.Run(1.2f);
        Assert.Equal("Level3(Clone)", Panel().name);

        Play("Level2");
        GameObject first = Panel();
        Transform enemy = Find("enemy");
        Engine.Run(3.2f);
        Assert.InRange(enemy.position.x, 2.8f, 3.1f);
        Assert.Equal(-1, enemy.localScale.x);
        Click("playerA");
        Click("playerB");
        Engine.Run(1.5f);
        // Compared with == rather than Assert.Null, so a destroyed panel counts as null; the
        // restart has put a fresh Level2 in its place.
        Assert.True(first == null);
        Assert.Equal("Level2(Clone)", Panel().name);
    }

    [Fact]
    public void Level3ChargeStaysFrom0To20AndAFullChargeReachesTheEnemy()
    {
        Play("Level3");
        Text charge = GameObject.Find("ball").GetComponentInChildren<Text>();
        Rigidbody2D player = Find("player").GetComponent<Rigidbody2D>();
        Click("player");
        Assert.Equal("0", charge.text);
        // Twenty-five clicks leave the text at 20, and the earlier player click left it at 0, so
        // the charge is checked at both bounds.
        Click("ball", 25);
        Assert.Equal("20", charge.text);
        Click("player");
        Assert.Equal("19", charge.text);
        // No frame has run since the click, so velocity.y is the launch alone, 20 / mass, before
        // gravity acts.
        Assert.Equal(20 / player.mass, player.velocity.y);
        Engine.Run(1);
        Assert.Equal("Level4(Clone)", Panel().name);
    }

    [Fact]
    public void Level4EnemyPushedOffRestartsAndThePlayerReachesIt()
    {
        Play("Level4");
        GameObject first = Panel();
        Click("ball", 8);
        Assert.Equal(-1.8f, Find("enemy").position.x, 3);
        Assert.Equal(-1.8f, Find("ball").position.x, 3);
        Engine.Run(1.5f);
        Assert.True(first == null);
        Click("player", 11);
        Assert.Equal(-1.4f, Find("player").position.x, 3);
        Engine.Frame();
        Assert.Equal("Level5(Clone)", Panel().name);
    }

    [Fact]
    public void Level5EitherPlayerReachesTheEnemy()
    {
        Play("Level5");
        Click("playerA", 5);
        Assert.Equal(1, Find("enemy").position.y, 3);
        Assert.Equal(2, Find("playerA").position.y, 3);
        Click("playerA");
        Engine.Frame();
        Assert.Equal("Level6(Clone)", Panel().name);

        Play("Level5");
        Click("playerB", 12);
        Assert.Equal(0.6f, Find("playerB").position.x, 3);
        Engine.Frame();
        Assert.Equal("Level6(Clone)", Panel().name);
    }

    [Fact]
    public void Level6BallMovesPlayerBOntoTheEnemy()
    {
        Play("Level6");
        Click("blockB");
        Engine.Frame();
        // Destroy waits for the end of a frame, so blockB goes from Find only after this Frame.
        Assert.Null(GameObject.Find("blockB"));
        Click("playerA");
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("star"));
        Assert.Equal(0, Find("playerB").position.x);
        Engine.Run(1);
        Assert.Equal("Level7(Clone)", Panel().name);
    }

    [Fact]
    public void Level7ChainHangsTheEnemyFromBallBAndFallsOntoPlayerB()
    {
        Play("Level7");
        Transform[] links = Panel().transform.Cast<Transform>().Where(link => link.gameObject.name == "link(Clone)").ToArray();
        Assert.Equal(7, links.Length);
        // The seventh link is the enemy's connectedBody; the physics step holds hinged bodies to
        // their connected body, so the enemy's y of -0.6 holds before any click.
        Assert.Same(links[6].GetComponent<Rigidbody2D>(), Find("enemy").GetComponent<HingeJoint2D>().connectedBody);
        Assert.Equal(-0.6f, Find("enemy").position.y, 3);
        Click("playerA");
        Engine.Run(2);
        Assert.Equal("Level8(Clone)", Panel().name);
    }

    [Fact]
    public void Level8PlayerAFallingRestartsAndPlayerBJumpsToTheEnemy()
    {
        Play("Level8");
        GameObject first = Panel();
        Click("playerA");
        Engine.Run(1.5f);
        Assert.True(first == null);
        Transform playerB = Find("playerB");
        Assert.Equal(1, playerB.localScale.x);
        Click("playerB");
        Engine.Frame();
        Assert.Equal(-1, playerB.localScale.x);
        Engine.Run(1);
        Assert.Equal("Complete(Clone)", Panel().name);
    }

    [Fact]
    public void CompleteBackButtonLoadsTheStartScreen()
    {
        Play("Complete");
        Click("backBtn");
        Engine.Frame();
        Assert.NotNull(GameObject.Find("StartPanel"));
    }

    [Fact]
    public void SoundButtonTogglesTheMusicAndEffectsPlayUnlessOff()
    {
        Load(1);
        AudioSource music = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        Image icon = GameObject.Find("soundBtn").GetComponent<Image>();
        Click("soundBtn");
        Assert.False(music.isPlaying);
        Assert.Equal("soundOff", icon.sprite.name);
        Click("soundBtn");
        Assert.True(music.isPlaying);
        Assert.Equal("soundOn", icon.sprite.name);
        SoundManager sound = SoundManager.Instance;
        // The printed line shows both the clip and the volume, 0.8; a missing clip and sound
        // turned off print nothing.
        Assert.Equal("audio: play once bg at volume 0.8", Output(() => sound.PlaySound("bg")).Trim());
        Assert.Empty(Output(() => sound.PlaySound("missing")));
        sound.SetSoundOn(false);
        Assert.Empty(Output(() => sound.PlaySound("bg")));
        sound.SetMusicVolume(0.5f);
        // AudioSource clamps volume to 0..1, so 0.5 arrives unchanged.
        Assert.Equal(0.5f, music.volume);
    }

    [Fact]
    public void RunnerBlocksComeApartAtTheRisingSpeedAndStopTimeOnThePlayer()
    {
        Load(2);
        Rigidbody2D player = Find("player").GetComponent<Rigidbody2D>();
        BlockGenerator generator = GameObject.Find("generator").GetComponent<BlockGenerator>();
        GameObject finish = GameObject.Find("finish");
        Engine.PressMouse();
        Engine.Frame();
        // Frame runs the physics step before Update, so the first press leaves an upward speed of
        // 6; next frame gravity takes 9.81 × 0.02 ≈ 0.196 off and the second press, in the air,
        // adds nothing.
        Assert.Equal(6, player.velocity.y, 3);
        Engine.PressMouse();
        Engine.Frame();
        Assert.Equal(6 - 9.81f * 0.02f, player.velocity.y, 3);

        // Three seconds are 150 frames, enough for a block to reach the player and stop time while
        // the finish object stays.
        Engine.Run(3);
        Assert.Equal(0, Time.timeScale);
        Assert.True(finish != null);

        Load(2);
        Assert.Equal(1, Time.timeScale);
        // Without the player, blocks run on to the finish, so the 600 frames (12 s) watch only the
        // speed and the spawn gaps.
        Object.Destroy(GameObject.Find("player"));
        generator = GameObject.Find("generator").GetComponent<BlockGenerator>();
        var spawns = new List<int>();
        for (int frame = 0; frame < 600; frame++)
        {
            var before = Engine.roots.Where(root => root.GetComponent<Block>()).ToDictionary(root => root, root => root.transform.position.x);
            Engine.Frame();
            var blocks = Engine.roots.Where(root => root.GetComponent<Block>()).ToList();
            // Each block that existed before the frame moved left by currentSpeed × 0.02, to four
            // decimals.
            Assert.All(blocks.Where(before.ContainsKey), block => Assert.Equal(-generator.currentSpeed * 0.02f, block.transform.position.x - before[block], 4));
            // A block is gone once it touches the finish at x -6.
            Assert.All(blocks, block => Assert.True(block.transform.position.x > -6));
            if (blocks.Any(block => !before.ContainsKey(block))) spawns.Add(frame);
        }
        // The speed must end between maxSpeed and one speedMultiplier step above it, 0.01 in the
        // runner scene.
        Assert.InRange(generator.currentSpeed, generator.maxSpeed, generator.maxSpeed + generator.speedMultiplier);
        Assert.True(spawns.Count > 5);
        // The gap is drawn from 0.1 to 1.2 s; the frame that the contact waits for and whole frames add at most 0.06 s.
        Assert.All(spawns.Zip(spawns.Skip(1), (a, b) => (b - a) * 0.02f), gap => Assert.InRange(gap, 0.1f, 1.26f));
    }

    [Fact]
    public void DaLangJumpsAt16OnItsButtonOrAClickInTheAirToo()
    {
        Load(2);
        Rigidbody2D body = Find("daLang").GetComponent<Rigidbody2D>();
        Click("daLang");
        Engine.Frame();
        Assert.Equal(16, body.velocity.y);
        Engine.PressMouse();
        Engine.Run(0.04f);
        Assert.Equal(16, body.velocity.y);
    }

    [Fact]
    public void EffectCatTrailGetsAPointEachFrame()
    {
        Load(2);
        TrailRenderer trail = GameObject.Find("effectCat").GetComponent<TrailRenderer>();
        int points = trail.positionCount;
        Engine.Run(0.1f);
        // 0.1 s is five frames of 0.02 s, and the trail gains one point in each.
        Assert.Equal(points + 5, trail.positionCount);
    }

    [Fact]
    public void GameUtilShufflesKeepingEveryItemAndRemovesAllChildren()
    {
        int[] items = Enumerable.Range(1, 8).ToArray();
        Assert.Contains(Enumerable.Range(0, 20), i => !GameUtil.RandomArray(items).SequenceEqual(Enumerable.Range(1, 8)));
        // Sorting a copy of items checks that every value is still there after the shuffles.
        Assert.Equal(Enumerable.Range(1, 8), items.OrderBy(item => item));

        var parent = new GameObject("parent");
        new GameObject("a").transform.SetParent(parent.transform);
        new GameObject("b").transform.SetParent(parent.transform);
        GameUtil.RemoveAllChild(parent);
        // RemoveAllChild's destroys wait for the end of the frame, so both children are still
        // present here.
        Assert.Equal(2, parent.transform.Cast<Transform>().Count());
        Engine.Frame();
        Assert.Empty(parent.transform.Cast<Transform>());
        // A null parent writes a line to the console instead of throwing.
        Assert.NotEmpty(Output(() => GameUtil.RemoveAllChild(null)));
    }

    [Fact]
    public void ResManagerLoadsOnceAndGivesNullForAMissingAsset()
    {
        Object level = ResManager.LoadResAsset<Object>("Level1", AssetEnum.UIPrefab);
        Assert.Equal("Level1", level.name);
        Assert.Same(level, ResManager.LoadResAsset<Object>("Level1", AssetEnum.UIPrefab));
        Assert.Equal("bg", ResManager.LoadResAsset<AudioClip>("bg", AssetEnum.Audio).name);
        // The cache key includes the kind, so the cached Audio clip bg is not returned for
        // UIPrefab, and the failed load is not kept.
        Assert.Null(ResManager.LoadResAsset<Object>("bg", AssetEnum.UIPrefab));
        Assert.Null(ResManager.LoadResAsset<Object>("Level9", AssetEnum.UIPrefab));
    }
}
