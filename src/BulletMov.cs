/*
 * Moves a projectile in a straight line, removes it at the play-area edge and tests it against the
 * spawned blocks each frame. Update calls Drive to accelerate along bulletDirection, cap the speed
 * and advance the stored bulletPosition. SetTransform then copies that position and angle onto the
 * transform. hitBlock tests the transform against the block list held by the BoardManager's
 * SpawnTetriminos.
 */
using UnityEngine;

public class BulletMov : MonoBehaviour
{
    public Vector3 bulletDirection = new Vector3(1, 0, 0);
    public Vector3 bulletPosition;
    public Vector3 bulletVelocity;
    public Vector3 bulletAcceleration;
    public float rateOfAccel = 3f;
    public float maxSpeed = 2f;
    public float angleOfRotation;
    public float magnitude;
    public Vector2 playAreaTopLeft = new Vector2(-105f, 75f);
    public Vector2 playAreaBottomRight = new Vector2(62.3f, -75f);
    public float padding;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The acceleration is 3 per frame and the cap is 2, so a unit-length direction reaches
        // full speed on the first frame and the bullet then travels a steady 2 units per frame.
        rateOfAccel = 3f;
        Drive();
        SetTransform();
        hitBlock();
        angleOfRotation %= 360f;
        magnitude = bulletVelocity.magnitude;
    }

    public void Drive()
    {
        bulletAcceleration = rateOfAccel * bulletDirection;
        bulletVelocity += bulletAcceleration;
        bulletVelocity = Vector3.ClampMagnitude(bulletVelocity, maxSpeed);
        OutOfBoundsDeletion();
        bulletPosition += bulletVelocity;
        

    }

    public void SetTransform()
    {
        transform.rotation = Quaternion.Euler(0, 0, angleOfRotation);
        transform.position = bulletPosition;
    }

    public void OutOfBoundsDeletion()
    {
        // A side counts only while the bullet moves outward through it, and padding extends the
        // bullet toward that edge.
        if ((bulletPosition.x - padding <= playAreaTopLeft.x && bulletVelocity.x < 0f) || (bulletPosition.x + padding >= playAreaBottomRight.x && bulletVelocity.x > 0f) || (bulletPosition.y + padding >= playAreaTopLeft.y && bulletVelocity.y > 0f) || (bulletPosition.y - padding <= playAreaBottomRight.y && bulletVelocity.y < 0f))
        {
            this.gameObject.GetComponentInChildren<ParticleSystem>().Stop();
            // The object is kept alive for the particle system's main duration after emission
            // stops.
            Destroy(this.gameObject, this.gameObject.GetComponentInChildren<ParticleSystem>().main.duration);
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
                // Each block is a square that runs 4.2 units along +x and +y from its position,
                // and the bullet's point must lie strictly inside it. The method returns on the
                // first hit, so one bullet reaches at most one block.
                if (this.gameObject.transform.position.x > alien.transform.position.x && this.gameObject.transform.position.y > alien.transform.position.y)
                {
                    if (this.gameObject.transform.position.x < alien.transform.position.x + 4.2 && this.gameObject.transform.position.y < alien.transform.position.y + 4.2)
                    {
                        Debug.Log("Hit");
                        alien.GetComponent<monominoMov>().Collision(this.gameObject);
                        Destroy(this.gameObject);

                        return;
                    }
                }
            }
        }
    }
}
