/*
 * Shows the player's remaining lives as a row of icons and refreshes the row when currentLife
 * changes. Start spawns totalLives icons as children, placed 8 units apart in x. Other code lowers
 * currentLife, and Update then places each icon at z 0 or z 9999 depending on its index.
 */
using UnityEngine;

public class LivesManager : MonoBehaviour
{
    public int totalLives = 3;
    public GameObject lifePrefab;
    public int currentLife;
    private int lifeLastUpdate;

    private GameObject[] lifeIcons;
    // Start is called before the first frame update
    void Start()
    {
        lifeIcons = new GameObject[totalLives];
        currentLife = totalLives;
        lifeLastUpdate = totalLives;
        for (int i = 0; i < totalLives; i++)
        {
            lifeIcons[i] = Instantiate(lifePrefab, new Vector3(this.transform.position.x + i * 8, this.transform.position.y, this.transform.position.z), Quaternion.identity);
            lifeIcons[i].transform.parent = this.gameObject.transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // lifeLastUpdate starts at totalLives, so nothing is redrawn until the first change. For
        // example, with 3 lives and currentLife 1, icon 0 stays at z 0 and icons 1 and 2 move to z
        // 9999.
        if (currentLife != lifeLastUpdate)
        {
            for (int i = 0; i < totalLives; i++)
            {
                if (i < currentLife)
                {
                    lifeIcons[i].transform.position = new Vector3(lifeIcons[i].transform.position.x, lifeIcons[i].transform.position.y, 0f);
                }
                else
                {
                    lifeIcons[i].transform.position = new Vector3(lifeIcons[i].transform.position.x, lifeIcons[i].transform.position.y, 9999f);
                }
            }
            lifeLastUpdate = currentLife;
        }
    }
}
