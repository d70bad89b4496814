// Builds the game's scene as the Unity scene would: its objects, their components, and the public
// fields that the editor sets. Sprites are blank placeholders.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Build wires the scene by hand: every field that the game's scripts expect from the editor is set
/// here. Each object joins Engine's list as it is made, so components are later found in the order
/// below, and each active behaviour gets Start on the next frame that Engine.Run plays.
/// </summary>
public static class Scene
{
    /// <summary>Drops the objects of any earlier scene and builds the game's scene anew.</summary>
    public static void Build()
    {
        // Reset must come first: without it a second Build would keep the old objects ahead of the
        // new ones, and FindObjectsOfType, which the host and the tests use, would return the old
        // components first.
        Engine.Reset();
        var sound = Make<SoundManage>("SoundManage");
        // playSound indexes this array, so any sound index the game uses must be below 6; the
        // tests expect an enemy hit to play index 4.
        sound.sounds = new AudioSource[6];
        for (int i = 0; i < 6; i++)
            sound.sounds[i] = sound.gameObject.AddComponent<AudioSource>();
        var ads = Make<GoogleMobileAdsDemoScript>("Ads");
        var leaderBoard = Make<CreateGooglePlay>("GooglePlay");

        var player = Make<PlayerTank>("Player");
        player.gameObject.tag = "Player";
        player.spriteR = player.gameObject.AddComponent<SpriteRenderer>();
        player.gameObject.AddComponent<Collider2D>();
        // Six separate Sprite objects, one per type, so that Assert.Same can tell which one a
        // renderer shows.
        player.sprites = Sprites(6);
        player.spriteR.sprite = player.sprites[0];
        var arrayEnemy = Make<ArrayEnemy>("ArrayEnemy");
        var healthPlayer = Make<HealthBarPlayer>("PlayerHealthBar", -5, 9);
        healthPlayer.maxhealth = 100;
        healthPlayer.levelUp = 20;
        healthPlayer.MaxPosition = 1;
        player.arrayEnemy = arrayEnemy;
        player.healthBar = healthPlayer;

        // The pool: 19 enemies, hidden until a spawner brings them in, each with its health bar.
        int[] health = { 20, 30, 40, 50, 60, 80 }, experience = { 10, 15, 20, 25, 30, 40 };
        arrayEnemy.enemyList = new Enemy[19];
        for (int i = 0; i < 19; i++)
        {
            var enemy = arrayEnemy.enemyList[i] = Make<Enemy>("Enemy" + i, 0, 0, false);
            enemy.spriteR = enemy.gameObject.AddComponent<SpriteRenderer>();
            enemy.gameObject.AddComponent<Collider2D>();
            enemy.sprites = Sprites(6);
            // All enemies share these two arrays, indexed by the enemy's ID: type 0 has 20 health
            // and gives 10 experience, type 5 has 80 and gives 40.
            enemy.health = health;
            enemy.experience = experience;
            var bar = enemy.healthBar = Make<HealthBarEnemy>("EnemyHealthBar" + i);
            bar.MaxPosition = 0.5f;
            bar.enemy = enemy;
            bar.arrayEnemy = arrayEnemy;
            bar.soundMg = sound;
        }

        var sofm = Make<SofmEnemy>("Boss", 0, 0, false);
        sofm.spriteR = sofm.gameObject.AddComponent<SpriteRenderer>();
        // The boss's circle has radius 1, twice the default 0.5 of the other colliders.
        sofm.gameObject.AddComponent<Collider2D>().radius = 1;
        sofm.player = player;
        sofm.experience = 100;
        sofm.timeShoot = 1;
        // shooting reuses the first inactive bullet, so no more than three boss bullets fly at
        // once.
        sofm.bullets = new BulletSofm[3];
        for (int i = 0; i < 3; i++)
        {
            var bullet = sofm.bullets[i] = Make<BulletSofm>("BossBullet" + i, 0, 0, false);
            bullet.gameObject.AddComponent<Rigidbody2D>();
            bullet.gameObject.AddComponent<Collider2D>().radius = 0.2f;
            bullet.player = player;
            bullet.playerSprite = player.spriteR;
            bullet.dame = 30;
            bullet.speed = 0.2f;
        }
        var sofmBar = sofm.healthBar = Make<HealthBarSofm>("BossHealthBar", 0, 10);
        sofmBar.gameObject.AddComponent<SpriteRenderer>();
        sofmBar.maxhealth = 100;
        sofmBar.MaxPosition = 1;
        sofmBar.enemy = sofm;
        sofmBar.arrayEnemy = arrayEnemy;
        sofmBar.soundMg = sound;
        // The bar starts green; the tests expect colorTarget, red, after the boss bar's first 100
        // damage.
        sofmBar.colorBasic = new Color(0, 1, 0, 1);
        sofmBar.colorTarget = new Color(1, 0, 0, 1);
        sofmBar.healthBarPlayer = healthPlayer;

        arrayEnemy.createEnemy = new CreateEmeny[3];
        for (int i = 0; i < 3; i++)
        {
            // Positions trace as i = 0 gives (-8, 6), i = 1 gives (0, 8) and i = 2 gives (8, 6);
            // the tests expect the boss at spawner 1's position.
            var spawner = arrayEnemy.createEnemy[i] = Make<CreateEmeny>("Spawner" + i, -8 + 8 * i, i == 1 ? 8 : 6);
            spawner.ID = i;
            spawner.arrayEnemy = arrayEnemy;
            spawner.player = player;
            spawner.sofm = sofm;
            spawner.timeCreate = 2;
            spawner.minEnemy = 1;
            spawner.maxEnemy = 2;
        }

        var wall = Place("Wall", 20, 0);
        wall.tag = "Wall";
        wall.AddComponent<Collider2D>();
        var items = Make<ItemManage>("ItemManage");
        // The item at x = -20 and the wall at x = 20 lie far from the player at the origin, so no
        // trigger fires between them until a bullet is moved onto one.
        items.items = new[] { Make<Item>("Item", -20, 0) };
        items.items[0].gameObject.tag = "Item";
        items.items[0].gameObject.AddComponent<Collider2D>();

        var background = Make<BackgroundManage>("BackgroundManage");
        background.blurBackground = new[] { Place("Background", 0, 500) };
        // The door starts inactive; closeDoor shows it.
        background.door = Place("Door", 0, 0, false);
        background.nextDoor = Place("NextDoor");

        // The menu: its buttons orbit the ButtonManage object.
        var buttons = Make<ButtonManage>("ButtonManage", 100, 0);
        buttons.menu = Place("Menu", 100, 0, false);
        buttons.highScore = Place("HighScore", 100, 0, false);
        buttons.pauseStart = new[] { Place("Pause"), Place("Start") };
        // Both buttons sit 2 units from the centre (100, 0), Button0 to its right and Button1
        // above it.
        buttons.buttons = new[] { Place("Button0", 102, 0), Place("Button1", 100, 2) };
        buttons.camera2 = Make<Camera>("Camera2", 0, 0, false);
        buttons.iconRateFacebook = new GameObject[4];
        for (int i = 0; i < 4; i++)
            buttons.iconRateFacebook[i] = Place("IconRateFacebook" + i);
        buttons.player = player;
        buttons.healthPlayer = healthPlayer;
        buttons.leaderBoard = leaderBoard;

        Make<InputAxisScrollbar>("Scrollbar").axis = "Horizontal";

        healthPlayer.player = player;
        healthPlayer.arrayEnemy = arrayEnemy;
        healthPlayer.btMg = buttons;
        healthPlayer.itemMg = items;
        healthPlayer.soundMg = sound;
        healthPlayer.bgMg = background;
        healthPlayer.ads = ads;
        healthPlayer.sofm = sofm;
        healthPlayer.leaderBoard = leaderBoard;

        // Made last, so that its Start shows the player's health and bonuses as their own Starts set them.
        var level = Make<Level>("Level");
        level.level = 1;
        level.maxExperienceLevel = 100;
        level.player = player;
        level.healthBar = healthPlayer;
        level.textLevel = Make<Text>("HUD");
        // The high-score text hangs on the inactive HighScore object, so FindObjectsOfType, and
        // with it the host's printing, skips it until that object is shown.
        level.textHighScore = buttons.highScore.AddComponent<Text>();
        healthPlayer.level = buttons.level = sofm.level = level;
        foreach (var enemy in arrayEnemy.enemyList)
            enemy.level = level;
        foreach (var spawner in arrayEnemy.createEnemy)
            spawner.levelPlayer = level;
    }

    /// <summary>
    /// The component is added only after SetActive has run; T needs a public parameterless
    /// constructor.
    /// </summary>
    static T Make<T>(string name, float x = 0, float y = 0, bool active = true) where T : Component, new() =>
        Place(name, x, y, active).AddComponent<T>();

    static GameObject Place(string name, float x = 0, float y = 0, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, 0);
        gameObject.SetActive(active);
        return gameObject;
    }

    static Sprite[] Sprites(int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
            sprites[i] = new Sprite();
        return sprites;
    }
}
