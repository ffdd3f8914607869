/*
 * Drives a fire pillar trap through a timed start, rise and end cycle, playing the matching
 * animation and sizing or disabling its box collider for each phase. The three phase flags are
 * advanced by two-second coroutines, by the public phase methods, or by the visibility callbacks.
 * An ice projectile hit during the start or rise phase freezes the pillar: animation stops, ice
 * cubes are spawned along its length according to its facing, and the layer changes to Default. A
 * delayed DisableIce call then thaws it back into the rise phase on the Spike layer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirePillarUp : MonoBehaviour {

    /// <summary>
    /// Start overwrites this with the object's own animator, so any Inspector value is replaced.
    /// </summary>
    public tk2dSpriteAnimator animator;
    public bool startFirePillar;
    public bool startFirePillarUp;
    public bool startFirePillarEnd;
    public bool startCubeIce;
    public bool startCubeIceSmall;
    /// <summary>
    /// Stays true while the pillar is frozen; every phase branch in Update requires it to be false.
    /// </summary>
    public bool checkIce;
    /// <summary>
    /// Selects the narrow variant (0.4 wide, two ice cubes on a full freeze) over the wide one (0.8
    /// wide, four cubes).
    /// </summary>
    public bool checkFirePillar;
    public GameObject CubeIceSmall;
    GameObject CloneIce;
    GameObject CloneIce1;
    GameObject CloneIce2;
    GameObject CloneIce3;
    /// <summary>
    /// After Check runs only one direction stays true; Start makes down the default when none of
    /// the others is set.
    /// </summary>
    [Header("Down 0 Up 180 Right 90 Left 270")]
    public bool left;
    public bool right;
    public bool down;
    public bool up;
    /// <summary>
    /// Scratch positions for up to four ice cubes, refilled on each freeze.
    /// </summary>
    Vector3 vector;
    Vector3 vector1;
    Vector3 vector2;
    Vector3 vector3;
    // Use this for initialization
    void Start () {
        animator = GetComponent<tk2dSpriteAnimator>();
        if (right == false && left == false && up == false)
            down = true;

        Check();
    }

    // Update is called once per frame
    void Update () {
        // This runs on every frame the start flag is set, so the animation is replayed and a fresh
        // WaitForCheckPillarUp coroutine is started on each of those frames; each one switches to
        // the rise phase two seconds after it began.
        if (startFirePillar == true && checkIce == false)
        {
            GetComponent<BoxCollider2D>().enabled = true;
            if (checkFirePillar == true)
            {
                // Each offset is half the size with x negated, so the box spans from the pivot
                // leftward and upward: the narrow start box covers x -0.4..0 and y 0..0.2 in local
                // space.
                GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.2f);
                GetComponent<BoxCollider2D>().offset = new Vector2(-0.2f, 0.1f);
            }
            else if (checkFirePillar == false)
            {
                GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.4f);
                GetComponent<BoxCollider2D>().offset = new Vector2(-0.4f, 0.2f);
            }
           
            

            animator.Play("FirePillarStart");
            StartCoroutine("WaitForCheckPillarUp");
        }

        // In the rise phase the box grows upward, to 2.7 tall on the wide pillar, with offset 1.35
        // keeping its bottom at the pivot.
        if (startFirePillarUp == true && checkIce == false)
        {
            if (checkFirePillar == true)
            {
                GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 1.4f);
                GetComponent<BoxCollider2D>().offset = new Vector2(-0.2f, 0.7f);
            }
            else if (checkFirePillar == false)
            {
                GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 2.7f);
                GetComponent<BoxCollider2D>().offset = new Vector2(-0.4f, 1.35f);
            }

            animator.Play("FirePillarUp");
            StartCoroutine("WaitForCheckPillarEnd");
        }

        // The end phase turns the collider off, so the pillar has no collision while it ends.
        if (startFirePillarEnd == true && checkIce == false)
        {
            GetComponent<BoxCollider2D>().enabled = false;
            animator.Play("FirePillarEnd");
            StartCoroutine("WaitForCheckPillarStart");
        }

        // On the freeze path, setting the end flag while checkIce is true keeps every phase branch
        // idle; DisableIce clears the flag again.
        if(startCubeIce == true)
        {
            animator.enabled = false;
            checkIce = true;
            startFirePillarEnd = true;
            startFirePillar = false;
            startFirePillarUp = false;

            Ice();

            // DisableIce is invoked by name, so renaming that method stops the thaw without a
            // compile error.
            Invoke("DisableIce", 6f);
            startCubeIce = false;

            // The object leaves the Spike layer while frozen, and DisableIce restores it.
            gameObject.layer = LayerMask.NameToLayer("Default");
        }

        // This is the same freeze, but through IceSmall, which spawns fewer cubes because the
        // pillar was only in its start phase.
        if (startCubeIceSmall == true)
        {
            animator.enabled = false;
            checkIce = true;
            startFirePillarEnd = true;
            startFirePillar = false;
            startFirePillarUp = false;

            IceSmall();

            Invoke("DisableIce", 6f);
            startCubeIceSmall = false;

            gameObject.layer = LayerMask.NameToLayer("Default");
        }
    }

    /// <summary>
    /// Spawns cubes at 0.8 spacing along the pillar's axis, starting 0.4 from the base; down, up,
    /// left and right mirror or swap the x and y offsets to follow the rotation set by Check. For
    /// example, a wide downward pillar at (0, 0) gets cubes at (-0.4, 0.4), (-0.4, 1.2), (-0.4,
    /// 2.0) and (-0.4, 2.8).
    /// </summary>
    public void Ice()
    {
        checkIce = true;

        // A narrow pillar gets two cubes, offset only 0.2 sideways, which is half its 0.4 collider
        // width.
        if (checkFirePillar == true)
        {
         
                if (down == true)
                    vector = new Vector3(transform.position.x - 0.2f, transform.position.y + 0.4f, transform.position.z);
                else if(up == true)
                    vector = new Vector3(transform.position.x + 0.2f, transform.position.y - 0.4f, transform.position.z);
                else if (left == true)
                    vector = new Vector3(transform.position.x + 0.4f, transform.position.y + 0.2f, transform.position.z);
                else if (right == true)
                    vector = new Vector3(transform.position.x - 0.4f, transform.position.y - 0.2f, transform.position.z);

                if (down == true)
                    vector1 = new Vector3(transform.position.x - 0.2f, transform.position.y + 1.2f, transform.position.z);
                else if (up == true)
                    vector1 = new Vector3(transform.position.x + 0.2f, transform.position.y - 1.2f, transform.position.z);
                else if (left == true)
                    vector1 = new Vector3(transform.position.x + 1.2f, transform.position.y + 0.2f, transform.position.z);
                else if (right == true)
                    vector1 = new Vector3(transform.position.x - 1.2f, transform.position.y - 0.2f, transform.position.z);



            // Cubes are created at the pillar position and then moved to their target, and they
            // are not parented to the pillar.
            Vector3 position = transform.position;
            CloneIce = Instantiate(CubeIceSmall, position, Quaternion.identity);
            CloneIce.transform.position = vector;

            CloneIce1 = Instantiate(CubeIceSmall, position, Quaternion.identity);
            CloneIce1.transform.position = vector1;
        }

        if (checkFirePillar == false)
        {
           
            if (down == true)
                vector = new Vector3(transform.position.x - 0.4f, transform.position.y + 0.4f, transform.position.z);
            else if(up == true)
                vector = new Vector3(transform.position.x + 0.4f, transform.position.y - 0.4f, transform.position.z);
            else if (left == true)
                vector = new Vector3(transform.position.x + 0.4f, transform.position.y + 0.4f, transform.position.z);
            else if (right == true)
                vector = new Vector3(transform.position.x - 0.4f, transform.position.y - 0.4f, transform.position.z);

            if (down == true)
                vector1 = new Vector3(transform.position.x - 0.4f, transform.position.y + 1.2f, transform.position.z);
            else if (up == true)
                vector1 = new Vector3(transform.position.x + 0.4f, transform.position.y - 1.2f, transform.position.z);
            else if (left == true)
                vector1 = new Vector3(transform.position.x + 1.2f, transform.position.y + 0.4f, transform.position.z);
            else if (right == true)
                vector1 = new Vector3(transform.position.x - 1.2f, transform.position.y - 0.4f, transform.position.z);

            if (down == true)
                vector2 = new Vector3(transform.position.x - 0.4f, transform.position.y + 2f, transform.position.z);
            else if (up == true)
                vector2 = new Vector3(transform.position.x + 0.4f, transform.position.y - 2f, transform.position.z);
            else if (left == true)
                vector2 = new Vector3(transform.position.x + 2f, transform.position.y + 0.4f, transform.position.z);
            else if (right == true)
                vector2 = new Vector3(transform.position.x - 2f, transform.position.y - 0.4f, transform.position.z);

            if (down == true)
                vector3 = new Vector3(transform.position.x - 0.4f, transform.position.y + 2.8f, transform.position.z);
            else if (up == true)
                vector3 = new Vector3(transform.position.x + 0.4f, transform.position.y - 2.8f, transform.position.z);
            else if (left == true)
                vector3 = new Vector3(transform.position.x + 2.8f, transform.position.y + 0.4f, transform.position.z);
            else if (right == true)
                vector3 = new Vector3(transform.position.x - 2.8f, transform.position.y - 0.4f, transform.position.z);

            Vector3 position = transform.position;
            CloneIce = Instantiate(CubeIceSmall, position, Quaternion.identity);
            CloneIce.transform.position = vector;

            CloneIce1 = Instantiate(CubeIceSmall, position, Quaternion.identity);
            CloneIce1.transform.position = vector1;

            CloneIce2 = Instantiate(CubeIceSmall, position, Quaternion.identity);
            CloneIce2.transform.position = vector2;

            CloneIce3 = Instantiate(CubeIceSmall, position, Quaternion.identity);
            CloneIce3.transform.position = vector3;
        }
    }

    /// <summary>
    /// Partial freeze for the start phase: one cube on a narrow pillar and two on a wide one, at
    /// the same positions as the first cubes placed by Ice.
    /// </summary>
    public void IceSmall()
    {
        checkIce = true;

        if (checkFirePillar == true)
        {

            if (down == true)
                vector = new Vector3(transform.position.x - 0.2f, transform.position.y + 0.4f, transform.position.z);
            else if (up == true)
                vector = new Vector3(transform.position.x + 0.2f, transform.position.y - 0.4f, transform.position.z);
            else if (left == true)
                vector = new Vector3(transform.position.x + 0.4f, transform.position.y + 0.2f, transform.position.z);
            else if (right == true)
                vector = new Vector3(transform.position.x - 0.4f, transform.position.y - 0.2f, transform.position.z);



            Vector3 position = transform.position;
            CloneIce = Instantiate(CubeIceSmall, position, Quaternion.identity);
            CloneIce.transform.position = vector;
        }

        if (checkFirePillar == false)
        {


            if (down == true)
                vector = new Vector3(transform.position.x - 0.4f, transform.position.y + 0.4f, transform.position.z);
            else if (up == true)
                vector = new Vector3(transform.position.x + 0.4f, transform.position.y - 0.4f, transform.position.z);
            else if (left == true)
                vector = new Vector3(transform.position.x + 0.4f, transform.position.y + 0.4f, transform.position.z);
            else if (right == true)
                vector = new Vector3(transform.position.x - 0.4f, transform.position.y - 0.4f, transform.position.z);

            if (down == true)
                vector1 = new Vector3(transform.position.x - 0.4f, transform.position.y + 1.2f, transform.position.z);
            else if (up == true)
                vector1 = new Vector3(transform.position.x + 0.4f, transform.position.y - 1.2f, transform.position.z);
            else if (left == true)
                vector1 = new Vector3(transform.position.x + 1.2f, transform.position.y + 0.4f, transform.position.z);
            else if (right == true)
                vector1 = new Vector3(transform.position.x - 1.2f, transform.position.y - 0.4f, transform.position.z);

            Vector3 position = transform.position;
            CloneIce = Instantiate(CubeIceSmall, position, Quaternion.identity);
            CloneIce.transform.position = vector;

            CloneIce1 = Instantiate(CubeIceSmall, position, Quaternion.identity);
            CloneIce1.transform.position = vector1;
        }
    }

    /// <summary>
    /// Each phase setter clears the previous phase flag and raises the next, matching what the
    /// coroutines do after their delays.
    /// </summary>
    public void firePillarStart()
    {
        startFirePillarEnd = false;
        startFirePillar = true;
    }

    public void firePillarUp()
    {
        startFirePillar = false;
        startFirePillarUp = true;
  
    }

    public void firePillarEnd()
    {
        startFirePillarUp = false;
        startFirePillarEnd = true;
        
    }

    /// <summary>
    /// The thaw resumes straight into the rise phase rather than the start phase and puts the
    /// object back on the Spike layer.
    /// </summary>
    public void DisableIce()
    {
        checkIce = false;
        startFirePillar = false;
        startFirePillarEnd = false;
        startFirePillarUp = true;
        animator.enabled = true;

        gameObject.layer = LayerMask.NameToLayer("Spike");


    }

    /// <summary>
    /// Each wait coroutine sets its pair of flags unconditionally after two seconds, even if the
    /// pillar froze in between; Update ignores those flags while checkIce is true.
    /// </summary>
    IEnumerator WaitForCheckPillarUp()
    {
        yield return new WaitForSeconds(2f);
        startFirePillarUp = true;
        startFirePillar = false;
    }

    IEnumerator WaitForCheckPillarEnd()
    {
        yield return new WaitForSeconds(2f);
        startFirePillarUp = false;
        startFirePillarEnd = true;
    }

    IEnumerator WaitForCheckPillarStart()
    {
        yield return new WaitForSeconds(2f);
        startFirePillarEnd = false;
        startFirePillar = true;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {    
        // A collider tagged ProjectileMain is expected to carry a ProjectileB component. The phase
        // at impact decides the freeze: the rise phase gives the full freeze, the start phase the
        // partial one, and the end phase none.
        if (collider.tag == "ProjectileMain")
        {
            if (collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && checkIce == false && startFirePillarUp == true)
            {
                startCubeIce = true;
            }


            if (collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && checkIce == false && startFirePillar == true)
            {
                startCubeIceSmall = true;
            }
        }

        // A Boom hit thaws the pillar after one second in place of the pending six-second thaw.
        if (collider.tag == "Boom")
        {
            // This also runs when the pillar is not frozen, in which case the one-second
            // DisableIce forces it into the rise phase.
            CancelInvoke("DisableIce");
            Invoke("DisableIce", 1f);
        }
    }

    /// <summary>
    /// The visibility callbacks pause the trap off screen: disabling this component stops Update,
    /// and on return the trap restarts from the start phase.
    /// </summary>
    public void OnBecameVisible()
    {
        this.enabled = true;
        GetComponent<tk2dSpriteAnimator>().enabled = true;
        GetComponent<tk2dSprite>().enabled = true;
        startFirePillar = true;
        startFirePillarUp = false;
        startFirePillarEnd = false;

    }
    public void OnBecameInvisible()
    {
        this.enabled = false;
        GetComponent<tk2dSpriteAnimator>().enabled = false;
        GetComponent<tk2dSprite>().enabled = false;
        // Only the start flag is cleared here; OnBecameVisible clears the other two.
        startFirePillar = false;
    }

    /// <summary>
    /// Resolves conflicting ticks by priority down, up, left, right, clears the rest and sets the z
    /// rotation listed in the header.
    /// </summary>
    void Check()
    {
        if (down == true)
        {
            left = false;
            right = false;
            up = false;
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if (up == true)
        {
            left = false;
            right = false;
            down = false;
            transform.rotation = Quaternion.Euler(0, 0, 180);
        }
        else if (left == true)
        {
            right = false;
            up = false;
            down = false;
            transform.rotation = Quaternion.Euler(0, 0, 270);
        }
        else if (right == true)
        {
            left = false;
            up = false;
            down = false;
            transform.rotation = Quaternion.Euler(0, 0, 90);
        }
    }
}
