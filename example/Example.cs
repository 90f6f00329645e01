// Plays Unity's part: builds the scenes as the editor's scenes would hold them, with their inspector values,
// and runs one frame for each line of standard input, printing what the frame shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    public static void Main(string[] args)
    {
        // With no argument, the run starts in the Level scene.
        Load(args.FirstOrDefault() ?? "Level");
        // One frame per input line, until standard input ends.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Frame(line);
            Console.WriteLine(Show());
        }
    }

    public static void Load(string scene)
    {
        SceneManager.scenes["Level"] = Level;
        SceneManager.scenes["PVP"] = PVP;
        SceneManager.LoadScene(scene);
        // LoadScene only marks the scene as pending, and this frame builds it at its end. Any
        // scripts left from an earlier scene still get this frame's Start and Update first.
        PlayerLoop.RunFrame();
    }

    // One line of input: the keys held, "x,y" for the mouse, ">Name" for the Player touching Name.
    public static void Frame(string line)
    {
        var touched = new List<GameObject>();
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            var xy = word.Split(',');
            // The round trip keeps out words that Enum.TryParse also accepts, such as a number or
            // a comma list like "0,5". Those must reach the mouse branch instead.
            if (Enum.TryParse(word, out KeyCode key) && key.ToString() == word) Input.held.Add(key);
            else if (xy.Length == 2 && float.TryParse(xy[0], out var x) && float.TryParse(xy[1], out var y)) Input.mousePosition = new Vector3(x, y, 0);
            else if (word[0] == '>' && GameObject.Find(word.Substring(1)) is GameObject other) touched.Add(other);
            else Console.WriteLine("skipped: " + word);
        }
        PlayerLoop.RunFrame(() =>
        {
            var player = GameObject.Find("Player");
            foreach (var other in touched)
            {
                // This is checked for each touch. A message can remove the Player's collider, and
                // then the rest of this frame's touches are dropped.
                if (player?.GetComponent<Collider2D>() is not Collider2D collider) return;
                other.SendMessage("OnTriggerEnter2D", collider);
                player.SendMessage("OnCollisionStay2D", new Collision2D { gameObject = other });
            }
        });
    }

    static string Show()
    {
        var shown = new List<string>();
        foreach (var o in GameObject.all)
        {
            var text = o.GetComponent<Text>();
            var p = o.transform.position;
            // A disabled Text shows nothing. Objects without a Text show their position only if
            // they are roots, so the Canvas stays out.
            if (text != null && text.enabled) shown.Add($"{o.name}: {text.text}");
            else if (text == null && o.transform.parent == null) shown.Add($"{o.name} ({p.x:0.##}, {p.y:0.##})");
        }
        var body = GameObject.Find("Player")?.GetComponent<Rigidbody2D>();
        if (body != null) shown.Add($"velocity ({body.velocity.x:0.##}, {body.velocity.y:0.##})");
        return string.Join(" | ", shown);
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        o.transform.parent = parent?.transform;
        return o;
    }

    public static void Level()
    {
        var player = Make("Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Collider2D>();
        var control = player.AddComponent<PlayerCtrl>();
        // The control starts off; the tests show that touching the Banana turns it on.
        control.enabled = false;
        control.jump = 5;
        control.maxSpeed = 5;
        player.AddComponent<Spell>().spellInstance = new Vector3(1, 0, 0);
        var canvas = Make("Canvas", parent: player);
        foreach (var name in new[] { "Text0", "Text1", "Text2" }) Make(name, parent: canvas).AddComponent<Text>();
        Make("Text").AddComponent<Text>();
        Make("Ground", y: -1).tag = "Ground";
        Make("Banana", 3).AddComponent<Banana>();
        Make("Enemy", -5).AddComponent<Enemy>().speed = 0.1f;
        Make("Next", 30).AddComponent<ToNext>().nextScene = "PVP";
        var camera = Make("Main Camera", z: -10);
        camera.AddComponent<Camera>().camera = camera;
        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.loadSceneName = "Level";
        manager.script = control;
    }

    public static void PVP()
    {
        var spell = Make("PVP").AddComponent<PVPSpell>();
        spell.player1 = Make("Player1", y: 1).transform;
        spell.player2 = Make("Player2", y: -1).transform;
        spell.mainCamera = Make("Main Camera", z: -10);
        spell.camera1 = Make("Camera1", y: 1, z: -10);
        spell.camera2 = Make("Camera2", y: -1, z: -10);
        spell.text1 = Make("Text1").AddComponent<Text>();
        spell.text2 = Make("Text2").AddComponent<Text>();
        spell.timeText = Make("Time").AddComponent<Text>();
        spell.rightSpeed = 1;
        spell.leftSpeed = 2;
        spell.endTime = 3;
        spell.maxDistance = 5;
        Make("GameManager").AddComponent<GameManager>().loadSceneName = "PVP";
    }
}
