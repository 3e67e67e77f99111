using UnityEngine;

public class oneUnitStats : MonoBehaviour
{
    private Renderer rend;
    public Gradient colorOptions;
    public float colorLocation;
    public bool lockedDown;
    public bool independent;
    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();

    }

    // Update is called once per frame
    void Update()
    {
        // Reading material creates a copy per renderer, so each block can have its own colour.
        rend.material.color = colorOptions.Evaluate(colorLocation);
        if (!lockedDown && independent)
        {
            // Only free, falling blocks cycle colour, wrapping within 0 to 1. That is a full cycle
            // every 200 frames.
            colorLocation += .005f;
            colorLocation %= 1f;
        }
    }
}
