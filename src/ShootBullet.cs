/*
 * Fires a bullet from the ship while Space is held, no more often than once every timeBetweenShots
 * seconds as measured by Time.time. Each new bullet's BulletMov takes the ship's x/y position, its
 * direction as a unit vector and its rotation angle, and the bullet is recorded in allBullets.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShootBullet : MonoBehaviour
{
    public float timeOfLastShot;
    public float timeBetweenShots;
    public GameObject bulletPrefab;
    public List<GameObject> allBullets;
    private GameObject mostRecentBullet;

    // Start is called before the first frame update
    void Start()
    {
        timeOfLastShot = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Space) && Time.time - timeOfLastShot >= timeBetweenShots)
        {
            timeOfLastShot = Time.time;
            mostRecentBullet = Instantiate(bulletPrefab);
            // Only x and y come from the ship, so the bullet keeps the z depth set in its prefab.
            mostRecentBullet.GetComponent<BulletMov>().bulletPosition = new Vector3(this.gameObject.GetComponent<ShipMov>().shipPosition.x, this.gameObject.GetComponent<ShipMov>().shipPosition.y, mostRecentBullet.GetComponent<BulletMov>().bulletPosition.z);
            mostRecentBullet.GetComponent<BulletMov>().bulletDirection = this.gameObject.GetComponent<ShipMov>().shipDirection.normalized;
            mostRecentBullet.transform.rotation = this.gameObject.transform.rotation;
            // BulletMov.SetTransform rebuilds the rotation from angleOfRotation every frame, so
            // this value is the one that lasts, not the transform rotation copied above.
            mostRecentBullet.GetComponent<BulletMov>().angleOfRotation = this.gameObject.GetComponent<ShipMov>().angleOfRotation;
            allBullets.Add(mostRecentBullet);
        }
    }
}
