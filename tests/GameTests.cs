/*
 * Drives the game through Example.Do, with the same text commands the console host reads. Each
 * test then checks what the scripts leave in the scene: object counts, positions, field values and
 * animator parameters. The constructor rebuilds the game scene and clears input before each test,
 * because Engine and Input are static and shared, and for the same reason the assembly attribute
 * turns off parallel runs. Time.time is never reset, so the tests measure spans of waiting, not
 * absolute times.
 */
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as a user of the example would: the example builds the scenes and does
// the commands, the game's scripts run on the stand-in's frame step.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one. The builder is set
    /// here because Main never runs, and the quit flag is cleared because the menu test sets it.
    /// </summary>
    public GameTests()
    {
        Engine.Builder = Example.Build;
        Engine.QuitRequested = false;
        Input.keys.Clear();
        Input.mouseButtons.Clear();
        Input.axes.Clear();
        Engine.Load(1);
        Do("wait 0.02");    // a frame with nothing held, so no input carries over from another test
    }

    static void Do(params string[] commands)
    {
        foreach (var command in commands) Example.Do(command);
    }

    static T Get<T>() => Engine.Find<T>().First();
    /// <summary>
    /// Searches all live objects, inactive ones included, unlike Get, which goes through
    /// Engine.Find and sees only active ones. The menu test needs this to reach the hidden
    /// CreditsPanel.
    /// </summary>
    static GameObject Named(string name) => Engine.Objects.First(o => o.name == name);
    static int Count(string name) => Engine.Objects.Count(o => o.name == name);
    static object Animated(GameObject o, string parameter) => o.GetComponent<Animator>().Values[parameter];

    [Fact]
    public void MenuStartsTheGameSwitchesPanelsAndQuits()
    {
        Engine.Load(0);
        Do("click OnCredits");
        Assert.False(Named("MainPanel").activeSelf);
        Assert.True(Named("CreditsPanel").activeSelf);
        Do("click OnBack");
        Assert.True(Named("MainPanel").activeSelf);
        Assert.False(Named("CreditsPanel").activeSelf);
        // A scene change only happens at the end of a Step, so the click needs one frame before
        // Scene reads 1.
        Do("click StartGame", "wait 0.02");
        Assert.Equal(1, Engine.Scene);
        // The game scene is now loaded, so the menu is rebuilt for the GameOver click to find its
        // behaviour.
        Engine.Load(0);
        Do("click GameOver");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void RetryGoesBackToTheMenu()
    {
        Engine.Load(2);
        Do("click Retry", "wait 0.02");
        Assert.Equal(0, Engine.Scene);
    }

    [Fact]
    public void PlayerMovesAgainstTheAxesAnimatesAndFacesTheMouse()
    {
        var player = Named("Player");
        // With the horizontal axis at +1, 50 frames leave the player near x = -6, moving against
        // the axis.
        Do("move 1 0", "mouse 10 0", "fire on", "wait 1");
        Assert.Equal(-6, player.transform.position.x, 0.2);
        Assert.Equal(true, Animated(player, "Move"));
        Assert.Equal(1f, Animated(player, "Walking"));
        Assert.Equal(true, Animated(player, "Fire"));
        // The mouse at (10, 0) aims at the floor point (10, 0, 0), to the player's +x.
        // LookRotation gives 90°, and turning forward (0, 0, 1) by 90° gives (1, 0, 0).
        Assert.Equal(1, (player.transform.rotation * Vector3.forward).x, 0.01);
        Do("move 0 1", "wait 0.02");
        Assert.Equal(1f, Animated(player, "Walking"));
        // An axis of 0.05 counts as standing still for the Move parameter.
        Do("move 0.05 0", "fire off", "wait 0.02");
        Assert.Equal(false, Animated(player, "Move"));
        Assert.Equal(false, Animated(player, "Fire"));
    }

    [Fact]
    public void FiringShootsAtMostEveryFifthOfASecondAndHidesTheEffectsOnRelease()
    {
        Do("mouse 0 10", "fire on", "wait 1");
        var bullets = Engine.Objects.Where(o => o.name == "Bullet(Clone)").ToList();
        Assert.InRange(bullets.Count, 4, 5);
        // The first bullet has flown for about 0.98 s at 10 units a second past the gun.
        Assert.Equal(Named("Gun").transform.position.z + 10 * 0.98, bullets[0].transform.position.z, 0.1);
        // After release the effects go out at different times. The flash is off within 0.52 s
        // while the light is still on, and the smoke is off a second later.
        Do("fire off", "wait 0.52");
        Assert.False(Named("MuzzleFlash").activeSelf);
        Assert.True(Named("MuzzleLight").activeSelf);
        Do("wait 1");
        Assert.False(Named("MuzzleSmoke").activeSelf);
        Do("wait 1.5");
        Assert.Equal(0, Count("Bullet(Clone)"));
    }

    [Fact]
    public void OtherBulletsFlyForwardAndNewBulletsLeaveTheirShooter()
    {
        // Objects made with new GameObject join the scene at once, and their behaviours get Awake
        // and Start at the next frame.
        var bullet = new GameObject("Slow").AddComponent<Bullet_Script>();
        bullet.B_Speed = 2;
        var cop = new GameObject("Cop");
        var shot = new GameObject("Shot").AddComponent<NewBullet_Script>();
        shot.transform.parent = cop.transform;
        Do("wait 1");
        Assert.Equal(2, bullet.transform.position.z, 0.1);
        Assert.Same(cop.transform, shot.TheParent);
        Assert.Null(shot.transform.parent);
        // After 4.9 s in total the shot still stands, and by 5.1 s it is destroyed.
        Do("wait 3.9");
        Assert.False(shot == null);
        Do("wait 0.2");
        Assert.True(shot == null);
    }

    [Fact]
    public void AbilitiesUnlockByLevelAndWaitForTheirCooldowns()
    {
        var levels = Get<PlayerLevelUpSystem>();
        var health = Get<PlayerHealth>();
        // Level 6 is too low for Q and level 7 unlocks it. The steps below show that E needs level
        // 12 and F needs level 20, and that a second press inside a cooldown makes nothing.
        levels.level = 6;
        Do("wait 0.22", "key Q");
        Assert.Equal(0, Count("Trap(Clone)"));
        levels.level = 7;
        Do("wait 0.22", "key Q", "key Q", "key E");
        Assert.Equal(1, Count("Trap(Clone)"));
        Assert.Equal(0, Count("Grenade(Clone)"));
        levels.level = 12;
        Do("wait 0.22", "key E", "key E", "key F");
        Assert.Equal(1, Count("Grenade(Clone)"));
        Assert.Equal(1, health.regen);
        levels.level = 20;
        Do("wait 0.22", "key F");
        Assert.Equal(100, health.regen);
        // Pressing F inside its 10 s cooldown leaves regen at the value the test set.
        health.regen = 7;
        Do("key F");
        Assert.Equal(7, health.regen);
        Do("wait 5", "key Q");
        Assert.Equal(7, health.regen);      // the burst lasts 30 s
        Assert.Equal(2, Count("Trap(Clone)"));
        Do("wait 5", "key F");              // a new burst counts its 30 s anew
        health.regen = 7;
        // When the burst ends, regen is set to 1, not back to the 7 it had before the burst.
        Do("wait 29.8");
        Assert.Equal(7, health.regen);
        Do("wait 0.3");
        Assert.Equal(1, health.regen);
    }

    [Fact]
    public void GrenadeFliesAndBurstsAndTrapSpringsOnlyForItsTag()
    {
        Get<PlayerLevelUpSystem>().level = 12;
        Do("wait 0.22", "key Q", "key E");
        var grenade = Named("Grenade(Clone)");
        var trap = Named("Trap(Clone)").GetComponent<SphereCollider>();
        // The passer keeps the default tag Untagged, and the trap does not spring for it.
        var passer = new GameObject("Passer");
        passer.AddComponent<SphereCollider>();
        passer.transform.position = trap.transform.position;
        Do("wait 1");
        Assert.Equal(-10, grenade.transform.position.z, 0.5);
        Assert.Equal(0.5f, trap.radius);
        // Moving the passer away for a frame ends the overlap, so coming back counts as a new
        // OnTriggerEnter, now with the new tag.
        passer.transform.position = new Vector3(0, 0, 20);
        passer.tag = " ";
        Do("wait 0.1");
        passer.transform.position = trap.transform.position;
        // The trap springs between 0.4 and 0.52 s after that, its radius growing from 0.5 to 4,
        // and it is gone 0.2 s later.
        Do("wait 0.4");
        Assert.Equal(0.5f, trap.radius);
        Do("wait 0.12");
        Assert.Equal(4, trap.radius);
        Do("wait 0.2");
        Assert.True(trap == null);
        Assert.Equal(4, grenade.GetComponent<BoxCollider>().size.x);    // the blast stands for 0.2 s
        Assert.False(grenade == null);
        Do("wait 0.2");
        Assert.True(grenade == null);
    }

    [Fact]
    public void LevelRisesWhenTheScoreEqualsTheThreshold()
    {
        // The first threshold is 20, and the level rises only when the score equals it.
        Do("set GM.score 19", "wait 0.02");
        Assert.Equal(0, Get<PlayerLevelUpSystem>().level);
        Do("set GM.score 20", "wait 0.02");
        Assert.Equal(1, Get<PlayerLevelUpSystem>().level);
    }

    [Fact]
    public void ThresholdDoublesAndIsNotReachedByPassingIt()
    {
        // A score of 20 gives level 1 and a threshold of 40, and 40 gives level 2 and a threshold
        // of 80. A score of 100 passes 80 without equalling it, so the level stays at 2 until the
        // score is exactly 80.
        Do("set GM.score 20", "wait 0.02", "set GM.score 40", "wait 0.02", "set GM.score 100", "wait 0.02");
        Assert.Equal(2, Get<PlayerLevelUpSystem>().level);
        Do("set GM.score 80", "wait 0.02");
        Assert.Equal(3, Get<PlayerLevelUpSystem>().level);
    }

    [Fact]
    public void HealthRegeneratesFromLevelFiveAndBulletsHurt()
    {
        var health = Get<PlayerHealth>();
        Get<PlayerLevelUpSystem>().level = 4;
        Do("wait 0.1");
        Assert.Equal(100, health.health);
        Get<PlayerLevelUpSystem>().level = 5;
        Do("wait 0.1");
        Assert.Equal(101, health.health);
        // A new object sits at the origin, on top of the player, so the two colliders overlap next
        // frame. The Bullet tag costs the player 20 health, and the bullet is destroyed.
        var bullet = new GameObject("Shot") { tag = "Bullet" };
        bullet.AddComponent<SphereCollider>();
        Do("wait 0.02");
        Assert.Equal(81, health.health);
        Assert.True(bullet == null);
    }

    [Fact]
    public void TimeCountsWhileAliveAndDeathEndsTheGame()
    {
        Do("wait 2.5");
        // Time counts whole seconds: about 2.52 s of play shows 2.
        Assert.Equal(2, Get<GM>().time);
        // Health 0 moves the game to scene 2 at the end of that frame.
        Do("set PlayerHealth.health 0", "wait 0.02");
        Assert.Equal(2, Engine.Scene);
    }

    [Fact]
    public void HudShowsLevelTimeInfectedAndHealth()
    {
        Do("set GM.score 20", "set PlayerHealth.health 50", "wait 1.1");
        // Find returns the texts in creation order: level, time, infected. The infected count
        // shows the score.
        Assert.Equal(new[] { "Level: 1", "Time: 1", "Infected: 20" }, Engine.Find<Text>().Select(t => t.text));
        Assert.Equal(50, Get<Slider>().value);
    }

    [Theory]
    [InlineData(4, 2, 0, 0)]
    [InlineData(5, 1.5, 1, 0)]
    [InlineData(10, 11.5, 10, 1)]    // a wave of 5 police and 1 SWAT, then the police of the next
    [InlineData(13, 12.5, 7, 5)]
    public void WavesGrowWithTheLevel(int level, double seconds, int police, int swat)
    {
        Engine.Load(1);
        Get<PlayerLevelUpSystem>().level = level;
        Do($"wait {seconds}");
        Assert.Equal(police, Count("Police(Clone)"));
        Assert.Equal(swat, Count("Swat(Clone)"));
    }

    [Fact]
    public void ZombieWandersFindsChasesAndStrikesTheCivilian()
    {
        var zombie = Get<ZOMBOII_Script>();
        var agent = Get<NavMeshAgent>();
        Assert.Equal(0, zombie.State);
        // The zombie starts out wandering at speed 1. After the constructor's single frame it has
        // moved 0.02 toward its ForwardDir at z 9.
        Assert.Equal(1, agent.speed);
        Assert.Equal(8.02, zombie.transform.position.z, 0.001);
        Assert.Equal(1.5, Get<ZOMDetection_Script>().Radio, 0.001);
        Do("wait 1");
        // Within a second it has found the civilian and chases it at speed 3.5.
        Assert.Equal((1, 3.5f), (zombie.State, agent.speed));
        Assert.Same(Named("Civilian"), zombie.TargetObj);
        Do("wait 3");
        // By then it has stopped 4 to 4.5 units from the civilian, in state 2.
        Assert.Equal(2, zombie.State);
        Assert.True(agent.isStopped);
        Assert.InRange(Vector3.Distance(zombie.transform.position, Named("Civilian").transform.position), 4, 4.5);
        // The click reaches the first behaviour with a public method of that name, here the
        // zombie's script.
        Do("click MeleeStart");
        Assert.True(zombie.Melee.activeSelf);
        Do("click MeleeStop", "click RedoTrig");
        Assert.False(zombie.Melee.activeSelf);
        // RedoTrig sets the detection radius back to 1 from its starting 1.5.
        Assert.Equal(1, Get<ZOMDetection_Script>().Radio);
        var z = zombie.transform.position.z;
        // With the civilian out of reach, the zombie goes back to state 1 and moves toward +z.
        Named("Civilian").transform.position = new Vector3(8, 0, 30);
        Do("wait 0.1");
        Assert.Equal(1, zombie.State);
        Assert.True(zombie.transform.position.z > z);
    }

    [Fact]
    public void SecondBulletKillsTheZombieAndReleasesTheCopThatFired()
    {
        var zombie = Get<ZOMBOII_Script>();
        // The cop is engaged with this zombie in state 2. Each bullet is parented to the cop, so
        // the bullet records the cop as its shooter, as the earlier bullet test shows.
        var cop = new GameObject("Cop").AddComponent<Cop_Script>();
        cop.Zomboiii = zombie.gameObject;
        cop.State = 2;
        for (int shot = 1; shot <= 2; shot++)
        {
            Assert.NotEqual(3, zombie.State);
            var bullet = new GameObject("Shot") { tag = "Bullet" };
            bullet.AddComponent<SphereCollider>();
            bullet.AddComponent<NewBullet_Script>();
            bullet.transform.position = zombie.transform.position;
            bullet.transform.parent = cop.transform;
            Do("wait 0.04");
        }
        // The second hit kills the zombie: its agent stops and its detection child is detached.
        // The cop that fired lets it go and returns to state 0.
        Assert.Equal(3, zombie.State);
        Assert.Null(cop.Zomboiii);
        Assert.Equal(0, cop.State);
        Assert.True(zombie.agent.isStopped);
        Assert.Null(zombie.TorsoChild.transform.parent);
    }
}
