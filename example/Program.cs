// The engine's part: builds the menu and the run scene, feeds keys from standard input, runs
// frames and prints what a player would see.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Lane spacing: the lanes sit at x = -XValue, 0 and XValue, and the player's CharacterMovement
    /// is given the same value so that its lanes line up with the obstacle boxes.
    /// </summary>
    public const float XValue = 2;

    public static void Main()
    {
        new GameObject("Menu").AddComponent<SceneSelect>().loadSceneNext();
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        var manager = BuildRun();
        string line;
        for (int lines = 1, frames = 0; (line = Console.ReadLine()) != null; lines++)
        {
            foreach (var name in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                // Enum.TryParse also accepts numeric text such as "42", which yields a value
                // outside the enum; IsDefined rejects it. Every key on one line goes down
                // together, in the first frame of that quarter second only.
                if (Enum.TryParse(name, out KeyCode key) && Enum.IsDefined(key)) Host.Press(key);
                else Console.WriteLine("no key " + name);
            }
            // A quarter of a second at 50 frames a second.
            for (; frames < lines * 25 / 2; frames++) Host.Frame(0.02f);
            Console.WriteLine(Show(manager));
        }
    }

    /// <summary>
    /// Builds the run scene into the active scene and returns its GameManager.
    /// </summary>
    public static GameManager BuildRun()
    {
        var managerObject = new GameObject("GameManager", "GameManager");
        // This is the AudioSource the spring test expects to be playing after a spring is picked
        // up.
        managerObject.AddComponent<AudioSource>();
        var manager = managerObject.AddComponent<GameManager>();
        manager.coinInfo = new GameObject("CoinInfo").AddComponent<Text>();
        manager.jumpInfo = new GameObject("JumpInfo").AddComponent<Text>();
        manager.resetInfo = new GameObject("ResetInfo").AddComponent<Text>();
        manager.spawnPoint = new GameObject("SpawnPoint");
        // Spawned sets appear at z = 100, and the tests show them moving toward the player at z =
        // 0.
        manager.spawnPoint.transform.position = new Vector3(0, 0, 100);
        // The player is a prefab kept outside the scene, so FindWithTag("Player") finds nothing
        // until a run puts a copy in.
        manager.Player = PlayerPrefab();
        // Low barriers to jump over, high barriers to roll under, in each lane; a train; coins.
        manager.set0 = Set("LowBarrier", -XValue, 0.5f, 1, 1);
        manager.set1 = Set("LowBarrier", 0, 0.5f, 1, 1);
        manager.set2 = Set("LowBarrier", XValue, 0.5f, 1, 1);
        manager.set3 = Set("HighBarrier", -XValue, 2.1f, 1.8f, 1);
        manager.set4 = Set("HighBarrier", 0, 2.1f, 1.8f, 1);
        manager.set5 = Set("HighBarrier", XValue, 2.1f, 1.8f, 1);
        // IsMoving marks the train as one that keeps moving after the run stops, as the stop test
        // checks. Its box spans y 0 to 3 and 10 along z.
        manager.set6 = Set("Train", XValue, 1.5f, 3, 10);
        manager.set6.GetComponent<MoveScript>().IsMoving = true;
        manager.set6.AddComponent<TrainSound>();
        manager.set6.AddComponent<AudioSource>();
        manager.set7 = Set("Coin", -XValue, 1, 1, 1);
        manager.set7.GetComponent<MoveScript>().IsCoin = true;
        manager.set7.AddComponent<CoinScript>();
        // A collected coin disables this renderer to hide itself, as the coin test checks.
        manager.set7.AddComponent<MeshRenderer>();
        manager.set7.AddComponent<AudioSource>();
        manager.spring = Set("Spring", 0, 0.25f, 0.5f, 1);
        manager.spring.GetComponent<MoveScript>().IsSpring = true;

        new GameObject("Road").AddComponent<MoveRoad>();
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicScript>();
        var destroyer = new GameObject("Destroyer");
        // This box spans z -10.5 to -9.5 and is 20 wide and high, so it catches sets once they
        // pass behind the player.
        destroyer.transform.position = new Vector3(0, 0, -10);
        destroyer.AddComponent<Collider>().size = new Vector3(20, 20, 1);
        destroyer.AddComponent<destroyerscript>();
        return manager;
    }

    private static GameObject PlayerPrefab()
    {
        var player = new GameObject("Player", "Player", prefab: true);
        var movement = player.AddComponent<CharacterMovement>();
        movement.XValue = XValue;
        movement.speedOfDodge = 10;
        var controller = player.AddComponent<CharacterController>();
        // With center y = 1 and height 2, the player's box runs from its feet at position.y up to
        // position.y + 2.
        controller.height = 2;
        controller.center = new Vector3(0, 1, 0);
        player.AddComponent<Rigidbody>();
        var animator = player.AddComponent<Animator>();
        // A state played on this animator, such as "Falling", reads as current for clipLength = 1
        // second, then the animator is back at "run".
        animator.entry = "run";
        animator.clipLength = 1;
        player.AddComponent<AudioSource>();
        return player;
    }

    /// <summary>
    /// A prefab tagged "Set": its box stands in lane x, centred at height y, h tall and depth long.
    /// </summary>
    private static GameObject Set(string name, float x, float y, float h, float depth)
    {
        var set = new GameObject(name, "Set", prefab: true);
        set.AddComponent<MoveScript>();
        set.AddComponent<Rigidbody>();
        var box = set.AddComponent<Collider>();
        // center is relative to the object's position, so a copy placed at x = XValue has its box
        // at x + XValue. For set7 (x = -2) that is -2 + 2 = 0, the middle lane.
        box.center = new Vector3(x, y, 0);
        box.size = new Vector3(1.5f, h, depth);
        return set;
    }

    private static string Show(GameManager manager)
    {
        var player = GameObject.FindWithTag("Player");
        // Host.Objects lists only scene objects, so prefabs never show up as sounding.
        var sounds = Host.Objects.Where(o => o.GetComponent<AudioSource>()?.isPlaying == true).Select(o => o.name);
        var sets = GameObject.FindGameObjectsWithTag("Set").Select(o => $"{o.name} z={o.transform.position.z:0.0}");
        // Before a run starts there is no player in the scene, so lane and y print as empty.
        return $"t={Time.time:0.00} lane={player?.GetComponent<CharacterMovement>().player_side} y={player?.transform.position.y:0.00}"
            + $" | {manager.coinInfo.text.Replace('\n', ' ')} | jump: {manager.jumpInfo.text} | reset: {manager.resetInfo.text}"
            + $" | sounds: {string.Join(" ", sounds)} | {string.Join(", ", sets)}";
    }
}
