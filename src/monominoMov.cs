/*
 * Moves one cell of a shape. Until it is locked it falls at velocity.y units per second, and once
 * it is free of its shape it also drifts sideways and bounces off the side walls. A hit passed in
 * through Collision either scores and destroys a loose cell, or scores and calls the parent
 * tetriminoMov to free all four cells. Flags are read from oneUnitStats on the same object.
 */
using UnityEngine;

public class monominoMov : MonoBehaviour
{
    public Vector3 position;
    public Vector3 velocity = new Vector3(0f, 10f, 0f);

    void Start()
    {

        position = this.gameObject.transform.position;

    }

    // Update is called once per frame
    void Update()
    {
        // Position is read back from the transform each frame, so any movement made by other code
        // is kept before this frame's fall is added.
        position = this.gameObject.transform.position;
        if (!this.gameObject.GetComponent<oneUnitStats>().lockedDown)
        {
            Fall();
        }
        if (this.gameObject.transform.position.y < -100)
        {
            Destroy(this.gameObject);
        }
        if (this.gameObject.GetComponent<oneUnitStats>().independent)
        {
            Bounce();
        }
    }

    private void Fall()
    {
        // The default velocity moves the cell 10 units per second straight down. After SplitUp, x
        // is between -5 and 5 and y is between 8 and 16.
        position += new Vector3(Time.deltaTime * velocity.x, -1 * Time.deltaTime * velocity.y, 0f);
        this.gameObject.transform.position = position;
    }


    public void Collision(GameObject bullet)
    {

        if (this.gameObject.GetComponent<oneUnitStats>().lockedDown == false)
        {
            if (this.gameObject.GetComponent<oneUnitStats>().independent == true)
            {
                // A loose cell is worth 50 and is removed. A cell still attached is worth 20, and
                // the hit frees the whole shape without destroying anything.
                GameObject.Find("Value").GetComponent<Score>().score += 50;
                Destroy(this.gameObject);

            }
            else
            {
                GameObject.Find("Value").GetComponent<Score>().score += 20;
                this.gameObject.transform.parent.GetComponent<tetriminoMov>().SplitUp();
            }
        }

    }

    public void Bounce()
    {
        // Determine X Bounds
        if ((position.x <= GameObject.Find("Ship").GetComponent<ShipMov>().playAreaTopLeft.x && velocity.x < 0) || (position.x + 4.2 >= GameObject.Find("Ship").GetComponent<ShipMov>().playAreaBottomRight.x && velocity.x > 0))
        {
            velocity.x *= -1;
        }
    }

}
