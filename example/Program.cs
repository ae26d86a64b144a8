// The host: it plays Unity's part for this game. It builds the two scenes that the scripts load by name,
// runs the frames and takes typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Reads commands until standard input ends; Start has to run first, since Run assumes the
    /// scenes are registered and one is already loaded.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line, Console.Out);
        }
    }

    // Opens the game on the menu, with nothing held.
    public static void Start()
    {
        // Keys must match the names given to Engine.Load and SceneManager.LoadScene; Engine.Load
        // indexes this dictionary, so any other name throws KeyNotFoundException.
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["StartingArea"] = StartingArea;
        // Cleared so a restart, as each test does, begins with no axis tilted and no key held;
        // Time.frameCount is not touched here, so the shown time keeps counting across restarts.
        Input.axes.Clear();
        Input.keys.Clear();
        Engine.Load("Menu");
    }

    // Runs one command line and writes what it prints.
    public static void Run(string line, TextWriter output)
    {
        // An empty line gives no words, so FirstOrDefault yields null and falls to the default
        // branch; a known command that lacks a word throws IndexOutOfRangeException instead of
        // being answered.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click":
                Click(words[1], output);
                break;
            case "axis":
                Input.axes["Horizontal"] = Number(words[1]);
                Input.axes["Vertical"] = Number(words[2]);
                break;
            case "key":
                // Enum.Parse throws ArgumentException for a name KeyCode does not have. The key is
                // removed first, so any third word other than 1 releases it, and pressing an
                // already held key changes nothing.
                KeyCode key = Enum.Parse<KeyCode>(words[1]);
                Input.keys.Remove(key);
                if (words[2] == "1")
                {
                    Input.keys.Add(key);
                }
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                // The button is down for this one frame only, so a script polling
                // GetMouseButtonDown sees one press per mouse command; the position stays set for
                // later frames.
                Input.leftButtonDown = true;
                Engine.Frame();
                Input.leftButtonDown = false;
                break;
            case "wait":
                // Seconds become frames at 0.02 s each, rounded: wait 1.5 gives 75 frames, while
                // wait 0.005 gives 0 and runs none, as a negative value does too.
                for (int frames = Engine.Frames(Number(words[1])); frames > 0; frames--)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Show(output);
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
    }

    static float Number(string word)
    {
        // Invariant culture keeps 1.5 meaning one and a half whatever the machine's locale; text
        // that is no number throws FormatException.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // A UI button: calls the public method on the script that has it, then runs one frame.
    static void Click(string method, TextWriter output)
    {
        // Active objects are searched in Engine.objects order and their scripts in the order
        // added; the first whose own class declares a public parameterless instance method of that
        // name gets the call, so inherited methods and same-named methods further on never run.
        // The frame afterward lets a scene load queued by the method take effect, since
        // SceneManager.LoadScene only sets Engine.next.
        foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
        {
            foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour>())
            {
                MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (found != null)
                {
                    found.Invoke(script, null);
                    Engine.Frame();
                    return;
                }
            }
        }
        output.WriteLine("no script here has " + method);
    }

    // The scene and the time, then each active object with the values in its components' fields.
    static void Show(TextWriter output)
    {
        // Time.time is frameCount times 0.02, counted since the program began rather than since
        // this scene loaded, as neither Engine.Load nor Start resets it.
        output.WriteLine(Engine.scene + " at " + Format(Time.time) + " s");
        foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
        {
            string line = o.name;
            foreach (Component component in o.GetComponents<Component>())
            {
                // Only fields that each component class declares itself, private ones included, so
                // MonoBehaviour's enabled is never listed; object references and nulls are
                // skipped, since null is neither ValueType nor string.
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is ValueType || value is string)
                    {
                        line += " " + field.Name + "=" + Format(value);
                    }
                }
            }
            output.WriteLine(line);
        }
    }

    static string Format(object value)
    {
        if (value is Vector2 flat)
        {
            return "(" + Format(flat.x) + ", " + Format(flat.y) + ")";
        }
        if (value is Vector3 point)
        {
            return "(" + Format(point.x) + ", " + Format(point.y) + ", " + Format(point.z) + ")";
        }
        if (value is float number)
        {
            // At most three decimals: 4.6406 prints 4.641, and a small negative such as -0.0001
            // rounds to -0, which is turned into 0.
            string text = number.ToString("0.###", CultureInfo.InvariantCulture);
            return text == "-0" ? "0" : text;
        }
        // Anything else uses ToString, so a bool prints as True or False.
        return value.ToString();
    }

    static void Menu()
    {
        GameObject text = new GameObject("TutorialText");
        GameObject menu = new GameObject("Menu");
        // The three scripts share one object, which Click searches in the order they are added
        // here.
        menu.AddComponent<MenuLogic>();
        menu.AddComponent<Dificuldade>();
        menu.AddComponent<Tutorial>().texto = text;
    }

    // Walking right from the start reaches the arena's trigger; the spell 4 areas fall inside its walls.
    static void StartingArea()
    {
        GameObject player = Make("Player", "Player", 0, 0);
        Box(player, 1, 1);
        Player_Controller controller = player.AddComponent<Player_Controller>();
        controller._RB = player.AddComponent<Rigidbody2D>();
        controller._animator = player.AddComponent<Animator>();
        controller._renderer = player.AddComponent<SpriteRenderer>();
        // Inactive until a script sets it active, so Send skips it and Show does not list it.
        controller._gameoverText = Hidden("GameOverText");
        // There is no hierarchy: the player fires from its own position.
        controller.firePoint = player.transform;
        // A 0.2 box that is not a trigger: against another non-trigger box Physics2D sends
        // OnCollisionEnter2D with a Collision2D, against a trigger OnTriggerEnter2D with the other
        // collider.
        controller.bulletPrefab = Prefab("Bullet", "PlayerSpell", 0.2f, false);
        controller.bulletPrefab.AddComponent<Rigidbody2D>();
        controller.bulletPrefab.AddComponent<BulletLogic>();

        GameObject camera = Make("Main Camera", "MainCamera", 0, 0);
        // Tagged MainCamera so Camera.main finds it; ScreenToWorldPoint adds its x and y, so pixel
        // (400, 300) maps to the camera's own position.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<FollowPlayer>().Player = player.transform;

        // The player field is left empty: Chase finds the player by its tag.
        GameObject enemy = Make("Enemy", "Enemy", -20, 0);
        Box(enemy, 1, 1);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Chase>().speed = 2;

        GameObject arena = Make("Arena", "Untagged", 8, 0);
        // A trigger 1 wide and 16 high spanning x 7.5 to 8.5; boxes overlap when their centres are
        // closer than half their summed sizes, so the player's 1-wide box first touches it once
        // past x 7.
        Box(arena, 1, 16).isTrigger = true;
        Trigger trigger = arena.AddComponent<Trigger>();
        trigger.Barrier = Make("Barrier", "Barrier", 22, 0);
        // Four boxes on one object: side walls centred at x 6.5 and 38, top and bottom at y 8 and
        // -8, leaving inside x 6.75 to 37.75 and y -7.75 to 7.75. Boxes on the same object never
        // report contacts with each other.
        Box(trigger.Barrier, 0.5f, 16.5f, -15.5f, 0);
        Box(trigger.Barrier, 0.5f, 16.5f, 16, 0);
        Box(trigger.Barrier, 32, 0.5f, 0, 8);
        Box(trigger.Barrier, 32, 0.5f, 0, -8);
        trigger.Boss = Make("Boss", "Untagged", 30, 0);
        Box(trigger.Boss, 2, 2);
        Boss boss = trigger.Boss.AddComponent<Boss>();
        boss._winningText = Hidden("WinningText");
        // The spell prefabs are triggers, so contacts with them arrive as OnTrigger messages, with
        // OnTriggerStay2D repeated every frame while the boxes overlap.
        boss.spell1Prefab = Prefab("Spell1Area", "Untagged", 2, true);
        boss.spell1Prefab.AddComponent<Spell1>();
        boss.spell2Prefab = Prefab("Beam", "Untagged", 0.2f, true);
        boss.spell2Prefab.AddComponent<Rigidbody2D>();
        boss.spell2Prefab.AddComponent<Spell2>();
        // Spell 4 reuses the Spell1 script on a prefab of its own.
        boss.spell4Prefab = Prefab("Spell4Area", "Untagged", 2, true);
        boss.spell4Prefab.AddComponent<Spell1>();
    }

    static GameObject Make(string name, string tag, float x, float y)
    {
        // The constructor adds the object to Engine.objects, so it joins the current scene at
        // once.
        GameObject o = new GameObject(name);
        o.tag = tag;
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    // A box collider, offset from the object's position.
    static Collider2D Box(GameObject o, float width, float height, float x = 0, float y = 0)
    {
        // Several boxes can sit on one object; each call adds a separate Collider2D.
        Collider2D box = o.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(x, y);
        return box;
    }

    static GameObject Hidden(string name)
    {
        GameObject text = new GameObject(name);
        text.SetActive(false);
        return text;
    }

    // Kept out of the scene, and so sent no messages, until a script copies it in.
    static GameObject Prefab(string name, string tag, float size, bool trigger)
    {
        GameObject prefab = Make(name, tag, 0, 0);
        Box(prefab, size, size).isTrigger = trigger;
        // The constructor listed it in the scene; removing it keeps it out of Send, Physics2D.Step
        // and Show, while each copy Instantiate makes is added anew.
        Engine.objects.Remove(prefab);
        return prefab;
    }
}
