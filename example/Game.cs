// The host example: it plays the part of the Unity editor's scenes, which build each scene's
// objects and wire their inspector fields, and of the player's keyboard.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Build runs on every scene load. SceneManager.Load raises sceneLoaded after dropping the old
    /// objects, so each scene's objects are made fresh at the start of the frame that loads it, in
    /// time for their Start in that same frame.
    /// </summary>
    static Game()
    {
        SceneManager.sceneLoaded += Build;
    }

    public static void Main()
    {
        System.Console.WriteLine(Start());
        string line;
        while (!Host.quit && (line = System.Console.ReadLine()) != null)
        {
            System.Console.WriteLine(Play(line));
        }
    }

    // Forgets any earlier game and opens MainMenu.
    public static string Start()
    {
        // The invariant culture makes float.Parse and double.TryParse in Play, and the F2 numbers
        // in Status, use a dot whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.Reset();
        SceneManager.LoadScene("MainMenu");
        // LoadScene only records MainMenu as pending. This frame loads it and lets Build make its
        // objects.
        Host.Frame();
        return Status();
    }

    // Plays one typed line, "<seconds> [Name=value ...]" or a menu button (one frame), and tells
    // what is seen.
    public static string Play(string line)
    {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        SceneLoader buttons = Object.FindObjectOfType<SceneLoader>();
        // Every word after the first must be Name=value with a number. A word without '=' or a bad
        // number throws, and a repeated name throws in ToDictionary. Hold replaces the whole input
        // set, so names not given are let go.
        Host.Hold(words.Skip(1).Select(w => w.Split('=')).ToDictionary(w => w[0], w => float.Parse(w[1])));
        // A first word that is not a number, such as a button name or nothing at all, runs one
        // frame, because seconds becomes deltaTime.
        if (!double.TryParse(words.FirstOrDefault(), out double seconds))
        {
            seconds = Time.deltaTime;
        }
        switch (words.FirstOrDefault())
        {
            case "Play":
                buttons.LevelLoader("Lvl1");
                break;
            case "Menu":
                buttons.LevelLoader("MainMenu");
                break;
            case "Quit":
                buttons.quit();
                break;
        }
        // Frames run = Round(seconds / 0.02), so "0.9" gives 45 and "2.5" gives 125. The loop ends
        // early once quit is set.
        for (int frame = 0; frame < System.Math.Round(seconds / Time.deltaTime) && !Host.quit; frame++)
        {
            Host.Frame();
        }
        return Status();
    }

    static string Status()
    {
        string status = SceneManager.GetActiveScene().name;
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            status += $" {text.gameObject.name}=\"{text.text}\"";
        }
        PlayerController player = Object.FindObjectOfType<PlayerController>();
        if (player != null)
        {
            string shown = player.GetComponent<SpriteRenderer>().color.a > 0 ? "shown" : "hidden";
            // HP is read as the x of point 1 of the HPBar line, not from a field.
            status += $" HP={player.HPBar.GetPosition(1).x:F2} Player={Show(player.transform.position)} {shown}";
            // Build makes a WaypointSystem in the scene where it makes the PlayerController, so
            // this lookup finds one there.
            status += $" Guard={Show(Object.FindObjectOfType<WaypointSystem>().transform.position)}";
        }
        return status;
    }

    static string Show(Vector3 position) => $"({position.x:F2}, {position.y:F2})";

    /// <summary>
    /// Every scene gets a SceneLoader on Buttons. GameOver also gets a Result label, and only Lvl1
    /// gets the rest.
    /// </summary>
    static void Build(Scene scene, LoadSceneMode mode)
    {
        SceneLoader buttons = new GameObject("Buttons").AddComponent<SceneLoader>();
        if (scene.name == "GameOver")
        {
            Label("Result").gameObject.AddComponent<PrintResult>();
        }
        if (scene.name != "Lvl1")
        {
            return;
        }
        new GameObject("GameManager").AddComponent<GameManager>().delay = 1;
        GameObject objectivesObject = new GameObject("Objectives");
        objectivesObject.AddComponent<AudioSource>();
        Objectives objectives = objectivesObject.AddComponent<Objectives>();
        objectives.buySound = new AudioClip();
        objectives.timer1 = Label("Shop1");
        objectives.timer2 = Label("Shop2");
        objectives.timer3 = Label("Shop3");
        Text clock = Label("Clock");
        clock.gameObject.AddComponent<Clock>().text = clock;
        Text timer = Label("Timer");
        timer.gameObject.AddComponent<Timer>().countdownText = timer;
        new GameObject("Persistant").AddComponent<Persistant>();

        GameObject playerObject = Place("Player", 0, 0, 0.5f);
        PlayerController player = playerObject.AddComponent<PlayerController>();
        player.speed = 5;
        player.rb = playerObject.AddComponent<Rigidbody2D>();
        playerObject.AddComponent<Animator>();
        playerObject.AddComponent<SpriteRenderer>();
        playerObject.AddComponent<AudioSource>();
        player.HPBar = new GameObject("HPBar").AddComponent<LineRenderer>();
        // One clip serves as all three sounds.
        player.regenSound = player.deathSound = player.damageSound = new AudioClip();
        player.gm = buttons;
        player.Shop1 = Calls(() => objectives.buying(1));
        player.Shop2 = Calls(() => objectives.buying(2));
        player.Shop3 = Calls(() => objectives.buying(3));

        // The shops are triggers of radius 1, tagged EnterZone, five units from the player's
        // start, each on its own layer 8, 9 or 10. The House uses its own tag and layer 0.
        Place("Shop1Zone", 5, 0, 1, "EnterZone", 8);
        Place("Shop2Zone", -5, 0, 1, "EnterZone", 9);
        Place("Shop3Zone", 0, 5, 1, "EnterZone", 10);
        Place("House", 0, -5, 1, "EnterZoneHouse");

        GameObject guardObject = new GameObject("Guard");
        WaypointSystem guard = guardObject.AddComponent<WaypointSystem>();
        guard.rb = guardObject.AddComponent<Rigidbody2D>();
        guardObject.AddComponent<Animator>();
        // Four bare waypoints at the corners of the square from (8, 8) to (12, 12), in that order.
        guard.waypoints = new[] { Place("Waypoint", 8, 8), Place("Waypoint", 12, 8), Place("Waypoint", 12, 12), Place("Waypoint", 8, 12) }.Select(w => w.transform).ToArray();
        guard.children = Place("Vision", 8, 8, 1.5f);
        // Collider2D.centre turns this offset with the object's rotation, so while unrotated the
        // vision circle's centre sits 1.5 to the left of the Vision object.
        guard.children.GetComponent<Collider2D>().offset = new Vector2(-1.5f, 0);
        guard.children.AddComponent<PnjVision>();
    }

    static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    // An object at (x, y), with a circle trigger when a radius is given.
    static GameObject Place(string name, float x, float y, float radius = 0, string tag = "Untagged", int layer = 0)
    {
        GameObject placed = new GameObject(name) { tag = tag, layer = layer };
        placed.transform.position = new Vector3(x, y, 0);
        if (radius > 0)
        {
            placed.AddComponent<Collider2D>().radius = radius;
        }
        return placed;
    }

    static UnityEvent Calls(UnityAction call)
    {
        UnityEvent unityEvent = new UnityEvent();
        unityEvent.AddListener(call);
        return unityEvent;
    }
}
