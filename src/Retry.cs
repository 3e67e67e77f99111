using UnityEngine;
using UnityEngine.SceneManagement;

public class Retry : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Reloading the active scene by name resets all state, including score and lives.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
