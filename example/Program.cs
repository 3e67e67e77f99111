// The start: it does the host's part for the game on the engine stand-in. It builds the scene
// "Main" in code, plays frames holding the keys read a line at a time, and prints what the screen
// shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        // The builder has to be registered first, because LoadScene called outside a frame builds
        // the scene at once, so every object exists before the first frame plays.
        SceneManager.AddScene("Main", BuildScene);
        SceneManager.LoadScene("Main");
        int frame = 0;
        string line;
        // Each line: <frames> [key ...], keys named as in KeyCode.
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so extra spaces do no harm, and a blank line gives no
            // words and is skipped without playing or printing anything.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // Key names must match KeyCode exactly; an unknown name makes Enum.Parse throw, as
            // does a first word that is not a number in int.Parse below, and either ends the run.
            KeyCode[] keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
            // The first word is the frame count: "10 Space" plays ten frames holding Space, while
            // 0 or a negative count plays none but still prints a line. frame keeps the total
            // across all lines.
            for (int i = int.Parse(words[0]); i > 0; i--, frame++)
            {
                // The same keys are held for every frame of the line, so a key-down happens only
                // on its first frame, and only if the line before did not already hold that key.
                PlayerLoop.Frame(keys);
            }
            Console.WriteLine(Screen(frame));
        }
    }

    // The scene "Main", as the engine would load it, public lists empty. Prefabs are kept out of
    // the scene.
    public static void BuildScene()
    {
        // Each prefab is made inactive by Prefab, so it is never started, updated or found by
        // name; Instantiate makes live copies of it with its components and children.
        SpawnTetriminos board = new GameObject("BoardManager").AddComponent<SpawnTetriminos>();
        board.SpawnedTetriminos = new List<GameObject>();
        board.SpawnedMonominos = new List<GameObject>();
        board.oneUnit = Prefab("OneUnit");
        board.oneUnit.AddComponent<SpriteRenderer>();
        board.oneUnit.AddComponent<oneUnitStats>();
        board.tetriminoShell = Prefab("Tetrimino");
        // Six colours put keys at times 0, 0.2, 0.4, 0.6, 0.8 and 1.
        board.monominoGradient = Colours(new Color(1f, 0f, 0f), new Color(1f, 1f, 0f), new Color(0f, 1f, 0f), new Color(0f, 1f, 1f), new Color(0f, 0f, 1f), new Color(1f, 0f, 1f));
        board.gameOverText = Prefab("GameOverText");
        board.gameOverText.AddComponent<TextMesh>().text = "GAME OVER";
        board.gameOverText.AddComponent<Retry>();

        GameObject ship = new GameObject("Ship");
        ship.AddComponent<SpriteRenderer>();
        ship.AddComponent<ShipMov>().padding = 2f;
        // Four keys sit at 0, 1/3, 2/3 and 1, and the first and last colours are equal, so going
        // from the end back to the start shows no jump.
        ship.AddComponent<ShipColor>().shipColors = Colours(new Color(0.2f, 0.6f, 1f), new Color(0.6f, 0.2f, 1f), new Color(1f, 0.4f, 0.6f), new Color(0.2f, 0.6f, 1f));
        ShootBullet shooter = ship.AddComponent<ShootBullet>();
        shooter.timeBetweenShots = 0.25f;
        shooter.allBullets = new List<GameObject>();
        shooter.bulletPrefab = Prefab("Bullet");
        shooter.bulletPrefab.AddComponent<BulletMov>();
        GameObject trail = new GameObject("Trail");
        // The trail is a child of the bullet prefab, so each copied bullet gets its own trail.
        // main is a view, so the duration set on trailMain is stored on the particle system.
        trail.transform.parent = shooter.bulletPrefab.transform;
        ParticleSystem.MainModule trailMain = trail.AddComponent<ParticleSystem>().main;
        trailMain.duration = 1f;
        GameObject exhaust = new GameObject("Exhaust");
        // The ship has no particle system of its own, so GetComponentInChildren in Screen finds
        // this exhaust.
        exhaust.transform.parent = ship.transform;
        exhaust.AddComponent<ParticleSystem>();
        exhaust.AddComponent<moveShape>();

        LivesManager lives = new GameObject("Lives").AddComponent<LivesManager>();
        lives.transform.position = new Vector3(70f, 70f, 0f);
        lives.lifePrefab = Prefab("Life");
        lives.lifePrefab.AddComponent<SpriteRenderer>();

        GameObject value = new GameObject("Value");
        value.AddComponent<TextMesh>();
        value.AddComponent<Score>();
        new GameObject("ScoreManager").AddComponent<ScoreManager>();
    }

    private static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    // Colour keys spread evenly over 0..1.
    private static Gradient Colours(params Color[] colours)
    {
        Gradient gradient = new Gradient();
        // Key i gets time i / (n - 1): three colours give 0, 0.5 and 1. Every call here passes at
        // least two colours.
        gradient.colorKeys = colours.Select((c, i) => new GradientColorKey(c, i / (colours.Length - 1f))).ToArray();
        return gradient;
    }

    // One line of what the screen shows.
    private static string Screen(int frame)
    {
        GameObject ship = GameObject.Find("Ship");
        // Destroyed cells can stay in the list, but the overloaded != treats them as null, so they
        // are not counted.
        List<GameObject> cells = GameObject.Find("BoardManager").GetComponent<SpawnTetriminos>().SpawnedMonominos.Where(c => c != null).ToList();
        Transform lives = GameObject.Find("Lives").transform;
        GameObject gameOver = GameObject.Find("GameOverText");
        // Invariant formatting keeps a dot as the decimal mark whatever the machine's culture is.
        string text = FormattableString.Invariant($"frame {frame} time {GameObject.Find("ScoreManager").GetComponent<ScoreManager>().time:F2} ship ");
        // Find skips objects that are not live, so this is null once the ship has been destroyed,
        // as at game over.
        if (ship == null)
        {
            text += "none";
        }
        else
        {
            ShipMov mov = ship.GetComponent<ShipMov>();
            Color colour = ship.GetComponent<Renderer>().material.color;
            text += FormattableString.Invariant($"{ship.transform.position.x:F2},{ship.transform.position.y:F2} angle {mov.angleOfRotation:F0} speed {mov.magnitude:F2} colour {colour.r:F2},{colour.g:F2},{colour.b:F2} exhaust {ship.GetComponentInChildren<ParticleSystem>().emission.rateOverTime:F1}/s bullets {ship.GetComponent<ShootBullet>().allBullets.Count(b => b != null)}");
        }
        // A life icon counts as shown only while its z is 0; a hidden icon sits at some other z.
        text += $" cells {cells.Count} free {cells.Count(c => c.GetComponent<oneUnitStats>().independent)} score {GameObject.Find("Value").GetComponent<TextMesh>().text} lives {Enumerable.Range(0, lives.childCount).Count(i => lives.GetChild(i).position.z == 0f)}";
        // GameOverText is found only while a live object has that name, so the message is added
        // only after game over.
        return gameOver == null ? text : text + " " + gameOver.GetComponent<TextMesh>().text;
    }
}
