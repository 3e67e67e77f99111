using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public float time;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This counts seconds scaled by timeScale since the component began.
        time +=  Time.deltaTime;
    }
}
