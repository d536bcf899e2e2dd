/*
 * Plays the game with xunit through Scenes and the engine's frame loop, checking scene changes,
 * the fight's opening, movement, shots, the shutter, the bars and the endings. Load registers the
 * builders, asks for a scene and runs one frame so that the load happens. Run then steps frames
 * while holding keys. A key counts as pressed on the first held frame and as released on the first
 * frame without it. Console output goes to a StringWriter, so the engine's frame reports can be
 * searched. Each frame lasts 0.02 seconds.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Plays the game through the start's scenes and the engine's frame loop. The engine is one
/// static world, so these tests run one at a time, in one class.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xunit makes a new instance for each test, so each test captures only its own events.
    /// </summary>
    StringWriter events = new StringWriter();

    // Loads a scene, capturing the engine's events
    void Load(int scene)
    {
        Console.SetOut(events);
        // A test that ended by quitting leaves Quit set, so it is cleared before the next load.
        Engine.Quit = false;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        // The load is only pending until this frame runs it.
        Engine.Run();
    }

    // Runs frames holding keys
    static void Run(int frames, params string[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Run(keys);
        }
    }

    // The first live component of type T, or null
    static T Find<T>() where T : Component
    {
        return Engine.Objects.Find(o => o.GetComponent<T>() != null)?.GetComponent<T>();
    }

    // The first live object of this name, or null
    static GameObject Named(string name)
    {
        return Engine.Objects.Find(o => o.name == name);
    }

    static GameController Game => Find<GameController>();

    // Loads a scene and checks that End quits from it
    void EndQuits(int scene)
    {
        Load(scene);
        Run(1, "End");
        Assert.True(Engine.Quit);
    }

    // Loads the fight and waits until the houses take keys
    void Fight()
    {
        Load(2);
        // 300 intro frames plus 60 logo frames pass before the houses take keys.
        Run(360);
        Assert.Equal(FightStates.FIGHT, Game.State);
    }

    // Holds a shot's key for some frames, then releases it
    static void Shoot(int frames, params string[] keys)
    {
        Run(frames, keys);
        // The empty frame releases the held keys.
        Run(1);
    }

    [Fact]
    public void TitleOpensLoadoutAndCreditsAndQuits()
    {
        Load(0);
        var prompt = Named("Prompt").GetComponent<SpriteRenderer>();
        Color before = prompt.color;
        Run(10);
        Assert.NotEqual(before, prompt.color);
        // Two frames: the first sees the key and asks for the scene, and the second loads it.
        Run(2, "RightArrow");
        Assert.NotNull(Find<CreditScreenScript>());
        Load(0);
        Run(2, "Return");
        Assert.NotNull(Find<LoadoutScreenScript>());
        EndQuits(0);
    }

    [Fact]
    public void CreditsGoBackToTitleAndQuit()
    {
        foreach (string key in new[] { "Return", "LeftArrow" })
        {
            Load(3);
            Run(2, key);
            Assert.NotNull(Find<TitleScreenScript>());
        }
        EndQuits(3);
    }

    [Fact]
    public void LoadoutFadesOutIntoTheFight()
    {
        Load(1);
        Run(1, "Return");
        Assert.False(Find<Canvas>().enabled);
        // A fade of about 200 frames. The fight is asked for on the frame after the fade finishes
        // and is loaded one frame after that.
        Run(199);
        Assert.True(Find<FadeOutScript>().alpha > 0.99f);
        Run(1);
        Assert.Null(Find<GameController>());
        Run(1);
        Assert.NotNull(Find<GameController>());
        EndQuits(1);
    }

    [Fact]
    public void FightOpensWithIntroThenLogoThenKeys()
    {
        Load(2);
        // The intro song plays in the very frame the fight scene loads.
        Assert.Contains("frame " + Engine.Frame + ": IntroSong plays", events.ToString());
        Assert.Contains("Ambiance plays", events.ToString());
        Assert.True(Named("Background").GetComponent<SpriteRenderer>().enabled);
        Run(299, "d");
        // Holding d during the intro leaves player 1 at its start.
        Assert.Equal(-6, Game.P1.transform.position.x);
        Run(1);
        Assert.True(Game.FightLogo.enabled);
        Assert.Contains("FightMessage plays", events.ToString());
        Run(59);
        Assert.False(Game.FightLogo.enabled);
        Run(1);
        Assert.Equal(PlayerState.IDLE, Game.P1.State);
        Assert.True(Find<FadeIn>().alphaValue <= 0);
        Run(1, "End");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void HouseMovesAndJumpsThenShakesOnLanding()
    {
        Fight();
        PlayerScript p1 = Game.P1, p2 = Game.P2;
        Run(51, "d", "j");
        // Only 50 of the 51 frames move the house: 50 × 4 × 0.02 = 4, so player 1 ends at x -2 and
        // player 2 at 2.
        Assert.Equal(-6 + 50 * p1.MaxVelocity * Time.deltaTime, p1.transform.position.x, 3);
        Assert.Equal(6 - 50 * p2.MaxVelocity * Time.deltaTime, p2.transform.position.x, 3);
        Run(1, "i");
        Run(20);
        Assert.True(p2.transform.position.y > -2);
        int frames = 0;
        while (p2.State == PlayerState.JUMPING && frames++ < 200)
        {
            Run(1);
        }
        // Player 2 leaves the jump only when it lands, with at most 200 frames allowed for that.
        Assert.Equal(PlayerState.LANDING, p2.State);
        Run(28, "j");
        Assert.True(p2.JitterScript.enabled);
        Run(1, "j");
        Assert.Equal(PlayerState.IDLE, p2.State);
        // After landing the house rests at y -3, where its collider's bottom meets the floor at
        // -4.
        Assert.Equal(-3, p2.transform.position.y, 2);
    }

    [Fact]
    public void ArcShotsHitTheOtherHouseOrBreakOnTheFloor()
    {
        Fight();
        PlayerScript p1 = Game.P1, p2 = Game.P2;
        int damage = p2.ArcQueue.Peek().GetComponent<ArcProjectileScript>().ProjectileDamage;
        // Holding 9 charges player 2's arc shot for 100 frames, which fills its charge bar to the
        // full width of 6.
        Run(100, "9");
        Assert.Equal(100, p2.StateTimer);
        Assert.Equal(6, Named("P2Charge").transform.localScale.x, 3);
        Run(15);
        Assert.Equal(PlayerState.SHOOTING_ARCSHOT, p2.State);
        Run(1);
        Assert.Equal(PlayerState.IDLE, p2.State);
        Run(100);
        Assert.Equal(100 - damage, p1.Health);
        Assert.Equal(100, p2.Health);

        // A one-frame tap by player 1 falls short, and its splinters land between x -5 and 5.
        Shoot(1, "1");
        Run(100);
        Assert.Equal(100, p2.Health);
        Assert.True(Engine.Objects.FindLast(o => o.name == "Splinters").transform.position.x is > -5 and < 5);
    }

    [Fact]
    public void ArcShotOverTheOtherHouseIsRemovedOffScreen()
    {
        Fight();
        // Player 1 first walks right for 120 frames, so a full-charge shot sails over player 2 and
        // leaves the screen.
        Run(120, "d");
        Shoot(100, "1");
        Run(150);
        Assert.Equal(100, Game.P2.Health);
        Assert.Null(Engine.Objects.Find(o => o.GetComponent<ArcProjectileScript>() != null));
        Assert.Null(Named("Splinters"));
    }

    [Fact]
    public void DirectShotSpeedsUpIntoTheOtherHouse()
    {
        Fight();
        PlayerScript p1 = Game.P1, p2 = Game.P2;
        Shoot(200, "0");
        Assert.Equal(PlayerState.SHOOTING_DIRECTSHOT, p2.State);
        var shot = Find<DirectProjectileScript>();
        // A 200-frame charge gives player 2's nail a speed constant of -80, negative because
        // player 2 faces left, and the nail is drawn flipped.
        Assert.Equal(-80, shot.SpeedConstant);
        Assert.True(shot.GetComponent<SpriteRenderer>().flipX);
        Run(5);
        float speed = shot.body.velocity.x;
        Run(5);
        // The velocity grows more negative, so the shot speeds up toward player 1.
        Assert.True(shot.body.velocity.x < speed);
        Run(34);
        Assert.Equal(PlayerState.SHOOTING_DIRECTSHOT, p2.State);
        Run(1);
        Assert.Equal(PlayerState.IDLE, p2.State);
        Assert.Equal(100 - shot.ProjectileDamage, p1.Health);
        Assert.Null(Find<DirectProjectileScript>());
    }

    [Fact]
    public void DirectShotsThatMeetBothBreak()
    {
        Fight();
        Shoot(1, "2", "0");
        // A one-frame tap gives a speed constant of 10. Both nails meet midway and each leaves its
        // own splinters.
        Assert.Equal(10, Find<DirectProjectileScript>().SpeedConstant);
        Run(150);
        Assert.Equal(100, Game.P1.Health);
        Assert.Equal(100, Game.P2.Health);
        Assert.Equal(2, Engine.Objects.FindAll(o => o.name == "Splinters").Count);
    }

    [Fact]
    public void DirectShotPastAJumpingHouseIsRemovedOffScreen()
    {
        Fight();
        Shoot(100, "2");
        // Player 2 jumps just as player 1's charged nail flies, so the nail passes under it.
        Run(1, "i");
        Run(100);
        Assert.Equal(100, Game.P2.Health);
        Assert.Null(Find<DirectProjectileScript>());
        Assert.Null(Named("Splinters"));
    }

    [Fact]
    public void ShutterTakesThreeInsteadOfTheShot()
    {
        Fight();
        PlayerScript p2 = Game.P2;
        // Eleven frames of k are not enough to raise the shutter; the twelfth raises it.
        Run(11, "k");
        Assert.False(p2.ShieldSprite.enabled);
        Run(1, "k");
        Assert.True(p2.ShieldSprite.enabled && p2.ShieldCollider.enabled);
        Run(100, "2", "k");
        Run(60, "k");
        // Health is 97 after player 1's nail, which deals 8, hits the raised shutter.
        Assert.Equal(97, p2.Health);
        Run(1);
        Assert.False(p2.ShieldCollider.enabled);
        Run(25);
        Assert.Equal(PlayerState.SHUTTER_END, p2.State);
        Run(1);
        Assert.Equal(PlayerState.IDLE, p2.State);
    }

    [Fact]
    public void BarsFollowHealthAndCharge()
    {
        Fight();
        Game.P1.Health = 40;
        Game.P2.Health = 140;
        Run(37, "2");
        // Health 40 of 100 gives 6 × 0.4 = 2.4. Health 140 is capped at the full 6.
        Assert.Equal(2.4f, Named("P1Health").transform.localScale.x, 3);
        Assert.Equal(6, Named("P2Health").transform.localScale.x, 3);
        // 37 frames of holding 2 fill half of player 1's charge bar, 3 of 6.
        Assert.Equal(3, Named("P1Charge").transform.localScale.x, 3);
    }

    [Fact]
    public void DefeatedHouseLosesAndTitleReturns()
    {
        Fight();
        Run(12, "k");
        Game.P2.Health = 0;
        // With player 2 at 0 health, player 1 wins within two frames, even while player 2 holds
        // its shutter.
        Run(2, "d", "k");
        Assert.Equal(FightStates.P1WINS, Game.State);
        Assert.Contains("WoodFalling plays", events.ToString());
        Run(1, "d", "k");
        Assert.Equal(PlayerState.INACTIVE, Game.P1.State);
        // The defeated house is squashed to 2.5 by 0.4, and its shield is taken down.
        Assert.Equal(2.5f, Game.P2.transform.localScale.x);
        Assert.Equal(0.4f, Game.P2.transform.localScale.y);
        Assert.False(Game.P2.ShieldSprite.enabled || Game.P2.ShieldCollider.enabled);
        Assert.True(Game.P2Wrecked.enabled);
        Assert.False(Game.P1Wrecked.enabled);
        Run(199);
        Assert.Null(Find<TitleScreenScript>());
        // The title returns exactly 200 frames after the win frame.
        Run(1);
        Assert.NotNull(Find<TitleScreenScript>());
    }

    [Fact]
    public void BothHousesDownIsADraw()
    {
        Fight();
        Game.P1.Health = 0;
        // Both houses at or below 0 make a draw, and the -5 is raised to 0.
        Game.P2.Health = -5;
        Run(3);
        Assert.Equal(FightStates.DRAW, Game.State);
        Assert.True(Game.P1Wrecked.enabled && Game.P2Wrecked.enabled);
        Assert.Equal(0, Game.P2.Health);
    }
}
