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

    private static void Run(float seconds, params KeyCode[] keys)
    {
        foreach (var key in keys) Host.Press(key);
        for (int frames = (int)System.Math.Round(seconds * 50); frames > 0; frames--) Host.Frame(0.02f);
    }

    [Fact]
    public void SpaceWhileStoppedStartsARun()
    {
        Run(0.1f, KeyCode.Space);
        var position = GameObject.FindWithTag("Player").transform.position;
        Assert.Equal((0f, 0f, 0f), (position.x, position.y, position.z));
        Assert.Equal("Coins: 0\nHighScore: 0", manager.coinInfo.text);
        Assert.Equal("", manager.resetInfo.text);
        Assert.False(manager.stopped);
    }
}
