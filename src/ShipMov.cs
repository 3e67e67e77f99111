/*
 * Steers and moves the player ship from the arrow keys, keeps it inside the play area and costs a
 * life when it touches a falling block. Each frame Update rotates first, then either thrusts
 * (Drive) or coasts under friction (Slow). Both of those paths bounce off the edges before they
 * advance the stored shipPosition, and SetTransform then applies it. Collision checks run only
 * while invulnerabilityTime is zero or less. A hit starts a five-second countdown, and during it
 * the ship spins and cannot be hit again.
 */
using UnityEngine;

public class ShipMov : MonoBehaviour
{
    public Vector3 shipDirection = new Vector3(1, 0, 0);
    public Vector3 shipPosition;
    public Vector3 shipVelocity;
    public Vector3 shipAcceleration;
    public float rateOfAccel = 3f;
    public float maxSpeed = 4.3f;
    public float angleOfRotation;
    public float rotationSpeed = 3f;
    public float magnitude;
    /// <summary>
    /// Velocity is multiplied by this every frame the thrust key is up.
    /// </summary>
    private Vector3 friction = new Vector3(.92f, .92f, .92f);
    public Vector2 playAreaTopLeft = new Vector2(-105f, 75f);
    public Vector2 playAreaBottomRight = new Vector2(62.3f, -75f);
    public float padding;
    public float invulnerabilityTime;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        RotateVehicle();
        // Acceleration is zero unless Up is held, when it becomes 0.01 along shipDirection per
        // frame.
        rateOfAccel = 0;
        if (Input.GetKey(KeyCode.UpArrow))
        {
            rateOfAccel = .01f;
            Drive();
            
        }
        else
        {
            
            Slow();
        }
        SetTransform();
        if (invulnerabilityTime <= 0)
        {
            GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
            hitBlock();
        }
        else
        {
            invulnerabilityTime -= Time.deltaTime;
        }
        // C# % keeps the sign, so the angle stays between -360 and 360 and can go negative.
        angleOfRotation %= 360f;
        magnitude = shipVelocity.magnitude;
    }

    public void RotateVehicle()
    {
        if (invulnerabilityTime > 0f)
        {
            // The spin rate per frame is deltaTime × t² × 100 degrees, so it fades as the timer
            // runs down. For example, with t = 5 and a 0.016 s frame, the ship turns 40 degrees.
            // Direction and angle are rotated by the same amount so that thrust keeps pointing
            // where the sprite faces.
            shipDirection = Quaternion.Euler(0, 0, Time.deltaTime * invulnerabilityTime * invulnerabilityTime * 100) * shipDirection;
            angleOfRotation += Time.deltaTime * invulnerabilityTime * invulnerabilityTime * 100;
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            
            shipDirection = Quaternion.Euler(0,0, rotationSpeed) * shipDirection;
            angleOfRotation += rotationSpeed;
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            angleOfRotation -= rotationSpeed;
            shipDirection = Quaternion.Euler(0, 0, -rotationSpeed) * shipDirection;
        }
    }

    public void Drive()
    {
        shipAcceleration = rateOfAccel * shipDirection;
        shipVelocity += shipAcceleration;
        shipVelocity = Vector3.ClampMagnitude(shipVelocity, maxSpeed);
        Bounce();
        shipPosition += shipVelocity;

    }

    public void Slow()
    {
        shipVelocity.x *= friction.x;
        shipVelocity.y *= friction.y;
        shipVelocity.z *= friction.z;
        // Friction alone only shrinks speed toward zero, so a small speed is snapped to zero. For
        // example, from the cap of 4.3 at 0.92 per frame, speed drops below 0.01 after about 73
        // frames.
        if (shipVelocity.magnitude < .01f)
        {
            shipVelocity = new Vector3(0f, 0f, 0f);
            shipAcceleration = new Vector3(0f, 0f, 0f);
        }
        shipVelocity = Vector3.ClampMagnitude(shipVelocity, maxSpeed);
        Bounce();
        shipPosition += shipVelocity;
    }

    public void SetTransform()
    {
        transform.rotation = Quaternion.Euler(0,0,angleOfRotation);
        transform.position = shipPosition;
    }

    public void Bounce()
    {
        // Determine X Bounds
        if (shipPosition.x - padding <= playAreaTopLeft.x && shipVelocity.x < 0)
        {
            shipVelocity.x *= -1;
        }
        if (shipPosition.x + padding >= playAreaBottomRight.x && shipVelocity.x > 0)
        {
            shipVelocity.x *= -1;
        }

        // Determine Y Bounds
        if (shipPosition.y + padding >= playAreaTopLeft.y && shipVelocity.y > 0)
        {
            shipVelocity.y *= -1;
        }
        if (shipPosition.y - padding <= playAreaBottomRight.y && shipVelocity.y < 0)
        {
            shipVelocity.y *= -1;
        }

        

    }
    public void hitBlock()
    {
        SpawnTetriminos spawnT;
        spawnT = GameObject.Find("BoardManager").GetComponent<SpawnTetriminos>();
        foreach (GameObject alien in spawnT.SpawnedMonominos)
        {
            if (alien != null)
            {
                // This is the same 4.2-unit block square used for bullets, widened by padding on
                // each side so the ship has some size. Returning after the first hit means at most
                // one life is lost per frame.
                if (this.gameObject.transform.position.x + padding > alien.transform.position.x && this.gameObject.transform.position.y + padding > alien.transform.position.y)
                {
                    if (this.gameObject.transform.position.x - padding < alien.transform.position.x + 4.2 && this.gameObject.transform.position.y - padding < alien.transform.position.y + 4.2)
                    {
                        Debug.Log("Hitten");
                        GameObject.Find("Lives").GetComponent<LivesManager>().currentLife--;
                        // This also turns the collision check off until the countdown in Update
                        // reaches zero, and then the sprite color goes back to white.
                        invulnerabilityTime = 5f;
                        return;
                    }
                }
            }
        }
    }
}
