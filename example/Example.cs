// The start: plays the engine's part for the game's scripts on the stand-in in stubs/UnityEngine.
// It builds the three scenes in code, as Unity would load them from its scene files, and feeds the
// input it reads from standard input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Each Step covers this many seconds, so "wait 1" runs Math.Round(1 / 0.02) = 50 frames and
    /// "wait 0.22" runs 11. A key press always costs two frames, 0.04 s.
    /// </summary>
    const float Frame = 0.02f;

    public static void Main()
    {
        // The builder must be set before the first Load and stays set. Later scene changes from
        // SceneManager.LoadScene or Application.LoadLevel reach Engine.Load at the end of a Step
        // and build through it.
        Engine.Builder = Build;
        Engine.Load(0);
        Print();
        // Commands are read until standard input ends or a script calls Application.Quit. The quit
        // flag is checked before each new line is read.
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>Does one command of the user's, as the engine would pass it on to the game.</summary>
    public static void Do(string line)
    {
        // RemoveEmptyEntries turns a blank or all-space line into an empty array, so
        // FirstOrDefault gives null and case null ignores it. A command with too few words throws
        // IndexOutOfRangeException.
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.FirstOrDefault())
        {
            case null: break;
            case "click":
                // Picks the first active behaviour, in scene order, whose type has a public method
                // of that name, and calls that method with no arguments. First throws if no
                // behaviour has one.
                Engine.Send(Engine.Find<MonoBehaviour>().First(b => b.GetType().GetMethod(word[1]) != null), word[1]);
                break;
            case "key":
                // The key is held for one frame, in which GetKeyDown sees it as new. It is then
                // released for a second frame so that Input.EndFrame forgets it and the next
                // command can press the same key again.
                var key = Enum.Parse<KeyCode>(word[1]);
                Input.keys.Add(key);
                Engine.Step(Frame);
                Input.keys.Remove(key);
                Engine.Step(Frame);
                break;
            case "fire":
                // Any word but "on" releases button 0. The fire, move and mouse commands run no
                // frame, so they take effect at the next wait or key.
                if (word[1] == "on") Input.mouseButtons.Add(0); else Input.mouseButtons.Remove(0);
                break;
            case "move":
                // Axis values stay until the next move. GetAxisRaw gives 0 for an axis never set.
                Input.axes["Horizontal"] = Number(word[1]);
                Input.axes["Vertical"] = Number(word[2]);
                break;
            case "mouse":
                // Under the top-down Camera, the screen point (x, y) aims at the floor point (x,
                // 0, y).
                Input.mousePosition = new Vector3(Number(word[1]), Number(word[2]), 0);
                break;
            case "set":
                var name = word[1].Split('.');
                // The part before the dot picks the first active component of that type name, and
                // the part after it names the field, which may be private. SetField converts the
                // text with the invariant culture, so "set GM.score 20" stores the number 20.
                Engine.SetField(Engine.Find<Component>().First(c => c.GetType().Name == name[0]), name[1], word[2]);
                break;
            case "wait":
                // Stops early if a script asks to quit, then prints the state after the last frame
                // run.
                for (int i = 0; i < Math.Round(Number(word[1]) / Frame) && !Engine.QuitRequested; i++) Engine.Step(Frame);
                Print();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    // The screen: each active object's place and what its text, slider or animator shows.
    static void Print()
    {
        Console.WriteLine($"--- scene {Engine.Scene} at {Time.time:0.00} s");
        // Inactive objects are left out, and so are prefabs, which Engine.Prefab keeps out of
        // Objects.
        foreach (var o in Engine.Objects.Where(o => o.activeSelf))
        {
            // Only the first kind found is shown: a Text wins over a Slider, and a Slider over an
            // Animator.
            var shown = o.GetComponent<Text>() is Text t ? $" \"{t.text}\""
                : o.GetComponent<Slider>() is Slider s ? $" slider {s.value}"
                : o.GetComponent<Animator>() is Animator a ? " " + string.Join(" ", a.Values.Select(v => $"{v.Key}={v.Value}"))
                : "";
            Console.WriteLine($"{o.name} {o.transform.position} {o.transform.rotation}{shown}");
        }
    }

    /// <summary>Makes scene 0 (the menu), 1 (the game) or 2 (game over), as Unity loads them by index.</summary>
    public static void Build(int scene)
    {
        // Any index other than 0 and 1 builds the game-over scene.
        if (scene == 0)
        {
            // The credits panel starts hidden. MenuManager gets both panels in its pannels array,
            // main panel first.
            var credits = new GameObject("CreditsPanel");
            credits.SetActive(false);
            Set(Make("Menu").AddComponent<MenuManager>(), ("pannels", new[] { Make("MainPanel"), credits }));
        }
        else if (scene == 1) Game();
        else Make("GameOverScreen").AddComponent<GameOverScreen>();
    }

    static void Game()
    {
        Make("Main Camera", 0, 0).AddComponent<Camera>();

        // Prefabs are kept out of Objects, so they run no scripts and touch nothing. Instantiate
        // copies their components into live clones whose names end in (Clone).
        var bullet = Engine.Prefab("Bullet");
        bullet.AddComponent<BulletPlayer>();
        var trap = Engine.Prefab("Trap");
        trap.AddComponent<TrapScript>();
        trap.AddComponent<SphereCollider>();
        var grenade = Engine.Prefab("Grenade");
        grenade.AddComponent<GranedeScript>();
        grenade.AddComponent<Rigidbody>();
        grenade.AddComponent<BoxCollider>();
        var police = Engine.Prefab("Police");
        police.AddComponent<Cop_Script>();
        var swat = Engine.Prefab("Swat");
        swat.AddComponent<Cop_Script>();

        var player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<SphereCollider>();
        player.AddComponent<PlayerMovement>();
        var health = player.AddComponent<PlayerHealth>();
        health.health = 100;
        health.regen = 1;
        // Field names must match the script's fields letter for letter, odd spellings included,
        // because SetField looks them up by name and throws when one is not found. AbilitySpot
        // sits 2 units ahead of the player on z.
        Set(player.AddComponent<PlayerAbilites>(), ("trap", trap), ("grande", grenade),
            ("spwanLoaction", Make("AbilitySpot", 0, 2, player).transform), ("Qcooldown", 5f), ("Ecooldown", 5f), ("Fcooldown", 10f));
        // The gun is a child 0.5 ahead of the player, with its three effect objects a further 0.5
        // ahead, so they follow the player's moves and turns.
        var gun = Make("Gun", 0, 0.5f, player);
        Set(gun.AddComponent<PlayerShooting>(), ("bullet", bullet),
            ("effect", new[] { Make("MuzzleFlash", 0, 1, gun), Make("MuzzleLight", 0, 1, gun), Make("MuzzleSmoke", 0, 1, gun) }));

        var manager = Make("GameManager");
        var gm = manager.AddComponent<GM>();
        Set(gm, ("playerHealth", health));
        var levels = manager.AddComponent<PlayerLevelUpSystem>();
        Set(manager.AddComponent<SpawnManager>(), ("playerLevelUpSystem", levels), ("police", police), ("swat", swat),
            ("SpwanPoints", new[] { Make("SpawnPoint1", -15, -15).transform, Make("SpawnPoint2", 15, -15).transform }));
        Set(manager.AddComponent<GameUI>(), ("pU", levels), ("gm", gm), ("playerHealth", health),
            ("uiText", new[] { Make("LevelText").AddComponent<Text>(), Make("TimeText").AddComponent<Text>(), Make("InfectedText").AddComponent<Text>() }),
            ("healthSlider", Make("HealthSlider").AddComponent<Slider>()));

        // The zombie's parts go straight into its script's public fields. The detection child
        // shares the zombie's position, while the melee hitbox and ForwardDir sit one unit further
        // along z.
        var zombie = Make("Zombie", -8, 8);
        zombie.AddComponent<SphereCollider>();
        var ai = zombie.AddComponent<ZOMBOII_Script>();
        ai.anim = zombie.AddComponent<Animator>();
        ai.agent = zombie.AddComponent<NavMeshAgent>();
        ai.TorsoChild = Make("Detection", -8, 8, zombie);
        ai.TorsoChild.AddComponent<SphereCollider>();
        ai.TorsoChild.AddComponent<ZOMDetection_Script>().ZomActual = zombie;
        ai.Melee = Make("MeleeHitbox", -8, 9, zombie);
        ai.Melee.AddComponent<BoxCollider>();
        // The melee hitbox starts inactive, so it takes no part in triggers until something
        // activates it.
        ai.Melee.SetActive(false);
        ai.ForwardDir = Make("ForwardDir", -8, 9, zombie);

        var civilian = Make("Civilian", 8, 8);
        civilian.tag = "Civilian";
        civilian.AddComponent<SphereCollider>();
    }

    /// <summary>
    /// The world position is set before the parent. Because the parent setter keeps the world
    /// position, x and z are world coordinates for children too, and y is always 0.
    /// </summary>
    static GameObject Make(string name, float x = 0, float z = 0, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, 0, z);
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>
    /// A value that is not a string is stored as given. A string goes through Convert.ChangeType
    /// unless the field itself is a string.
    /// </summary>
    static void Set(object target, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields) Engine.SetField(target, field, value);
    }
}
