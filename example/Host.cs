// The host's part, which Unity plays in the real game: builds each scene from the scripts in src/,
// wired as their fields and tags expect, and plays frames from typed lines. Art and sound are blank
// placeholders: objects named for what they are.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Index order matters: SceneManager.LoadScene(0) in Main starts at "Menu", and a load by name
    /// looks up its index here, so "Level 2" is index 2 and Engine.Build receives Scenes[2].
    /// </summary>
    public static readonly string[] BuildList = { "Menu", "Level 1", "Level 2", "GameOver" };
    /// <summary>
    /// The layer number given to the ground and the wall; scripts get it as the mask 1 &lt;&lt; 8 =
    /// 256, which Physics2D tests against each collider's layer bit.
    /// </summary>
    public const int Ground = 8;
    /// <summary>
    /// Holds every button made by Button, across all scenes; entries whose object was destroyed by
    /// a scene load stay here until Click prunes them.
    /// </summary>
    static readonly List<(GameObject button, Action onClick)> buttons = new List<(GameObject, Action)>();

    public static void Main()
    {
        Engine.Scenes = BuildList;
        bool loaded = false;
        // Build runs inside Engine.Frame when a pending load is carried out; the flag lets the
        // loop below skip the object diff for that frame, where every object is new.
        Engine.Build = name => { Build(name); Console.WriteLine("== " + name); loaded = true; };
        // This only queues scene 0; the zero-length frame after it carries out the load, so Menu
        // is built and "== Menu" printed before any input is read.
        SceneManager.LoadScene(0);
        Engine.Frame(0);
        float time = 0;
        string line;
        // Each input line is an optional frame count followed by words: "x,y" teleports the
        // player, a KeyCode name is held, and anything else clicks the button of that name. For
        // "10 RightArrow 3,1" the player moves to (3, 1) and RightArrow is held for 10 frames.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            // A missing or non-numeric first word gives one frame; "0" runs no frames but still
            // applies the words and prints the status.
            int frames = words.Count > 0 && int.TryParse(words[0], out int n) ? n : 1;
            // Keys stay held only for the frames of their own line; GetKeyDown is true on the
            // first of those frames because Engine.Frame copies held into last at its end.
            Input.held.Clear();
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            foreach (string word in words)
            {
                string[] xy = word.Split(',');
                // The frame count also reaches this loop. "10" is not a coordinate pair, the digit
                // check stops Enum.TryParse from reading it as a numeric KeyCode, and Click finds
                // no button named "10", so the word does nothing.
                if(xy.Length == 2 && player) player.transform.position = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                else if(Enum.TryParse(word, out KeyCode key) && !char.IsDigit(word[0])) Input.held.Add(key);
                else Click(word);
            }
            // Stops early once Application.Quit sets Engine.quit, for example from the Quit
            // button.
            for (int i = 0; i < frames && !Engine.quit; i++)
            {
                var before = Shown();
                loaded = false;
                Engine.Frame(0.02f);
                // Counts real frame time, so it keeps advancing while Time.timeScale is 0 and
                // deltaTime is not.
                time += 0.02f;
                if(loaded) continue;
                var after = Shown();
                // Objects are compared by reference: "+" marks objects that became active in the
                // frame, and "-" marks objects that became inactive or were destroyed.
                foreach (GameObject g in after.Except(before)) Console.WriteLine("+" + g.name);
                foreach (GameObject g in before.Except(after)) Console.WriteLine("-" + g.name);
            }
            Console.WriteLine(Status(time));
        }
    }

    /// <summary>
    /// Lists only objects in the scene list that are active along with all their parents; assets
    /// from Engine.Asset never appear.
    /// </summary>
    static List<GameObject> Shown() => Engine.Objects.Where(g => g.activeInHierarchy).ToList();

    static string Status(float time)
    {
        string status = $"[{SceneManager.GetActiveScene().name}] t={time:0.00}";
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Menu and GameOver have no Player-tagged object, so only the scene and time are printed
        // there.
        if(!player) return status;
        var rb = player.GetComponent<Rigidbody2D>();
        var light = player.GetComponent<LightTimer>();
        Vector2 position = player.transform.position;
        return status + $" player={position} v={rb.velocity} g={rb.gravityScale} light={light.lightText.text} isHit={light.isHit} camera={GameObject.FindGameObjectWithTag("MainCamera").transform.position}";
    }

    /// <summary>Clicks an active button by its name, as a UI button would.</summary>
    public static void Click(string name)
    {
        // Drops buttons whose objects were destroyed; these test false through Object's bool
        // conversion.
        buttons.RemoveAll(b => !b.button);
        // With no match, FirstOrDefault gives a default tuple whose onClick is null, so the click
        // is ignored. A button under an inactive parent, such as Resume under the hidden Pause
        // Menu, cannot be clicked.
        buttons.FirstOrDefault(b => b.button.name == name && b.button.activeInHierarchy).onClick?.Invoke();
    }

    static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name) { tag = tag, activeSelf = active };
        if(parent) g.transform.parent = parent.transform;
        // This is set after parenting, so x and y are relative to the parent: the Ground Detector
        // at (0, -0.5) moves with the player.
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static BoxCollider2D Box(GameObject g, float width, float height, bool trigger = false)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// The component sits on an asset outside the scene list, so scripts can reference it, but it
    /// receives no messages and no frame diff shows it.
    /// </summary>
    static T Sound<T>(string name) where T : Component, new() => Engine.Asset(name).AddComponent<T>();

    /// <summary>
    /// The button is a child of parent, so it can be clicked only while parent is active.
    /// </summary>
    static void Button(string name, GameObject parent, Action onClick) => buttons.Add((Make(name, 0, 0, parent: parent), onClick));

    static LampLight Lamp(string name, float x, string tag, GameObject player)
    {
        GameObject g = Make(name, x, 0, tag);
        // A 2 by 2 trigger, so the player's 1 by 1 box at y 0 overlaps it whenever the player's
        // centre is within 1.5 of the lamp's on x.
        Box(g, 2, 2, true);
        var lamp = g.AddComponent<LampLight>();
        lamp.lighting = g.AddComponent<Light>();
        lamp.brightness = 3;
        lamp.range = 4;
        lamp.turnOff = 5;
        lamp.player = player;
        lamp.sound = Sound<AudioSource>("Lamp Sound");
        lamp.particles = Make(name + " Particles", 0, 0, parent: g, active: false);
        lamp.particles.AddComponent<ParticleSystem>();
        lamp.particles.AddComponent<ParticleSystemRenderer>();
        lamp.particles.AddComponent<LampParticles>();
        lamp.particles2 = Sound<ParticleSystem>("Lamp Burst").gameObject;
        return lamp;
    }

    public static void Build(string scene)
    {
        // Menu and GameOver return early; every other name, both levels here, gets the same layout
        // below.
        if(scene == "Menu")
        {
            Make("Scene Detector", 0, 0).AddComponent<SceneDetector>();
            SceneLoad play = Make("Menu", 0, 0).AddComponent<SceneLoad>();
            QuitScript quit = play.gameObject.AddComponent<QuitScript>();
            Button("Play", play.gameObject, play.LoadScene);
            Button("Quit", play.gameObject, quit.Quit);
            return;
        }
        if(scene == "GameOver")
        {
            GameOver gameOver = Make("Game Over", 0, 0).AddComponent<GameOver>();
            gameOver.quotes = new[] { 1, 2, 3 }.Select(i => Make("Quote " + i, 0, 0, active: false)).ToArray();
            SceneLoad retry = gameOver.gameObject.AddComponent<SceneLoad>();
            Button("Retry", gameOver.gameObject, retry.GameOverLoadScene);
            return;
        }
        Make("Check Checker", 0, 0, "CheckChecker").AddComponent<CheckChecker>();
        Make("Scene Detector", 0, 0).AddComponent<SceneDetector>();
        // The ground spans x -20 to 40 and y -1.5 to -0.5. The player's 1 by 1 box at (0, 0)
        // reaches down to -0.5, and Overlap counts touching edges, so the two are in contact from
        // the first FixedUpdate.
        foreach (var (name, x, y, w, h) in new[] { ("Ground", 10f, -1f, 60f, 1f), ("Wall", 30f, 3.5f, 1f, 8f) })
        {
            GameObject ground = Make(name, x, y, "Ground");
            ground.layer = Ground;
            Box(ground, w, h);
        }

        GameObject player = Make("Player", 0, 0, "Player");
        player.AddComponent<Rigidbody2D>();
        Box(player, 1, 1);
        player.AddComponent<SpriteRenderer>();
        var animator = player.AddComponent<Animator>();
        var movement = player.AddComponent<PlayerMovement>();
        movement.speed = 5;
        movement.animator = animator;
        var jumping = player.AddComponent<Jumping>();
        jumping.animator = animator;
        // Layer mask for Ground: bit 8, value 256.
        jumping.ground = 1 << Ground;
        jumping.groundDetect = Make("Ground Detector", 0, -0.5f, parent: player).transform;
        jumping.checkRadius = 4;
        jumping.wallDetect = Make("Wall Detector", 0.6f, 0, parent: player).transform;
        jumping.checkRadius2 = 0.2f;
        jumping.jumpVelocity = 8;
        jumping.jumpTime = 0.2f;
        jumping.doubleJumpHeight = 6;
        jumping.climbScale = 0.5f;
        jumping.climbVelocity = 3;
        jumping.climbTime = 1;
        jumping.jumpSound = Sound<AudioSource>("Jump Sound");
        jumping.doubleJump = Sound<AudioSource>("Double Jump Sound");
        jumping.doubleParticles = Sound<ParticleSystem>("Double Jump Particles");
        var light = player.AddComponent<LightTimer>();
        light.lightText = Make("HUD", 0, 0).AddComponent<Text>();
        var hitSound = Sound<AudioSource>("Hit Sound");
        light.hitSound = hitSound;
        var lowLight = player.AddComponent<LightSound>();
        lowLight.soundChange = 20;
        lowLight.lowSound = Make("Low Light Sound", 0, 0, parent: player, active: false);
        player.AddComponent<PlayerSound>().hitSound = hitSound;
        player.AddComponent<EnemyHit>().hitSound = hitSound;
        var inv = player.AddComponent<InvFrames>();
        inv.player = player;
        inv.invTime = 1;
        inv.flashTime = 0.1f;
        player.AddComponent<Respawn>();
        GameObject feet = Make("Feet", 0, -0.5f, parent: player);
        Box(feet, 0.5f, 0.2f, true);
        feet.AddComponent<LandingSound>().landingSound = Sound<AudioSource>("Landing Sound");

        GameObject camera = Make("Camera", 0, 2, "MainCamera");
        GameObject holder = Make("Camera Holder", 0, 2);
        // Both objects are set to z = -10 here; the Make call placed them at z 0.
        camera.transform.position = holder.transform.position = new Vector3(0, 2, -10);
        var follow = camera.AddComponent<CameraControl>();
        follow.target = player.transform;
        follow.minPos = new Vector3(0, 2, 0);
        follow.maxPos = new Vector3(36, 12, 0);
        var hold = holder.AddComponent<CameraHolder>();
        hold.target = player.transform;
        hold.minPos = follow.minPos;
        hold.maxPos = follow.maxPos;
        camera.AddComponent<CameraShake>().cameraHolder = holder.transform;

        Lamp("Lamp", 6, "Lamp", player);
        GameObject enemy = Make("Ground Enemy", 14, 0, "Enemy");
        enemy.AddComponent<Rigidbody2D>();
        Box(enemy, 1, 1);
        enemy.AddComponent<SpriteRenderer>();
        var ai = enemy.AddComponent<EnemyAI>();
        ai.target = player;
        ai.speed = 2;
        ai.moveRange = 6;
        ai.jumpHeight = 5;
        ai.groundDetector = Make("Enemy Ground Detector", 0, -0.45f, parent: enemy).transform;
        ai.checkRadius = 0.1f;
        ai.ground = 1 << Ground;
        ai.rayRange = 1;
        // Enemy lamps are Untagged, so a tag search for "Lamp" finds only the lamp at x = 6.
        ai.lamp = Lamp("Ground Enemy Lamp", 10, "Untagged", player).gameObject;
        ai.enemyPart = Engine.Asset("Ground Enemy Part");
        GameObject flyer = Make("Flying Enemy", 20, 3, "Enemy");
        Box(flyer, 1, 1, true);
        var ai2 = flyer.AddComponent<EnemyAI2>();
        ai2.target = player.transform;
        ai2.speed = 2;
        ai2.moveRange = 5;
        ai2.lamp = Lamp("Flying Enemy Lamp", 18, "Untagged", player).gameObject;
        ai2.enemyPart = Engine.Asset("Flying Enemy Part");
        Box(Make("Spike", 24, 0, "Spike"), 1, 1);
        Box(Make("Checkpoint", 26, 0), 1, 2, true).gameObject.AddComponent<Checkpoint>();

        GameObject fader = Make("Fader", 0, 0);
        var fade = fader.AddComponent<Animator>();
        // Setting the "Scene Change" trigger, or turning that bool true, on this animator queues
        // LoadScene. At the end of the frame it is sent to every script on Fader that has that
        // method, SceneLoad included.
        fade.events["Scene Change"] = "LoadScene";
        fade.events["Game Overed"] = "GameOverFade";
        var sceneLoad = fader.AddComponent<SceneLoad>();
        sceneLoad.animator = fade;
        var gameOverTrans = fader.AddComponent<GameOverTrans>();
        gameOverTrans.animator = fade;
        gameOverTrans.playerCollider = player;
        GameObject exit = Make("Exit", 34, 0);
        Box(exit, 1, 2, true);
        exit.AddComponent<NextScene>().sceneLoad = sceneLoad;

        var pause = Make("Pause", 0, 0).AddComponent<PauseMenu>();
        pause.pauseMenu = Make("Pause Menu", 0, 0, parent: pause.gameObject, active: false);
        Button("Resume", pause.pauseMenu, pause.Resume);
        Button("Return", pause.pauseMenu, pause.Return);
        // This assignment must follow the creation of the pause object, because LightSound was
        // added earlier in this build.
        lowLight.pause = pause.gameObject;
    }
}
