// Each job of the game, through the scene that the example builds, run by the stand-in's frame loop.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's scene is global: one test at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private readonly GameManager manager;

    public GameTests()
    {
        SceneManager.LoadScene(1);
        manager = Program.BuildRun();
    }

    /// <summary>
    /// Keys go down only in the first of the frames. Seconds round to 0.02 s frames, so Run(0.1f)
    /// is 5 frames and Run(0.02f) is one.
    /// </summary>
    private static void Run(float seconds, params KeyCode[] keys)
    {
        foreach (var key in keys) Host.Press(key);
        for (int frames = (int)System.Math.Round(seconds * 50); frames > 0; frames--) Host.Frame(0.02f);
    }

    private static CharacterMovement Player() => GameObject.FindWithTag("Player").GetComponent<CharacterMovement>();

    /// <summary>
    /// The position adds to the prefab's collider center, so x acts as an offset from the lane the
    /// prefab's box was built in.
    /// </summary>
    private static GameObject Spawn(GameObject prefab, float x, float z) => Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);

    [Fact]
    public void PlayLoadsTheNextScene()
    {
        // The constructor left scene 1 active, so the next scene is build index 2.
        new GameObject("Menu").AddComponent<SceneSelect>().loadSceneNext();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SpaceStartsARunOnlyWhileStopped()
    {
        // The speeds are zeroed first, so the asserted 1 and 2 can only have been set by Space
        // starting the run.
        manager.StandSpeed = manager.MoveSpeed = 0;
        Run(0.1f, KeyCode.Space);
        var position = GameObject.FindWithTag("Player").transform.position;
        Assert.Equal((0f, 0f, 0f), (position.x, position.y, position.z));
        Assert.Equal((1f, 2f), (manager.StandSpeed, manager.MoveSpeed));
        Assert.Equal("Coins: 0\nHighScore: 0", manager.coinInfo.text);
        Assert.Equal("", manager.resetInfo.text);
        Assert.False(manager.stopped);

        var player = Player();
        player.coins = 2;
        manager.updateCoins(2);
        // A second Space during a run neither replaces the player nor resets its coins.
        Run(0.1f, KeyCode.Space);
        Assert.Same(player, Player());
        Assert.Equal("Coins: 2\nHighScore: 0", manager.coinInfo.text);
    }

    [Fact]
    public void SetsSpawnAtTheSpawnPointOnlyWhileRunning()
    {
        // While stopped, no set appears in 1.5 s. One appears in the very frame Space starts the
        // run, at the spawn point's z = 100, and a second one appears once spawnTime has passed
        // again.
        manager.spawnTime = 1;
        Run(1.5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Set"));
        Run(0.02f, KeyCode.Space);
        Assert.Equal(100, Assert.Single(GameObject.FindGameObjectsWithTag("Set")).transform.position.z);
        Run(1.1f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Set").Length);
    }

    [Fact]
    public void DodgeMovesOneLaneAndStopsAtTheOuterLanes()
    {
        Run(0.1f, KeyCode.Space);
        var player = Player();
        Run(1, KeyCode.A);
        // The second A finds the player already in the outer left lane and leaves it there. Each 1
        // s Run gives the dodge time to reach the lane's x.
        Run(1, KeyCode.A);
        Assert.Equal(SIDE.Left, player.player_side);
        Assert.Equal(-Program.XValue, player.transform.position.x, 0.01);
        Run(1, KeyCode.RightArrow);
        // From the left lane, two right presses pass through the middle lane to the right one.
        Run(1, KeyCode.D);
        Assert.Equal(Program.XValue, player.transform.position.x, 0.01);
        Run(1, KeyCode.LeftArrow);
        Assert.Equal(SIDE.Mid, player.player_side);
        Assert.Equal(0, player.transform.position.x, 0.01);
    }

    [Fact]
    public void JumpRisesAndLandsWithNoJumpInMidAir()
    {
        Run(0.1f, KeyCode.Space);
        var player = Player().transform;
        Run(0.3f, KeyCode.W);
        // Above y = 1 the player's box, which runs from its feet to its feet + 2, no longer meets
        // a low barrier's 0 to 1 box.
        Assert.True(player.position.y > 1);
        // UpArrow pressed in the air starts no second jump: 1.06 s after take-off the player is
        // back on the ground.
        Run(0.76f, KeyCode.UpArrow);
        Assert.Equal(0, player.position.y);
    }

    [Fact]
    public void RollPassesUnderAHighBarrier()
    {
        Run(0.1f, KeyCode.Space);
        var player = Player();
        var controller = player.GetComponent<CharacterController>();
        Run(0.02f, KeyCode.S);
        Assert.Equal(1, controller.height);
        // set4's box is at x = 0, so this barrier stands in the player's lane, 2.5 ahead.
        Spawn(manager.set4, 0, 2.5f);
        Run(0.8f);
        Assert.False(player.killed);
        Run(0.5f);
        Assert.Equal(2, controller.height);
    }

    [Fact]
    public void CoinCountsPlaysHidesAndGoes()
    {
        Run(0.1f, KeyCode.Space);
        // set7's box is at -XValue, so spawning it at XValue puts the coin in the middle lane, 2
        // ahead.
        var coin = Spawn(manager.set7, Program.XValue, 2);
        coin.GetComponent<MoveScript>().boostTime = 0.3f;
        Run(0.5f);
        Assert.Equal("Coins: 1\nHighScore: 0", manager.coinInfo.text);
        Assert.True(coin.GetComponent<AudioSource>().isPlaying);
        Assert.False(coin.GetComponent<MeshRenderer>().enabled);
        Assert.True(coin.transform.rotation.y > 0);
        // At 0.5 s the collected coin is still a Set in the scene, only hidden; 0.2 s later it is
        // gone.
        Assert.Single(GameObject.FindGameObjectsWithTag("Set"));
        Run(0.2f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Set"));
    }

    [Fact]
    public void SpringGivesASuperJumpForBoostTime()
    {
        Run(0.1f, KeyCode.Space);
        var player = Player();
        // The spring's box is at x = 0, so this spring is in the player's lane, 1.5 ahead.
        Spawn(manager.spring, 0, 1.5f);
        Run(0.5f);
        Assert.True(manager.GetComponent<AudioSource>().isPlaying);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Set"));
        Assert.Equal("SUPER JUMP!!!", manager.jumpInfo.text);
        Run(0.04f, KeyCode.W);
        // The expected height is one 0.02 s step at 1.5 times JumpPower.
        Assert.Equal(player.JumpPower * 1.5f * 0.02f, player.transform.position.y, 0.0001);
        Run(player.boostTime);
        Assert.False(player.jump_higher);
        Assert.Equal("", manager.jumpInfo.text);
    }

    [Fact]
    public void CrashKillsOnceAndKeepsTheHighScore()
    {
        Run(0.1f, KeyCode.Space);
        var player = Player();
        player.coins = 3;
        // A high barrier sits 3 ahead in the player's lane, and the W jump does not clear it.
        // set6's box is at +XValue, so spawning it at -XValue runs the train in the middle lane,
        // 14 ahead.
        Spawn(manager.set4, 0, 3);
        Spawn(manager.set6, -Program.XValue, 14);
        Run(0.55f, KeyCode.W);
        Assert.True(player.killed);
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
        Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Falling"));
        Assert.Equal(0, player.transform.position.y);
        Assert.Equal(3, manager.HighScore);
        Assert.Equal("Press |Space|", manager.resetInfo.text);
        Assert.Equal((0f, 0f, true), (manager.StandSpeed, manager.MoveSpeed, manager.stopped));

        // The train behind runs into the dead player.
        player.coins = 5;
        Run(0.5f);
        // A second hit on the dead player does not lift HighScore to 5, so a death is counted
        // once.
        Assert.Equal(3, manager.HighScore);

        Run(0.1f, KeyCode.Space);
        // The new run brings a new player and resets coins to 0, while the high score of 3 carries
        // over.
        Assert.NotSame(player, Player());
        Assert.Equal("Coins: 0\nHighScore: 3", manager.coinInfo.text);
        // Dying this time with 0 coins leaves HighScore at 3, so it never drops.
        Spawn(manager.set1, 0, 2);
        Run(0.5f);
        Assert.True(Player().killed);
        Assert.Equal(3, manager.HighScore);
    }

    [Fact]
    public void ObstaclesComeAndOnlyStandingOnesFreezeOnStop()
    {
        Run(0.1f, KeyCode.Space);
        // set0 spawned at x = 0 sits in the left lane and set6 in the right, so neither reaches
        // the player.
        var barrier = Spawn(manager.set0, 0, 50).transform;
        var train = Spawn(manager.set6, 0, 60).transform;
        Run(0.5f);
        Assert.True(barrier.position.z < 50 && train.position.z < 60);
        manager.stop_all();
        // Positions are read only after one frame has run with the run stopped.
        Run(0.02f);
        float barrierZ = barrier.position.z, trainZ = train.position.z;
        Run(0.5f);
        Assert.Equal(barrierZ, barrier.position.z);
        Assert.True(train.position.z < trainZ);
    }

    [Fact]
    public void RoadMovesWhileRunningAndLoops()
    {
        var road = GameObject.Find("Road").transform;
        Run(0.5f);
        Assert.Equal(0, road.position.z);
        Run(0.5f, KeyCode.Space);
        Assert.True(road.position.z < 0);
        road.position = new Vector3(0, 0, -30.5f);
        Run(0.02f);
        // One 0.02 s frame takes the road from -30.5 to -0.54, so it wraps forward instead of
        // moving on past that point.
        Assert.Equal(-0.54f, road.position.z, 0.001);
    }

    [Fact]
    public void MusicStopsWhileStoppedAndResumes()
    {
        var music = GameObject.Find("Music").GetComponent<AudioSource>();
        Run(0.1f);
        Assert.False(music.isPlaying);
        Run(0.1f, KeyCode.Space);
        Assert.True(music.isPlaying);
        manager.stop_all();
        Run(0.1f);
        Assert.False(music.isPlaying);
        Run(0.1f, KeyCode.Space);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void TrainSoundsWithin80OfThePlayerInARun()
    {
        Run(0.1f, KeyCode.Space);
        var train = Spawn(manager.set6, 0, 100);
        var sound = train.GetComponent<AudioSource>();
        // At z = 100 the train is more than 80 from the player at z = 0 and stays silent; at 50 it
        // sounds, at 90 it is silent again, and at 50 with the run stopped it is silent.
        Run(0.02f);
        Assert.False(sound.isPlaying);
        train.transform.position = new Vector3(0, 0, 50);
        Run(0.02f);
        Assert.True(sound.isPlaying);
        train.transform.position = new Vector3(0, 0, 90);
        Run(0.02f);
        Assert.False(sound.isPlaying);
        train.transform.position = new Vector3(0, 0, 50);
        manager.stop_all();
        Run(0.02f);
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void DestroyerRemovesWhatEntersIt()
    {
        Run(0.1f, KeyCode.Space);
        // This set's box sits at x = -2, inside the destroyer's 20-wide box, and is removed once
        // it reaches z -10.5 to -9.5.
        Spawn(manager.set0, 0, -8);
        Run(0.5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Set"));
    }
}
