using System;
using System.Reflection;
using _Calnoto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build scenes, made in code as Unity's scene files would make them. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    public const int Walkable = 8;

    public static readonly Action[] Build = { Common, Common, Level, Common };

    // Every scene: the main camera, the managers and the music.
    private static void Common()
    {
        var camera = Make("Main Camera", 0, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        var managers = Make("Managers", 0, 0);
        managers.AddComponent<LevelManager>().Set("_splashScreenId", 0).Set("_menuId", 1).Set("_creditsId", 3);
        managers.AddComponent<GameManager>();
        managers.AddComponent<EventManager>();
        managers.AddComponent<InputManager>();

        var music = Make("Music", 0, 0);
        music.AddComponent<AudioSource>();
        music.AddComponent<AudioManager>().Set("_music", new AudioClip("music"));
    }

    private static void Level()
    {
        Common();
        var camera = GameObject.Find("Main Camera");
        camera.transform.rotation = new Quaternion(0, 0, 0.0872f, 0.9962f);
        camera.AddComponent<CameraFollower2D>().Set("_offSet", new Vector3(0, 1, -10));

        var sparkle = Prefab("Sparkle");
        sparkle.AddComponent<DestroyAfterSeconds>();
        var poof = Prefab("Poof");
        poof.AddComponent<DestroyAfterSeconds>().Set("_seconds", 0.5f);

        var player = Prefab("Player", 0, 0.5f);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>().gravityScale = 3;
        Box(player, 0.8f, 1);
        player.AddComponent<PlayerAnimator2D>();
        var groundCheck = Make("GroundCheck", 0, 0, player);
        player.AddComponent<PlayerMotor2D>().Set("_groundCheck", groundCheck.transform)
            .Set("_walkableLayer", (LayerMask)(1 << Walkable)).Set("_jumpSound", new AudioClip("jump"));
        player.AddComponent<PlayerController2D>();
        var sprite = Make("Sprite", 0, 0.5f, player);
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<Animator>();
        var stompBox = Make("StompBox", 0, 0, player);
        Box(stompBox, 0.6f, 0.4f, true);
        stompBox.AddComponent<StompBox>().Set("_enemyDeathFX", poof);
        GameObject.Find("Managers").AddComponent<PlayerManager>().Set("_playerPrefab", player);

        Ground("Ground", 5, -0.5f, 30);
        Ground("Ground", 34, -0.5f, 12);
        Ground("Ledge", 18, 8.5f, 4);

        var tracker = Make("Tracker Camera", 0, 0);
        tracker.AddComponent<Camera>();
        tracker.AddComponent<CameraTracker2D>();
        Make("Billboard", -2, 2).AddComponent<LookAtCamera>();

        var ui = Make("UI", 0, 0);
        var score = Make("Score", 0, 0, ui);
        var health = Make("Health", 0, 0, ui);
        ui.AddComponent<UIManager>()
            .Set("_scoreText", score.AddComponent<Text>()).Set("_scoreAnimator", score.AddComponent<Animator>())
            .Set("_healthText", health.AddComponent<Text>()).Set("_healthAnimator", health.AddComponent<Animator>());

        foreach (var (x, y) in new[] { (3f, 0.5f), (5f, 0.5f), (7f, 0.5f), (18f, 9.5f) })
            Coin(Make("Coin", x, y), sparkle);

        var gate = Make("Gate", -6, 1);
        gate.AddComponent<Animator>();
        gate.AddComponent<Actionable>();
        var lever = Make("Lever", -4, 0.5f);
        Box(lever, 1, 1, true);
        lever.AddComponent<ActionTrigger>().Set("_actionableObject", gate);

        var stairs = Make("Stairs", 15, 5);
        Box(stairs, 1, 10, true);
        stairs.AddComponent<Stairs>();

        var platform = Make("Platform", 21.5f, -0.25f);
        platform.layer = Walkable;
        Box(platform, 3, 0.5f);
        platform.AddComponent<MovingObject>().Set("_speed", 2f).Set("_patrolPoints", Points(21.5f, -0.25f, 26.5f, -0.25f));
        platform.AddComponent<Platform>();
        Make("Smooth Camera", 21.5f, 1.75f).AddComponent<CameraFollower>()
            .Set("_target", platform.transform).Set("_cameraOffset", new Vector3(0, 2, 0));

        var killZone = Make("Kill Zone", 24, -6);
        Box(killZone, 8, 2, true);
        killZone.AddComponent<KillZone2D>().Set("_destroyOtherObjects", true);

        var enemy = Make("Enemy", 10, 0.5f);
        enemy.tag = "Enemy";
        enemy.AddComponent<Rigidbody2D>();
        Box(enemy, 0.8f, 1);
        Make("Enemy Sprite", 10, 0.5f, enemy).AddComponent<SpriteRenderer>();
        enemy.AddComponent<PatrolEnemy>().Set("_speed", 1f).Set("_patrolPoints", Points(9, 0.5f, 12, 0.5f));

        var door = Make("Door", 38, 1);
        Box(door, 1.5f, 2, true);
        door.AddComponent<Door>().Set("_minScore", 300);
        Make("Door Label", 38, 2.5f, door).AddComponent<Text>();

        var fallingCoin = Prefab("Falling Coin");
        fallingCoin.AddComponent<Rigidbody2D>();
        Coin(fallingCoin, sparkle);
        var spawn = new Spawn { Name = "Coins", MaxObjects = 3, SpawnObjects = new[] { fallingCoin }, SpawnPosition = Points(24, 6) };
        Make("Spawner", 0, 0).AddComponent<SpawnManager>().Set("_spawns", new[] { spawn });
    }

    private static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.transform.position = new Vector3(x, y, 0);
        return obj;
    }

    // A prefab is an object kept inactive.
    private static GameObject Prefab(string name, float x = 0, float y = 0)
    {
        var obj = Make(name, x, y);
        obj.SetActive(false);
        return obj;
    }

    private static void Box(GameObject obj, float width, float height, bool trigger = false)
    {
        var box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    private static void Ground(string name, float x, float y, float width)
    {
        var ground = Make(name, x, y);
        ground.layer = Walkable;
        Box(ground, width, 1);
    }

    private static void Coin(GameObject coin, GameObject pickUpEffect)
    {
        Box(coin, 0.5f, 0.5f, true);
        coin.AddComponent<Collectable>().Set("_value", 100).Set("_pickUpAnimation", pickUpEffect);
    }

    private static Transform[] Points(params float[] xy)
    {
        var points = new Transform[xy.Length / 2];
        for (var i = 0; i < points.Length; i++) points[i] = Make("Point", xy[2 * i], xy[2 * i + 1]).transform;
        return points;
    }

    // Sets a serialized field, as a scene file does.
    public static T Set<T>(this T component, string field, object value)
    {
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
        return component;
    }
}
