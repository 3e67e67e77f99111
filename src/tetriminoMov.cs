/*
 * Owns the four cells of one falling shape. It frees them all at once when one is hit (SplitUp),
 * and it destroys the shell once every cell is gone or it falls below y = -100. The cells move
 * themselves through monominoMov, so this component does not move the shell in Update.
 */
using UnityEngine;

public class tetriminoMov : MonoBehaviour
{

    public Vector3 position;
    public GameObject[] subunits = new GameObject[4];
    public Vector3 velocity = new Vector3(0f, 10f, 0f);

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        position = this.gameObject.transform.position;
        DeleteIf();
        if (this.gameObject.transform.position.y < -100)
        {
            Destroy(this.gameObject);
        }
    }

    private void Fall()
    {
        this.gameObject.transform.Translate(0f, -1 * Time.deltaTime * velocity.y, 0f);
    }

    public void SplitUp()
    {
        foreach (GameObject unit in subunits)
        {
            // The cells stay parented. Being marked independent makes monominoMov bounce them and
            // makes oneUnitStats cycle their color.
            unit.GetComponent<oneUnitStats>().independent = true;
            unit.GetComponent<oneUnitStats>().colorLocation = UnityEngine.Random.Range(0f, 1f);
            unit.GetComponent<monominoMov>().velocity = new Vector3(UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(8f, 16f), 0f);
        }
    }

    public void LockDown()
    {
        foreach (GameObject unit in subunits)
        {
            unit.GetComponent<oneUnitStats>().lockedDown = true;
        }
    }

    public void DeleteIf()
    {
        // Destroyed Unity objects compare equal to null, so the shell is removed only after all
        // four cells have been destroyed. The loop stops at the first cell that still exists.
        bool empty = true;
        foreach (GameObject unit in subunits)
        {
            if (unit != null)
            {
                empty = false;
                break;
            }
        }
        if (empty)
        {
            Destroy(this.gameObject);
        }
    }
}
