/*
 * Builds the objects of the four scenes in code and hands the builders to Engine.Scenes in
 * build-index order, so Register has to run before any scene is loaded. Sprite and Place give each
 * visible object a position, a scale that serves as its size, and a sprite renderer; Wall, Sound,
 * House, Part and Shot build on them. The fight scene wires one GameController to the death
 * planes, sounds, logo, wreck sprites and two houses. House mirrors player 2 through a facing sign
 * and gives each house its own shield, bars and projectile prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The four scenes, built in code as the editor's scenes hold them; the art is blank.
/// The screen runs from -9 to 9 across and -5 to 5 up, with the floor's top at -4.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Black with alpha 0, so the fade-out overlay starts fully see-through.
    /// </summary>
    static readonly Color Black = new Color(0, 0, 0, 0);

    // Hands the builders to the engine by build index
    public static void Register()
    {
        // The array position is the build index: Title 0, Loadout 1, Fight 2, Credits 3. The order
        // the methods are written in does not matter.
        Engine.Scenes = new System.Action[] { Title, Loadout, Fight, Credits };
    }

    // A live object with a blank sprite
    static GameObject Sprite(string name, float x, float y, float width, float height, bool on = true)
    {
        var obj = new GameObject(name);
        // Passing on as false keeps the renderer hidden, for overlays, logos and wreck sprites
        // that are switched on later.
        Place(obj, x, y, width, height).GetComponent<SpriteRenderer>().enabled = on;
        return obj;
    }

    // Puts an object in place and gives it a blank sprite
    static GameObject Place(GameObject obj, float x, float y, float width, float height)
    {
        obj.transform.position = new Vector3(x, y);
        // Scale carries width and height, so a default 1 by 1 box collider added later matches the
        // sprite, for example the floor's 18 by 1.
        obj.transform.localScale = new Vector3(width, height, 1);
        obj.AddComponent<SpriteRenderer>();
        return obj;
    }

    // Scene 0
    static void Title()
    {
        new GameObject("TitleScreen").AddComponent<TitleScreenScript>();
        Sprite("Title", 0, 2, 10, 3);
        var wobble = Sprite("Prompt", 0, -2, 6, 1).AddComponent<ColorWobbleScript>();
        // The wobble script gets its renderer, colours and speed here rather than finding them
        // itself.
        wobble.Renderer = wobble.GetComponent<SpriteRenderer>();
        wobble.BaseColor = new Color(1, 1, 1);
        wobble.SecondColor = new Color(1, 0.8f, 0);
        wobble.Speed = 0.05f;
    }

    // Scene 1
    static void Loadout()
    {
        var screen = new GameObject("Loadout").AddComponent<LoadoutScreenScript>();
        // The canvas sits on the same object as the loadout script, which keeps a reference to it.
        screen.canvas = screen.gameObject.AddComponent<Canvas>();
        // An 18 by 10 overlay covering the whole screen. Both the renderer and the fade script
        // stay off until the loadout screen starts the fade.
        var fade = Sprite("FadeOut", 0, 0, 18, 10, false).AddComponent<FadeOutScript>();
        fade.TargetSprite = fade.GetComponent<SpriteRenderer>();
        fade.TargetSprite.color = Black;
        fade.enabled = false;
        screen.FadeOut = fade;
        screen.FadeOutSprite = fade.TargetSprite;
    }

    // Scene 3
    static void Credits()
    {
        new GameObject("CreditScreen").AddComponent<CreditScreenScript>();
        Sprite("CreditsText", 0, 0, 12, 8);
    }

    // Scene 2
    static void Fight()
    {
        var fadeIn = Sprite("FadeIn", 0, 0, 18, 10, false).AddComponent<FadeIn>();
        fadeIn.TargetSprite = fadeIn.GetComponent<SpriteRenderer>();
        var background = Sprite("Background", 0, 0, 18, 10, false).AddComponent<BackgroundActivator>();
        background.background = background.GetComponent<SpriteRenderer>();
        // The floor is centred at -4.5 and is 1 high, so its top is at -4.
        Wall("Floor", "Floor", 0, -4.5f, 18, 1);
        // Death planes spanning -10 to -6 below the floor, and -12.5 to -9.5 and 9.5 to 12.5
        // beside the screen's edges at -9 and 9, so anything leaving the screen meets one.
        Wall("Below", "DeathPlane", 0, -8, 40, 4);
        Wall("PastLeft", "DeathPlane", -11, 0, 3, 30);
        Wall("PastRight", "DeathPlane", 11, 0, 3, 30);

        // Every object the controller drives is assigned here. The sounds are separate objects,
        // one per clip.
        var game = new GameObject("GameController").AddComponent<GameController>();
        game.IntroSong = Sound("IntroSong");
        game.Ambiance = Sound("Ambiance");
        game.FightMessage = Sound("FightMessage");
        game.WoodFalling = Sound("WoodFalling");
        var logo = Sprite("FightLogo", 0, 1, 8, 3, false).AddComponent<FightLogoScript>();
        logo.BasePosition = new Vector2(0, 1);
        logo.Jitter = new Vector2(0.2f, 0.2f);
        game.FightLogo = logo.GetComponent<SpriteRenderer>();
        game.P1Wrecked = Sprite("P1Wrecked", -6, -3.5f, 3, 1, false).GetComponent<SpriteRenderer>();
        game.P2Wrecked = Sprite("P2Wrecked", 6, -3.5f, 3, 1, false).GetComponent<SpriteRenderer>();
        game.P1 = House(1, -6);
        game.P2 = House(2, 6);
    }

    // A fixed collider with a sprite
    static void Wall(string name, string tag, float x, float y, float width, float height)
    {
        var wall = Sprite(name, x, y, width, height);
        wall.tag = tag;
        wall.AddComponent<BoxCollider2D>();
    }

    // An object that plays one sound
    static AudioSource Sound(string name)
    {
        return new GameObject(name).AddComponent<AudioSource>();
    }

    // One player's house, shield, bars and shots; player 1 faces right, player 2 left
    static PlayerScript House(int number, float x)
    {
        // +1 or -1 mirrors every offset. Player 1's bars sit at x -5 and player 2's at 5, and the
        // chimney and door swap sides.
        float facing = number == 1 ? 1 : -1;
        var house = Sprite("House" + number, x, -3, 1, 1);
        house.tag = "House";
        // The sprite is 1 by 1, but the collider's 2 by 2 size is scaled by that, so it spans y -4
        // to -2 and its bottom rests on the floor's top.
        house.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        var player = house.AddComponent<PlayerScript>();
        player.PlayerNumber = number;
        player.Health = 100;
        player.body = house.AddComponent<Rigidbody2D>();
        player.MaxVelocity = 4;
        player.JumpStrength = 320;
        // The house reuses the logo's jitter script for its shake, but leaves it disabled until
        // the player script turns it on.
        player.JitterScript = house.AddComponent<FightLogoScript>();
        player.JitterScript.Jitter = new Vector2(0.1f, 0);
        player.JitterScript.enabled = false;
        player.Chimney = Part("Chimney" + number, house, -0.5f * facing, 0.9f);
        player.Door = Part("Door" + number, house, 1.2f * facing, -0.4f);

        // The shield is a separate object at the house's start, not a child of the house. Its
        // circle radius of 0.5 scales by 4.4 to 2.2 world units.
        var shield = Sprite("Shield" + number, x, -3, 4.4f, 4.4f, false);
        player.ShieldSprite = shield.GetComponent<SpriteRenderer>();
        player.ShieldCollider = shield.AddComponent<CircleCollider2D>();
        player.ShieldCollider.radius = 0.5f;
        // A trigger collider reports overlaps without pushing bodies. It stays off until the
        // shutter is raised.
        player.ShieldCollider.isTrigger = true;
        player.ShieldCollider.enabled = false;
        shield.AddComponent<ShieldScript>().player = player;
        player.ShieldJitter = shield.AddComponent<FightLogoScript>();
        player.ShieldJitter.Jitter = new Vector2(0.05f, 0.05f);

        // Each BaseScale is the bar's full size. The charge bar starts at width 0, and the health
        // bar starts full at 6.
        var health = Sprite("P" + number + "Health", -5 * facing, 4.5f, 6, 0.3f).AddComponent<HealthBarScript>();
        health.player = player;
        health.BaseScale = new Vector2(6, 0.3f);
        var charge = Sprite("P" + number + "Charge", -5 * facing, 4, 0, 0.2f).AddComponent<ChargeBarScript>();
        charge.player = player;
        charge.BaseScale = new Vector2(6, 0.2f);

        // Each player gets one Splinters prefab, shared as the particle of all three of its shots.
        var splinters = Engine.Prefab("Splinters");
        Place(splinters, 0, 0, 0.6f, 0.6f);
        // Brick (10 damage) and Tile (15) fall under gravity. The Nail (8) flies flat with gravity
        // scale 0.
        player.ArcProjectiles = new List<GameObject> { Shot("Brick", 10, splinters, 1), Shot("Tile", 15, splinters, 1) };
        player.DirectProjectiles = new List<GameObject> { Shot("Nail", 8, splinters, 0) };
        player.MaxArcQueueLength = 3;
        player.MaxDirectQueueLength = 3;
        return player;
    }

    // A part of the house that moves with it
    static GameObject Part(string name, GameObject house, float x, float y)
    {
        var part = new GameObject(name);
        // The parent is set before the local position, so the offset is relative to the house.
        // Player 1's door ends up at (-4.8, -3.4).
        part.transform.parent = house.transform;
        part.transform.localPosition = new Vector3(x, y);
        return part;
    }

    // A projectile prefab: an arc shot falls, a direct shot (tagged Direct) does not
    static GameObject Shot(string name, int damage, GameObject particle, float gravityScale)
    {
        // A prefab stays out of the live objects until it is copied.
        var shot = Engine.Prefab(name);
        Place(shot, 0, 0, 0.5f, 0.5f);
        var body = shot.AddComponent<Rigidbody2D>();
        body.gravityScale = gravityScale;
        shot.AddComponent<CircleCollider2D>();
        // Gravity scale alone picks the kind. Above 0, the shot gets an arc script and returns
        // early; otherwise it is tagged Direct and its body is handed to the direct script.
        if (gravityScale > 0)
        {
            var arc = shot.AddComponent<ArcProjectileScript>();
            arc.ProjectileDamage = damage;
            arc.Particle = particle;
            return shot;
        }
        shot.tag = "Direct";
        var direct = shot.AddComponent<DirectProjectileScript>();
        direct.ProjectileDamage = damage;
        direct.Particle = particle;
        direct.body = body;
        return shot;
    }
}
