using UnityEngine;

public class ShipColor : MonoBehaviour
{
    private Renderer rend;
    public Gradient shipColors;
    public float gradientPercent;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // This advances per frame, not per second. The colour completes a cycle every 2000 frames.
        gradientPercent += .05f;
        gradientPercent %= 100f;
        rend.material.color = shipColors.Evaluate(gradientPercent * .01f);
    }
}
