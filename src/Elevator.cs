/*
 * Moves a platform at a fixed velocity once a delay passes and builds its body from sizeElevator
 * child segments, spawned one per frame. While it runs, each frame's velocity is also written into
 * the linked MovingPlatforms.
 */
using UnityEngine;

public class Elevator : MonoBehaviour {
    public Vector2 Speed;
    public float timeDestroy;
    public float timeDelay;
    public float sizeX;
    public bool startRun;
    public GameObject Elevator2;
    int x;
    public int sizeElevator;
    public MovingPlatforms movingplatform;

    // Use this for initialization
    void Start () {
        x = 0;
        Destroy(gameObject, timeDestroy);
        Invoke("StartRun", timeDelay);
    }

    // Update is called once per frame
    void Update()
    {
        

        if (startRun)
        {
            gameObject.transform.Translate(Speed * Time.deltaTime);
            movingplatform.SpeedMovingPlatforms = Speed;
        }
        
            
      
        // Segment x is placed x*sizeX to the right of the current position, so with sizeX 0.8 the
        // segments land at 0, 0.8 and 1.6.
        if (x <= sizeElevator - 1)
        {
            GameObject clone = Instantiate(Elevator2);
            clone.transform.parent = gameObject.transform;
            clone.transform.position = new Vector2(transform.position.x + x * sizeX, transform.position.y);
            x++;
        }

        if (x == sizeElevator)
        {
            // Once all segments exist this runs every frame; three segments give a collider 2.4
            // wide, offset 0.8, centred on them.
            GetComponent<BoxCollider2D>().size = new Vector2(0.8f * sizeElevator, 0.5f);
            GetComponent<BoxCollider2D>().offset = new Vector2(0.4f * (sizeElevator - 1), -0.4f);
        }
    }

    public void StartRun()
    {
        startRun = true;
    }
}
