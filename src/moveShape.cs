/*
 * Makes a particle system follow the ship each frame: the particles take its heading, its current
 * gradient color and a rate based on its speed.
 */
using UnityEngine;

public class moveShape : MonoBehaviour
{
    private float angleOfRotation;
    private ParticleSystem thisParticleSystem;
    private GameObject ship;

    // Start is called before the first frame update
    void Start()
    {
        thisParticleSystem = this.gameObject.GetComponent<ParticleSystem>();
        ship = GameObject.Find("Ship");
    }

    // Update is called once per frame
    void Update()
    {
        var thisParticleMain = thisParticleSystem.main;
        var thisParticleEmission = thisParticleSystem.emission;
        // The sign is negated and the value converted from degrees to radians to match the ship's
        // rotation.
        thisParticleMain.startRotation = -ship.GetComponent<ShipMov>().angleOfRotation * Mathf.PI / 180;
        thisParticleMain.startColor = ship.GetComponent<ShipColor>().shipColors.Evaluate((ship.GetComponent<ShipColor>().gradientPercent) * .01f);
        // The rate is 25 raised to the speed as a fraction of maxSpeed: 1 per second at rest, 5 at
        // half speed and 25 at full speed.
        thisParticleEmission.rateOverTime = Mathf.Pow(25, ship.GetComponent<ShipMov>().magnitude / ship.GetComponent<ShipMov>().maxSpeed);
    }
}
