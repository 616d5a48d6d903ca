// One test a job of shared/JOBS.md, through the scripts as the example host joins them in a level,
// then the branches that the jobs rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each fact gets a fresh instance, so the constructor runs before every fact. The assembly
/// attribute stops facts from running in parallel, because they share static state in Engine, Input
/// and SceneManager.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Frames sets this after every run of frames. A scene load can bring in a new player, and
    /// facts that reload read its position through this field.
    /// </summary>
    GameObject player;

    public JobTests()
    {
        // Reset runs before the scene list and builder are assigned. Scene index 1 is the level
        // every fact starts in, and the menu fact loads index 0 instead.
        Engine.Reset();
        Engine.Scenes = Host.BuildList;
        Engine.Build = Host.Build;
        SceneManager.LoadScene(1);
        // Stepping frames also finds the player, so player is set before any fact body runs.
        Frames(2);
    }

    /// <summary>
    /// Find returns null when no object has the name, which the enemy facts rely on once an enemy
    /// is gone. Count on a "(Clone)" name gives how many copies of a sound or effect have been
    /// spawned.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);
    static int Count(string name) => Engine.Objects.Count(g => g.name == name);
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Frames replaces the held keys with exactly the given ones for all n frames, so calling it
    /// without keys releases everything. Each frame advances 0.02 s, so Frames(60) covers 1.2 s.
    /// </summary>
    void Frames(int n, params KeyCode[] keys)
    {
        Input.held.Clear();
        Input.held.UnionWith(keys);
        for (int i = 0; i < n; i++) Engine.Frame(0.02f);
        player = GameObject.FindGameObjectWithTag("Player");
    }

    /// <summary>
    /// At moves the player directly by its transform, placing it on triggers, ground or walls at
    /// level coordinates.
    /// </summary>
    void At(float x, float y) => player.transform.position = new Vector2(x, y);
    T P<T>() => player.GetComponent<T>();
    Vector2 Velocity => P<Rigidbody2D>().velocity;

    [Fact]
    public void WalkSetsVelocityKeepingYAndFacesTheInput()
    {
        // Vertical velocity is preset to 2 to show that walking sets only x. One frame holding
        // left gives (-5, 2) and flips the sprite.
        P<Rigidbody2D>().velocity = new Vector2(0, 2);
        Frames(1, KeyCode.LeftArrow);
        Assert.Equal((-5f, 2f), (Velocity.x, Velocity.y));
        Assert.True(P<SpriteRenderer>().flipX);
        Assert.Equal(1, P<Animator>().GetFloat("Speed"));
        Frames(1, KeyCode.RightArrow);
        Assert.False(P<SpriteRenderer>().flipX);
    }

    [Fact]
    public void JumpIsHeldForJumpTimeAndTheDoubleJumpIsSpentUntilLanding()
    {
        // The first press from the ground sets y velocity to 8 and spawns one jump sound.
        Frames(1, KeyCode.Space);
        Assert.Equal(8, Velocity.y);
        Assert.Equal(1, Count("Jump Sound(Clone)"));
        // Zeroing y while space stays held gets it set back to 8. After 12 more held frames the
        // hold no longer restores it, so the jump time has run out.
        P<Rigidbody2D>().velocity = new Vector2(0, 0);
        Frames(1, KeyCode.Space);
        Assert.Equal(8, Velocity.y);
        Frames(12, KeyCode.Space);
        P<Rigidbody2D>().velocity = new Vector2(0, 0);
        Frames(1, KeyCode.Space);
        Assert.Equal(0, Velocity.y);

        // The player is put in the air at y 3 with keys released for a frame, so the next press is
        // a new press in the air. That press double jumps at 6, and the particles appear at y 2.2
        // to three decimals.
        At(0, 3);
        Frames(1);
        Frames(1, KeyCode.Space);
        Assert.Equal(6, Velocity.y);
        Assert.True(P<Animator>().GetBool("If Double Jumped"));
        Assert.Equal(2.2f, Find("Double Jump Particles(Clone)").transform.position.y, 3);
        // A second release and press in the air adds no double jump sound, because the double jump
        // stays spent.
        Frames(1);
        Frames(1, KeyCode.Space);
        Assert.Equal(1, Count("Double Jump Sound(Clone)"));
        // Touching ground at the origin sets Is Grounded. A press in the air afterwards double
        // jumps again and brings the sound count to 2.
        At(0, 0);
        Frames(1);
        Assert.True(P<Animator>().GetBool("Is Grounded"));
        At(0, 3);
        Frames(1, KeyCode.Space);
        Assert.Equal(2, Count("Double Jump Sound(Clone)"));
    }

    [Fact]
    public void WallClimbLastsClimbTimeAndLandingRefillsIt()
    {
        // At (29, 2), holding shift and space for two frames climbs the wall, with gravity scale
        // 0.5 and y velocity 3.
        At(29, 2);
        Frames(2, KeyCode.LeftShift, KeyCode.Space);
        Assert.Equal((0.5f, 3f), (P<Rigidbody2D>().gravityScale, Velocity.y));
        // One frame without shift restores gravity scale 3.
        Frames(1, KeyCode.Space);
        Assert.Equal(3, P<Rigidbody2D>().gravityScale);
        // After 60 held frames (1.2 s) the climb time is used up, so gravity stays 3 even with
        // both keys held.
        Frames(60, KeyCode.LeftShift, KeyCode.Space);
        Assert.Equal(3, P<Rigidbody2D>().gravityScale);
        // Touching ground at (29, 0) refills the climb time, so shift and space lower gravity to
        // 0.5 again.
        At(29, 0);
        Frames(1);
        At(29, 2);
        Frames(1, KeyCode.LeftShift, KeyCode.Space);
        Assert.Equal(0.5f, P<Rigidbody2D>().gravityScale);
    }

    [Fact]
    public void LightDrainsRefillsAtALampAndStaysWithinBounds()
    {
        // lightText shows the percentage, and after 60 frames it reads 99%.
        var light = P<LightTimer>();
        Frames(60);
        Assert.Equal("99%", light.lightText.text);
        float drained = light.lightTime;
        // Standing at the lamp at (6, 0) for 100 frames must raise lightTime by at least 0.1
        // without going past 100.
        At(6, 0);
        Frames(100);
        Assert.InRange(light.lightTime, drained + 0.1f, 100);
        At(0, 0);
        // Starting from 0.01, two frames end with lightTime and lightPercent at exactly 0, not
        // below it.
        light.lightTime = 0.01f;
        Frames(2);
        Assert.Equal((0f, 0f), (light.lightTime, light.lightPercent));
    }

    [Fact]
    public void DamageCostsOncePerWindowShakesTheCameraAndFlashes()
    {
        var light = P<LightTimer>();
        // (24, 0) touches a hazard. The camera position is recorded after one frame, and the shake
        // must later return the camera to it.
        At(24, 0);
        Frames(1);
        Vector3 before = Find("Camera").transform.position;
        Frames(1);
        // The hit costs 5 percent. Thirty more frames on the hazard still leave 95, because isHit
        // blocks repeat damage.
        Assert.Equal(95, light.lightPercent);
        Assert.True(light.isHit);
        Assert.True(Count("Hit Sound(Clone)") > 0);
        Vector3 camera = Find("Camera").transform.position, holder = Find("Camera Holder").transform.position;
        // During the shake the camera sits at most 0.8 off its holder in x, with the same z.
        Assert.InRange(camera.x - holder.x, -0.8f, 0.8f);
        Assert.True(camera.x != holder.x && camera.z == holder.z);
        bool restored = false;
        for (int i = 0; i < 30; i++)
        {
            Frames(1);
            restored |= Find("Camera").transform.position.Equals(before);
        }
        Assert.True(restored);
        Assert.Equal(95, light.lightPercent);

        // Away from the hazard, hidden counts consecutive frames with the renderer off and longest
        // keeps the maximum. After 160 frames (3.2 s) the sprite must have blinked, be shown
        // again, and have isHit cleared.
        At(0, 0);
        int hidden = 0, longest = 0;
        for (int i = 0; i < 160; i++)
        {
            Frames(1);
            hidden = P<SpriteRenderer>().enabled ? 0 : hidden + 1;
            longest = System.Math.Max(longest, hidden);
        }
        Assert.True(longest > 1 && !light.isHit && P<SpriteRenderer>().enabled);
        int sounds = Count("Hit Sound(Clone)");
        float percent = light.lightPercent;
        // (20, 3) reaches the flying enemy, which starts at x 20. It takes between 10 and 11
        // percent and adds exactly one hit sound.
        At(20, 3);
        Frames(1);
        Assert.InRange(percent - light.lightPercent, 10, 11);
        Assert.Equal(sounds + 1, Count("Hit Sound(Clone)"));
    }

    [Fact]
    public void HitSoundsPlayOnlyWhileNotInvulnerable()
    {
        // With isHit preset, three frames on the hazard play no hit sound.
        P<LightTimer>().isHit = true;
        At(24, 0);
        Frames(3);
        Assert.Equal(0, Count("Hit Sound(Clone)"));

        // The probe is a bare trigger with EnemyHit and its own sound asset, so its clones are
        // counted apart from the level's hit sounds.
        var probe = new GameObject("Probe");
        probe.AddComponent<BoxCollider2D>().isTrigger = true;
        probe.AddComponent<EnemyHit>().hitSound = Engine.Asset("Probe Sound").AddComponent<AudioSource>();
        P<LightTimer>().isHit = false;
        At(0, 0);
        probe.transform.position = new Vector2(20, 3);
        Frames(1);
        Assert.Equal(1, Count("Probe Sound(Clone)"));
        // Stepping away for a frame ends contact, so the next move enters the trigger again. With
        // isHit set, the probe count stays at 1.
        probe.transform.position = new Vector2(0, 0);
        Frames(1);
        P<LightTimer>().isHit = true;
        probe.transform.position = new Vector2(20, 3);
        Frames(1);
        Assert.Equal(1, Count("Probe Sound(Clone)"));
    }

    [Fact]
    public void ALampLightsOnceAndShowsItsParticlesNearThePlayer()
    {
        var lamp = Find("Lamp").GetComponent<LampLight>();
        // Six frames at (6, 0) light the lamp with range 4 and intensity 3, show its particles on
        // the Lamp sorting layer, and spawn one sound and one burst.
        At(6, 0);
        Frames(6);
        Assert.True(lamp.isLitUp && lamp.particles.activeSelf);
        Assert.Equal((4f, 3f), (lamp.lighting.range, lamp.lighting.intensity));
        Assert.Equal("Lamp", lamp.particles.GetComponent<ParticleSystemRenderer>().sortingLayerName);
        Assert.Equal((1, 1), (Count("Lamp Sound(Clone)"), Count("Lamp Burst(Clone)")));
        // The particles hide when the player leaves. Coming back does not replay the lamp sound.
        At(0, 0);
        Frames(1);
        Assert.False(lamp.particles.activeSelf);
        At(6, 0);
        Frames(2);
        Assert.Equal(1, Count("Lamp Sound(Clone)"));
        // Going to (10, 0) raises the lamp sound count to 2, while the burst count stays at 1.
        At(10, 0);
        Frames(1);
        Assert.Equal((2, 1), (Count("Lamp Sound(Clone)"), Count("Lamp Burst(Clone)")));
    }

    [Fact]
    public void GroundEnemyChasesJumpsAtGroundAsideAndTurnsToItsPart()
    {
        // The ground enemy starts grounded at x 14. Placed at 28.5, it jumps with y velocity 5.
        // Placed at x 3, it closes in on the player at the origin by 0.01 to 0.1 in one frame.
        GameObject enemy = Find("Ground Enemy");
        Frames(1);
        Assert.Equal((14f, 0f), (enemy.transform.position.x, enemy.GetComponent<Rigidbody2D>().velocity.y));
        enemy.transform.position = new Vector2(28.5f, 0);
        Frames(1);
        Assert.Equal(5, enemy.GetComponent<Rigidbody2D>().velocity.y);
        enemy.transform.position = new Vector2(3, 0);
        Frames(1);
        Assert.InRange(enemy.transform.position.x, 2.9f, 2.99f);
        // After two frames with the player at (10, 0), the enemy is gone and a single part clone
        // remains.
        At(10, 0);
        Frames(2);
        Assert.Null(Find("Ground Enemy"));
        Assert.Equal(1, Count("Ground Enemy Part(Clone)"));
    }

    [Fact]
    public void GroundEnemyFacesTheWayItMoves()
    {
        GameObject enemy = Find("Ground Enemy");
        // At x -3 the enemy is left of the player at the origin, so it moves right with flipX
        // false. At x 3 it moves left and flips.
        foreach (var (x, flipX) in new[] { (-3f, false), (3f, true) })
        {
            enemy.transform.position = new Vector2(x, 0);
            Frames(3);
            Assert.Equal(flipX, enemy.GetComponent<SpriteRenderer>().flipX);
        }
    }

    [Fact]
    public void FlyingEnemyChasesInRangeAndTurnsToItsPart()
    {
        Transform flyer = Find("Flying Enemy").transform;
        Assert.Equal(20, flyer.position.x);
        // With the player at (17, 3), one frame moves the flyer from x 20 toward the player by
        // 0.01 to 0.1.
        At(17, 3);
        Frames(1);
        Assert.InRange(flyer.position.x, 19.9f, 19.99f);
        At(18, 0);
        Frames(2);
        Assert.Null(Find("Flying Enemy"));
        Assert.Equal(1, Count("Flying Enemy Part(Clone)"));
    }

    [Fact]
    public void LowLightSoundPlaysBelowSoundChangeUnlessPaused()
    {
        GameObject low = Find("Low Light Sound");
        Assert.False(low.activeSelf);
        // Setting lightTime to 20 activates the low light sound. Two frames holding Escape
        // deactivate it again.
        P<LightTimer>().lightTime = 20;
        Frames(1);
        Assert.True(low.activeSelf);
        Frames(2, KeyCode.Escape);
        Assert.False(low.activeSelf);
    }

    [Fact]
    public void CamerasFollowTheTargetWithinTheirBox()
    {
        // After one frame toward (10, 3), the camera has covered only part of the way. After 200
        // frames (4 s), both camera and holder settle within 0.01 of (10, 5) at z -10.
        At(10, 3);
        Frames(1);
        Assert.InRange(Find("Camera").transform.position.x, 0.01f, 9);
        Frames(200);
        foreach (string name in new[] { "Camera", "Camera Holder" })
        {
            Vector3 p = Find(name).transform.position;
            Assert.True(System.Math.Abs(p.x - 10) + System.Math.Abs(p.y - 5) < 0.01f && p.z == -10);
        }
        // With the target far out at (50, 20), both stop at (36, 12), the limit of their box.
        At(50, 20);
        Frames(200);
        foreach (string name in new[] { "Camera", "Camera Holder" })
            Assert.Equal((36f, 12f), (Find(name).transform.position.x, Find(name).transform.position.y));
    }

    [Fact]
    public void ACheckpointIsKeptAcrossLoadsAndRespawnPutsThePlayerThere()
    {
        var checker = Find("Check Checker").GetComponent<CheckChecker>();
        // Touching (26, 0) records the checkpoint. After a reload there is still one Check Checker
        // and it is the same component, and the player starts at (26, 0).
        At(26, 0);
        Frames(1);
        SceneManager.LoadScene(1);
        Frames(2);
        Assert.Equal(1, Count("Check Checker"));
        Assert.Same(checker, Find("Check Checker").GetComponent<CheckChecker>());
        Assert.Equal((26f, 0f), (player.transform.position.x, player.transform.position.y));
    }

    [Fact]
    public void TheExitFadesToTheNextLevelFromTheOrigin()
    {
        // With the checkpoint set, the exit at (34, 0) loads Level 2 within a frame. One more
        // frame puts the player at x 0 and not at the checkpoint.
        At(26, 0);
        Frames(1);
        At(34, 0);
        Frames(1);
        Assert.Equal("Level 2", Scene);
        Frames(1);
        Assert.Equal(0, player.transform.position.x);
    }

    [Fact]
    public void GameOverShowsOneQuoteAndRetryReloadsTheLevelAtTheCheckpoint()
    {
        At(26, 0);
        Frames(1);
        // Draining the light with the checkpoint set switches to GameOver, where exactly one Quote
        // object is active. GameOverLoadScene goes back to Level 1 with the player at x 26.
        P<LightTimer>().lightTime = 0.01f;
        Frames(2);
        Assert.Equal("GameOver", Scene);
        Assert.Equal(1, Engine.Objects.Count(g => g.name.StartsWith("Quote") && g.activeSelf));
        Find("Game Over").GetComponent<SceneLoad>().GameOverLoadScene();
        Frames(2);
        Assert.Equal("Level 1", Scene);
        Assert.Equal(26, player.transform.position.x);
    }

    [Fact]
    public void EscapePausesWithoutPhysicsAndResumesAndReturnGoesToTheMenu()
    {
        var pause = Find("Pause").GetComponent<PauseMenu>();
        // Escape sets timeScale to 0 and shows the menu. Holding right while paused leaves x
        // velocity at 0.
        Frames(1, KeyCode.Escape);
        Assert.True(Time.timeScale == 0 && pause.pauseMenu.activeSelf);
        Frames(1, KeyCode.RightArrow);
        Assert.Equal(0, Velocity.x);
        Frames(1);
        Frames(1, KeyCode.Escape);
        Assert.True(Time.timeScale == 1 && !pause.pauseMenu.activeSelf);
        // Pause followed by Return loads the Menu scene and restores timeScale to 1.
        pause.Pause();
        pause.Return();
        Frames(1);
        Assert.Equal(("Menu", 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void TheMenusQuitButtonEndsTheProgram()
    {
        // Scene 0 is the menu, where clicking Quit sets Engine.quit.
        SceneManager.LoadScene(0);
        Frames(1);
        Host.Click("Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LandingOnGroundPlaysTheLandingSound()
    {
        // One landing sound has already played when the level starts. Dropping from y 3 to the
        // ground plays a second one.
        Assert.Equal(1, Count("Landing Sound(Clone)"));
        At(0, 3);
        Frames(1);
        At(0, 0);
        Frames(1);
        Assert.Equal(2, Count("Landing Sound(Clone)"));
    }

    [Fact]
    public void FlipHoldsThePlayerColliderLeftOfTheObjectForATenthOfASecond()
    {
        var flip = new GameObject("Sprite").AddComponent<FlipScript>();
        flip.transform.position = new Vector2(5, 0);
        flip.playerCollider = P<BoxCollider2D>();
        // Flip(1) at once puts the player at x 4, left of the object at x 5. After three frames
        // (0.06 s) a move to the origin is overridden back to x 4. After nine frames (0.18 s) the
        // move holds at x 0.
        flip.StartCoroutine(flip.Flip(1));
        Assert.Equal(4, player.transform.position.x);
        Frames(2);
        At(0, 0);
        Frames(1);
        Assert.Equal(4, player.transform.position.x);
        Frames(5);
        At(0, 0);
        Frames(1);
        Assert.Equal(0, player.transform.position.x);
    }
}
