using UnityEngine;

public class Score : MonoBehaviour
{
    public int score;


    // Start is called before the first frame update
    void Start()
    {
        score = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The score is zero-padded to seven digits, for example 420 shows as 0000420. Larger
        // numbers are not cut short.
        this.gameObject.GetComponent<TextMesh>().text = score.ToString().PadLeft(7,'0');

    }
}
