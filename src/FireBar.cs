/*
 * Builds a chain from the fireBar prefabs, one link per frame spaced sizeX apart, then spins the
 * whole chain about its z axis.
 */
using UnityEngine;

public class FireBar : MonoBehaviour {
    public GameObject[] fireBar;
    int x;
    public float sizeX;

    public float speedRotate;
    public bool checkRotate;
    public float Rotate;

    // Use this for initialization
    void Start () {
        x = 0;
    }
	
	// Update is called once per frame
	void Update () {
        if (x <= fireBar.Length - 1)
        {
            GameObject clone = Instantiate(fireBar[x]);
            clone.transform.parent = gameObject.transform;
            clone.transform.position = new Vector2(transform.position.x + x * sizeX, transform.position.y);
            x++;
        }

        if (x > fireBar.Length - 1)
        {
            // Turns speedRotate degrees every frame, not scaled by deltaTime; the block below adds
            // a one-time Rotate offset in the same frame the last link spawns.
            transform.Rotate(Vector3.forward * speedRotate);
        }

        if (x > fireBar.Length - 1 && checkRotate == false)
        {
            transform.Rotate(0f, 0f, Rotate);
            checkRotate = true;
        }
    }
}
