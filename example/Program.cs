// The host's part, which the engine plays for these scripts: it builds the scenes in code, feeds
// the typed input, runs the frames and prints what the screen would show. One line is one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    /// <summary>
    /// Layer numbers, not masks: Character turns them into the masks 1 &lt;&lt; 3 = 8 for ground
    /// and 1 &lt;&lt; 6 = 64 for walls, so the ground, the bridge and every Wall must carry these
    /// exact layers for the probes to find them.
    /// </summary>
    const int GroundLayer = 3, WallLayer = 6;
    /// <summary>
    /// The last state string printed for each object, so Screen reports only what differs; Build
    /// empties it on every scene load.
    /// </summary>
    static readonly Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();
    /// <summary>
    /// Frames played since start, counted across scene loads; Begin's screen is #0 and each played
    /// frame adds one.
    /// </summary>
    static int frame;

    /// <summary>
    /// Runs before Main, so every scene load, the first one in Begin included, builds its objects
    /// in code.
    /// </summary>
    static Game() => SceneManager.sceneLoaded += Build;

    public static void Main()
    {
        Console.WriteLine(Begin());
        // Reads to the end of input, one Play and one printed screen per line.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Play(line));
            // Checked only after the whole line, so a quit asked for during an xN line still plays
            // the remaining frames first.
            if (Application.quitRequested)
            {
                Console.WriteLine("quit");
                return;
            }
        }
    }

    /// <summary>Loads the first scene of the build and shows it.</summary>
    public static string Begin()
    {
        // Build indices are Menu 0, Level1 1 and Level2 2, and LoadScene by name looks the name up
        // in this list.
        SceneManager.scenesInBuild = new List<string> { "Menu", "Level1", "Level2" };
        // LoadScene only records the request; EndFrame carries it out, clearing the objects and
        // raising sceneLoaded so Build makes the Menu, without running any behaviour, so no Start
        // has run before the first Play.
        SceneManager.LoadScene(0);
        Engine.EndFrame();
        return Screen();
    }

    /// <summary>
    /// One input line: keys and buttons held (E, Jump…), axes (Horizontal=1), objects put in place
    /// (Player@1,0.5,0), button clicks (PauseMenu.Resume, Menu.ChangeScene=Level1) and xN to play the
    /// frame N times.
    /// </summary>
    public static string Play(string line)
    {
        var keys = new List<string>();
        var axes = new Dictionary<string, float>();
        int times = 1;
        // Tokens are separated by spaces, and repeated spaces give no empty tokens.
        foreach (var token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // The tests below run in this order, so a token with @ is always a placement; click
            // splits only the part before =, so Horizontal=0.5 is an axis while
            // Menu.ChangeScene=Level1 sends ChangeScene with the argument Level1.
            string[] at = token.Split('@'), pair = token.Split('='), click = pair[0].Split('.');
            if (at.Length == 2)
            {
                // A name with no object in the scene gives null, and the next line then throws.
                var placed = Find(at[0]);
                // Player@1,0.5,0 gives (1, 0.5, 0); fewer than three numbers throws.
                var p = at[1].Split(',').Select(Number).ToArray();
                placed.transform.position = new Vector3(p[0], p[1], p[2]);
                // Zeroes the velocity so the body does not keep drifting from where it was put;
                // objects without a Rigidbody are left alone.
                placed.GetComponent<Rigidbody>()?.velocity = Vector3.zero;
            }
            else if (click.Length == 2)
                Find(click[0]).SendMessage(click[1], pair.Length == 2 ? pair[1] : null);
            else if (pair.Length == 2)
                axes[pair[0]] = Number(pair[1]);
            else if (token[0] == 'x' && int.TryParse(token.Substring(1), out var n))
                times = n;
            else
                keys.Add(token);
        }
        // Input.Set runs each frame with the same keys, so a key counts as newly pressed only in
        // the first frame of a line and only if the line before did not hold it: E x3 is one
        // press, and two E lines in a row are one press held.
        for (int i = 0; i < times; i++, frame++)
        {
            Input.Set(keys, axes);
            Engine.Frame();
        }
        return Screen();
    }

    /// <summary>
    /// The first object of that name in the scene list; prefabs are not in it, and destroyed
    /// objects stay findable until the end of their frame.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    /// <summary>
    /// Invariant culture, so 0.5 parses the same on any locale; text that is not a number throws.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>The frame, the scene, the time scale, and each object whose state changed since the last line.</summary>
    static string Screen()
    {
        var changes = new List<string>();
        foreach (var o in Engine.objects)
        {
            // The position is the world position at two decimals, so a move under 0.005 may not
            // show; off also covers an inactive parent, and objects without a MeshRenderer or
            // Animator never show hidden or running.
            var state = $"{o.name} {o.transform.position}" + (o.activeInHierarchy ? "" : " off")
                + (o.GetComponent<MeshRenderer>()?.enabled == false ? " hidden" : "")
                + (o.GetComponent<Animator>()?.GetBool("running") == true ? " running" : "");
            if (!shown.TryGetValue(o, out var before) || before != state)
                changes.Add(shown[o] = state);
        }
        // Objects destroyed since the last line; ToList copies the keys first because removing
        // from shown while enumerating them would throw.
        foreach (var gone in shown.Keys.Except(Engine.objects).ToList())
        {
            changes.Add(gone.name + " gone");
            shown.Remove(gone);
        }
        var scale = Time.timeScale.ToString(CultureInfo.InvariantCulture);
        return $"#{frame} {SceneManager.GetActiveScene().name} timeScale={scale}: " + string.Join("; ", changes);
    }

    /// <summary>
    /// Called from EndFrame after the old objects are cleared; emptying shown keeps the old scene's
    /// objects from being reported as gone and makes the first screen list every new object.
    /// </summary>
    static void Build(Scene scene)
    {
        shown.Clear();
        if (scene.name == "Menu")
            new GameObject("Menu").AddComponent<SceneController>();
        if (scene.name == "Level1")
            Level1();
    }

    /// <summary>One of every script, each trigger apart from the others.</summary>
    static void Level1()
    {
        // Ground centred at y -0.5 with height 1 has its top at y 0, where Block's unit blocks,
        // centred at y 0.5, stand.
        var ground = Make("Ground", new Vector3(0, -0.5f, 0));
        ground.layer = GroundLayer;
        ground.AddComponent<Collider>().size = new Vector3(100, 1, 100);
        Wall("Wall", 0, -6);

        PlayerMovement walk = Character<PlayerMovement>("Player", 0);
        walk.animator = walk.gameObject.AddComponent<Animator>();
        // Children of the player, so they follow it and turn with it: one unit above it and 1.5
        // ahead along its local z; the box is given both.
        var stoppedTarget = Make("StoppedTarget", new Vector3(0, 1, 0), walk.transform).transform;
        var dropTarget = Make("DropTarget", new Vector3(0, 0, 1.5f), walk.transform).transform;

        GhostMovement ghost = Character<GhostMovement>("Ghost", -4);
        ghost.shootingPoint = Make("ShootingPoint", new Vector3(0, 0, 0.8f), ghost.transform).transform;
        ghost.bulletPrefab = BulletPrefab("Bullet");
        ghost.recoilForce = 500;

        var cam = Make("Camera", new Vector3(0, 10, -20)).AddComponent<CamController>();
        cam.targets = new List<Transform> { walk.transform, ghost.transform };
        cam.offset = new Vector3(0, 10, -10);

        // Box and rope are linked both ways, and the tags Box and Rope are set here as well.
        var box = Block("Box", -4, 6, "Box").AddComponent<BoxController>();
        var rope = Block("Rope", -4, 3, "Rope");
        rope.AddComponent<RopeController>().boxHooked = box;
        box.rope = rope;
        box.stoppedTarget = stoppedTarget;
        box.dropTarget = dropTarget;
        var ghostBox = Block("GhostBox", -8, 0, "Box").AddComponent<GhostBoxController>();
        ghostBox.stoppedTarget = Make("GhostBoxHolder", new Vector3(0, 1, 0), ghost.transform).transform;
        ghostBox.boxPosition = new Vector3(0, -1, 1.5f);

        // Lever, candle and plate all hold the same door, which is set to need three.
        var door = Wall("Door", 4, 8).AddComponent<DoorControler>();
        door.numberLevers = 3;
        Block("Lever", 4, 0).AddComponent<PalancaController>().door = door;
        Block("Candle", 8, 0).AddComponent<CandleController>().door = door;
        Block("Plate", 4, -4).AddComponent<PressurePlate>().door = door;

        // Solid and on the ground layer, but starting hidden with its collider off; its candle is
        // given the bridge as its door.
        var bridge = Block("Bridge", 12, 10, trigger: false).AddComponent<BridgeController>();
        bridge.gameObject.layer = GroundLayer;
        (bridge.mesh = bridge.gameObject.AddComponent<MeshRenderer>()).enabled = false;
        (bridge.gridCollider = bridge.GetComponent<Collider>()).enabled = false;
        bridge.wall = Wall("BridgeWall", 12, 6);
        Block("BridgeCandle", 12, 0).AddComponent<CandleControllerBridge>().door = bridge;

        var temporal = Make("TemporalBridge", new Vector3(16, 0.5f, 10)).AddComponent<TemporalBridge>();
        (temporal.mesh = temporal.gameObject.AddComponent<MeshRenderer>()).enabled = false;
        temporal.wall = Wall("TemporalWall", 16, 6);
        var temporalCandle = Block("TemporalCandle", 16, 0).AddComponent<CendleTemporalBridge>();
        temporalCandle.door = temporal;
        temporalCandle.bridge = Make("TemporalPath", new Vector3(16, 0.5f, 12));

        // Scene names must be in scenesInBuild: LoadScene by name gives -1 for any other, and
        // loading that index throws.
        Block("Victory", 20, 0).AddComponent<PressureVictory>().levelRestart = "Level2";
        Block("Spikes", 24, 0, trigger: false).AddComponent<SpikesRestart>().levelRestart = "Level1";
        Block("Exit", 28, 0, trigger: false).AddComponent<SceneController>().nextLevel = "Level2";
        var trap = Make("Trap", new Vector3(0, 0.5f, -12)).AddComponent<Shoot>();
        trap.bulletPrefab = BulletPrefab("TrapBullet");
        trap.shootingPoint = Make("TrapMuzzle", new Vector3(0, 0, 1), trap.transform).transform;

        // The pause and sound panels start inactive, while the HUD starts active.
        var pause = Make("PauseMenu", Vector3.zero).AddComponent<PauseMenu>();
        pause.playerController = walk;
        (pause.pauseMenu = Make("PausePanel", Vector3.zero)).SetActive(false);
        (pause.SoundOptionsMenu = Make("SoundOptions", Vector3.zero)).SetActive(false);
        pause.HUD = Make("HUD", Vector3.zero);
    }

    /// <summary>The Player or the Ghost: a body on the ground with its ground check and collision probe.</summary>
    static T Character<T>(string name, float x) where T : MonoBehaviour, new()
    {
        // Tagged with its own name, Player or Ghost, and solid rather than a trigger.
        var body = Block(name, x, 0, name, trigger: false);
        body.AddComponent<Rigidbody>();
        // Typed dynamic because the constraint only promises a MonoBehaviour; the fields below are
        // found by name at run time, and a type lacking one throws there.
        dynamic movement = body.AddComponent<T>();
        movement.groundLayer = (LayerMask)(1 << GroundLayer);
        movement.checkLayer = (LayerMask)(1 << WallLayer);
        movement.groundCheckSize = new Vector3(0.5f, 0.2f, 0.5f);
        // The ground check sits 0.5 below the body centre, at ground level for a body centred at y
        // 0.5; the check point sits 0.5 ahead.
        movement.groundCheck = Make(name + "GroundCheck", new Vector3(0, -0.5f, 0), body.transform).transform;
        movement.checkPoint = Make(name + "CheckPoint", new Vector3(0, 0, 0.5f), body.transform).transform;
        return movement;
    }

    /// <summary>
    /// Instantiate copies this object's components into a new scene object; taking the prefab out
    /// of the list keeps it out of the frame loop, physics, Find and the screen.
    /// </summary>
    static GameObject BulletPrefab(string name)
    {
        var bullet = Block(name, 0, 0, "Bullet");
        bullet.GetComponent<Collider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Bullet>();
        Engine.objects.Remove(bullet);  // a prefab is an asset, outside the scene
        return bullet;
    }

    /// <summary>A unit block standing on the ground, a trigger unless said otherwise.</summary>
    static GameObject Block(string name, float x, float z, string tag = "Untagged", bool trigger = true)
    {
        var block = Make(name, new Vector3(x, 0.5f, z));
        block.tag = tag;
        var collider = block.AddComponent<Collider>();
        collider.isTrigger = trigger;
        return block;
    }

    /// <summary>A solid block on the walls' layer that the characters' probes see.</summary>
    static GameObject Wall(string name, float x, float z)
    {
        var wall = Block(name, x, z, "Wall", trigger: false);
        wall.layer = WallLayer;
        wall.GetComponent<Collider>().size = new Vector3(2, 1, 1);
        return wall;
    }

    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var o = new GameObject(name);
        // The parent is set before localPosition, so the position given is relative to the parent,
        // or to the world when there is none.
        o.transform.parent = parent;
        o.transform.localPosition = position;
        return o;
    }
}
