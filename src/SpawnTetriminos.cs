/*
 * Spawns random falling four-cell shapes across a 40-column board and ends the game when the lives
 * counter reaches zero. Start builds three lists that are looked up by the same shape index 0 to
 * 6: cell offsets, a gradient position for color, and width and height in cells. Every 0.75
 * seconds Update calls CreateTetrimino with a random column. That creates a shell object with four
 * child units, adds each unit to SpawnedMonominos for the ship and bullet hit tests, and gives
 * each one a monominoMov component that moves it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class SpawnTetriminos : MonoBehaviour
{
    /// <summary>
    /// Side of one cell in world units, which is also the column spacing.
    /// </summary>
    private const float T_WIDTH = 4.2f;
    public GameObject oneUnit;
    public GameObject tetriminoShell;                                                                                                                            
    public List<GameObject> SpawnedTetriminos;
    public List<GameObject> SpawnedMonominos;
    private int nextSpawn;
    public float time;
    private float timeBetweenSpawns = .75f;
    public float lastSpawnTime;
    /// <summary>
    /// Cell offsets in world units for each shape, with 12.6 equal to 3 × T_WIDTH.
    /// </summary>
    private List<Vector2[]> unitPaths;
    private List<float> relatedColors;
    private List<Vector2> tetriminoDimensions;
    public Gradient monominoGradient;
    public GameObject gameOverText;
    // Start is called before the first frame update
    void Start()
    {
        lastSpawnTime = Time.time;
        SpawnedTetriminos = new List<GameObject>();
        SpawnedMonominos = new List<GameObject>();
        unitPaths = new List<Vector2[]>
        {
            // J
            new Vector2[]
            {
                new Vector2(0,0),
                new Vector2(T_WIDTH, 0),
                new Vector2(0, 1*T_WIDTH),
                new Vector2(0, 2*T_WIDTH)
            },

            // L
            new Vector2[]
            {
                new Vector2(0, 0),
                new Vector2(T_WIDTH, 0),
                new Vector2(T_WIDTH, T_WIDTH),
                new Vector2(T_WIDTH, 2*T_WIDTH)
            },

            // Box
            new Vector2[]
            {
                new Vector2(0, 0),
                new Vector2(T_WIDTH, 0),
                new Vector2(0, T_WIDTH),
                new Vector2(T_WIDTH, T_WIDTH)
            },

            // Line
            new Vector2[]
            {
                new Vector2(0, 0),
                new Vector2(0, T_WIDTH),
                new Vector2(0, 2*T_WIDTH),
                new Vector2(0, 12.6f)
            },

            // Z1
            new Vector2[]
            {
                new Vector2(0, 0),
                new Vector2(0, T_WIDTH),
                new Vector2(T_WIDTH, T_WIDTH),
                new Vector2(0, 2*T_WIDTH)
            },

            // Z2
            new Vector2[]
            {
                new Vector2(0, 0),
                new Vector2(0, T_WIDTH),
                new Vector2(T_WIDTH, T_WIDTH),
                new Vector2(T_WIDTH, 2*T_WIDTH)

            },

            // T
            new Vector2[]
            {
                new Vector2(0, 0),
                new Vector2(T_WIDTH, 0),
                new Vector2(T_WIDTH, T_WIDTH),
                new Vector2(2*T_WIDTH, T_WIDTH)
            }

        };

        relatedColors = new List<float>
        {
            0.14f,
            0.72f,
            0.28f,
            0.57f,
            0.88f,
            0f,
            0.43f,
        };

            // Each entry is (columns, rows) for the shape at the same index in unitPaths, and only
            // the x value is used to keep the shape inside the board.
            tetriminoDimensions = new List<Vector2>
        {
            new Vector2(2, 3),
            new Vector2(2, 3),
            new Vector2(2, 2),
            new Vector2(1, 4),
            new Vector2(2, 3),
            new Vector2(2, 3),
            new Vector2(3, 2)
        };
    }

    // Update is called once per frame
    void Update()
    {
        if(GameObject.Find("Lives").GetComponent<LivesManager>().currentLife == 0)
        {
            GameOver();
        }
        else {
            time = Time.time;
            if (Time.time - lastSpawnTime > timeBetweenSpawns)
            {
                // The integer Random.Range excludes its upper bound, so the start column is 0 to
                // 39.
                CreateTetrimino(UnityEngine.Random.Range(0, 40));
                lastSpawnTime = time;
            }
        }
    }

    void CreateTetrimino(int startX)
    {
        nextSpawn = UnityEngine.Random.Range(0,7);
        GameObject thisTetrimino = Instantiate(tetriminoShell, new Vector3(0,0,-20), new Quaternion());
        thisTetrimino.transform.parent = this.gameObject.transform;
        GameObject[] subunits = new GameObject[4];
        for (int i = 0;i < 4; i++)
        {
            // The shell sits at x = 0, y = 0 when the units are parented, so these offsets become
            // the units' positions relative to the shell and move with it when it is placed below.
            subunits[i] = Instantiate(oneUnit, unitPaths[nextSpawn][i], new Quaternion());
            subunits[i].transform.parent = thisTetrimino.transform;
            subunits[i].GetComponent<oneUnitStats>().colorOptions = monominoGradient;
            subunits[i].GetComponent<oneUnitStats>().colorLocation = relatedColors[nextSpawn];
            subunits[i].GetComponent<oneUnitStats>().lockedDown = false;
            subunits[i].GetComponent<oneUnitStats>().independent = false;
        }
        // prevents tetrimino from spanning past width of board
        if (startX < 0)
        {
            startX = 0;
        }
        // The start column is pulled back so that the shape's last column is 39 at most. For
        // example, a Box (width 2) drawn at 39 becomes 39 − 2 + 1 = 38, which puts it at x =
        // -105.2 + 4.2 × 38 = 54.4.
        if (startX + tetriminoDimensions[nextSpawn].x > 39)
        {
            startX = 39 - (int)tetriminoDimensions[nextSpawn].x + 1;
        }
        thisTetrimino.transform.position = new Vector3 (-105.2f + T_WIDTH * startX , 75, -20f);
        SpawnedTetriminos.Add(thisTetrimino);
        // The count already includes this shell, so the first one is named #1.
        thisTetrimino.name = "Tetrimino #" + SpawnedTetriminos.Count;
        thisTetrimino.AddComponent<tetriminoMov>();
        foreach (GameObject G in subunits)
        {
            SpawnedMonominos.Add(G);
            G.AddComponent<monominoMov>();
        }
        // This is assigned after AddComponent, which is allowed because tetriminoMov reads
        // subunits only in its own Update and methods.
        thisTetrimino.GetComponent<tetriminoMov>().subunits = subunits;

    }

    void RemoveDestroyedUnits()
    {
        SpawnedMonominos.RemoveAll(g => g == null);
        SpawnedTetriminos.RemoveAll(g => g == null);
    }

    void GameOver()
    {
        // The list is replaced with an empty one, so this block runs on the first game-over frame
        // and then does nothing on later frames.
        if (SpawnedMonominos.Count > 0) 
        {
            foreach (GameObject g in SpawnedMonominos)
            {
                Destroy(g);
            }
            SpawnedMonominos = new List<GameObject>();
            Destroy(GameObject.Find("Ship"));
            Instantiate(gameOverText, new Vector3(), new Quaternion());
        }
        
    }

}
