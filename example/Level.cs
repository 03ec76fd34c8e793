/*
 * Builds the level in code as its scene would hold it, so the program and tests can drive it.
 * Frame.Reset runs first because every new GameObject joins the one process-wide scene, then each
 * object is wired to those made before it. Lasers become prefabs outside the running scene, and
 * Run advances that scene frame by frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The level as its scene would hold it: the objects, their components and inspector values. The
/// camera mid scrolls at the player's speed; the enemies wait ahead of it, the boss last.
/// </summary>
public class Level
{
    public ScreenCenter cameraMid;
    public PlayerShip player;
    public ScoreCounter score;
    public EnemyShip[] enemies;
    public EnemyShip boss;
    public UI_Display ui;
    public WaveDisplay waveDisplay;
    public SpriteRotation sprite;

    public Level()
    {
        // Each test builds its own Level in one process; without this, the last level's objects,
        // time and loaded scene would carry over.
        Frame.Reset();
        cameraMid = new GameObject().AddComponent<ScreenCenter>();
        cameraMid.speed = 2;

        player = Ship<PlayerShip>("Player", -5, 0);
        player.gameObject.AddComponent<WaveDrawerLineRenderer>().numOfVerts = 10;
        player.amplitude = 1;
        player.frequency = 1;
        player.speed = 2;
        // Steps are per frame and clamped: 200 frames of Right and Up would give offset 10 and
        // frequency 5, which the tests expect to stop at 3 and 4.
        player.horMoveSpeed = 0.05f;
        player.frequencyShiftSpeed = 0.02f;
        player.offsetXLeftLimit = -3;
        player.offsetXRightLimit = 3;
        player.minFrequency = 1;
        player.maxFrequency = 4;
        player.laser = Laser("Enemy", 8);
        player.shield = Child(player.gameObject, 0, 0);
        player.shipNormal = Child(player.gameObject, 0, 0);
        player.shipDamaged = Child(player.gameObject, 0, 0);
        player.shieldMin = 2;
        player.normalMin = 1;
        player.health = 3;
        player.damageDelay = 1;
        player.lives = 2;
        player.deathDelay = 2;
        player.deathFlashPeriod = 0.2f;

        score = new GameObject().AddComponent<ScoreCounter>();

        // The first fires from two positions, the second is overtaken by the screen and rams, the
        // third is a turret.
        enemies = new[] {
            Enemy(12, 0, 5, 10, 0.3f, -0.3f),
            Enemy(30, 0, 3, 20),
            Enemy(45, 0.5f, 3, 30, 0),
            Enemy(60, 0, 20, 100, 0.5f, -0.5f)
        };
        enemies[1].playerSpeed = 0;
        enemies[1].touchDamage = 2;
        enemies[2].moveDisable = true;
        // The boss is also the fourth enemy, so killing all four scores 10 + 20 + 30 + 100 = 160.
        boss = enemies[3];
        boss.Boss = true;
        // Stub colliders touch while the doubled centre gap is under the summed sizes: a 0.5 by
        // 0.2 laser hits this boss within 1.25 across and 1.1 vertically.
        boss.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);

        ui = new GameObject().AddComponent<UI_Display>();
        ui.gameObject.AddComponent<SceneChange>();
        ui.player = player;
        ui.score = score;
        ui.boss = boss;
        ui.livesCounter = Label(true);
        ui.healthCounter = Label(true);
        ui.scoreCounter = Label(true);
        ui.gameOverText = Label(false);
        ui.levelCompleteText = Label(false);

        waveDisplay = new GameObject().AddComponent<ParticleSystem>().gameObject.AddComponent<WaveDisplay>();
        waveDisplay.length = 1;
        waveDisplay.amplitude = 0.5f;
        waveDisplay.frequency = 2;
        waveDisplay.speed = 2;
        waveDisplay.ship = player;

        sprite = new GameObject().AddComponent<SpriteRotation>();
        sprite.speed = 90;
    }

    /// <summary>
    /// Runs frames at 1/60 s with the keys held, until a scene is loaded.
    /// </summary>
    public void Run(int frames, params KeyCode[] keys){
        // A frame that loads a scene is the last one run; a zero or negative count runs none.
        for(int i = 0; i < frames && SceneManager.loadedScene == null; i++){
            Frame.Run(1f / 60, keys);
        }
    }

    EnemyShip Enemy(float x, float y, float health, int scoreAdd, params float[] firingY){
        EnemyShip enemy = Ship<EnemyShip>("Enemy", x, y);
        enemy.cameraMid = cameraMid.transform;
        enemy.amplitude = 1;
        enemy.frequency = 1;
        enemy.speed = -1;
        enemy.playerSpeed = 2;
        enemy.health = health;
        enemy.scoreAdd = scoreAdd;
        enemy.touchDamage = 1;
        enemy.laser = Laser("Player", -6);
        enemy.firing = firingY.Length > 0;
        // Each height gets a child 0.6 left of the enemy; ToArray makes them once, where the lazy
        // Select would add new children on every enumeration.
        enemy.firingPositions = firingY.Select(fy => Child(enemy.gameObject, -0.6f, fy).transform).ToArray();
        enemy.reloadTime = 1.5f;
        return enemy;
    }

    static T Ship<T>(string tag, float x, float y) where T : Component {
        var ship = new GameObject { tag = tag };
        ship.transform.position = new Vector2(x, y);
        ship.AddComponent<BoxCollider2D>();
        ship.AddComponent<AudioSource>();
        return ship.AddComponent<T>();
    }

    /// <summary>
    /// A prefab: a laser flying at speed, damage 1 until its shooter sets it, with hit sparks.
    /// </summary>
    static Projectile Laser(string targetTag, float speed){
        Projectile laser = new GameObject().AddComponent<Projectile>();
        laser.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.2f);
        laser.targetTag = targetTag;
        laser.speed = speed;
        laser.damage = 1;
        laser.amplitude = 0.2f;
        laser.frequency = 6;
        laser.visualObject = Child(laser.gameObject, 0, 0);
        laser.powerupVisual = Child(laser.gameObject, 0, 0);
        laser.hitSpawn = new GameObject().AddComponent<ParticleSystem>();
        // Out of the running scene, the prefab laser and spark never update or collide;
        // Instantiate adds copies. The spark is not a child, so each copy's hitSpawn still points
        // at this prefab.
        Frame.Prefab(laser.hitSpawn.gameObject);
        Frame.Prefab(laser.gameObject);
        return laser;
    }

    static GameObject Child(GameObject parent, float x, float y){
        var child = new GameObject();
        // Parent first: its setter keeps the world position, so once localPosition is set after
        // it, x and y are relative to the parent.
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector2(x, y);
        return child;
    }

    static Text Label(bool shown){
        Text label = new GameObject().AddComponent<Text>();
        label.gameObject.SetActive(shown);
        return label;
    }
}
