/*
 * Builds a level and checks its moving and hazardous pieces frame by frame: an elevator that grows
 * segments and carries a rider, a fire bar whose balls turn around a pivot, a fire pillar that
 * cycles its phases and freezes under ice, and background layers that follow the camera.
 * Collisions are simulated by sending OnTriggerStay2D or OnTriggerEnter2D messages directly, with
 * shots built by Hit and spawned cubes read back by IceCubes.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelObjectTests : SceneTest
{
    static T Find<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

    [Fact]
    public void ElevatorBuildsItsSegmentsThenCarriesARiderAndDestroysItself()
    {
        Level.Build(300);
        Elevator elevator = Find<Elevator>();
        BoxCollider2D rider = new GameObject("Rider").AddComponent<BoxCollider2D>();
        rider.transform.position = new Vector3(10f, 0.5f, 0f);
        // Segments are added one per frame: two after two frames, three after the third, each 0.8
        // to the right of the last from the elevator's x of 10.
        Run(0.04f);
        Assert.Equal(2, elevator.transform.childCount);
        Run(0.02f);
        Assert.Equal(3, elevator.transform.childCount);
        Assert.Equal(10f + 2 * 0.8f, elevator.transform.GetChild(2).position.x, 3);
        var box = elevator.GetComponent<BoxCollider2D>();
        // The collider spans the three segments, 3 × 0.8 = 2.4 wide, centred at 0.8, halfway
        // between the segments at 0 and 1.6.
        Assert.Equal(2.4f, box.size.x, 3);
        Assert.Equal(0.8f, box.offset.x, 3);

        // Sending the trigger every frame keeps the rider on the elevator for 100 frames, 2
        // seconds of travel.
        for (int frame = 0; frame < 100; frame++)
        {
            Host.Step(0.02f);
            elevator.gameObject.SendMessage("OnTriggerStay2D", rider);
        }
        Assert.Equal(elevator.Speed, elevator.movingplatform.SpeedMovingPlatforms);
        float risen = elevator.transform.position.y;
        Assert.InRange(risen, 0.9f, 1.1f);
        // The first segment and the rider rise with the elevator, the rider keeping its 0.5 height
        // above it.
        Assert.Equal(risen, elevator.transform.GetChild(0).position.y, 3);
        Assert.Equal(0.5f + risen, rider.transform.position.y, 3);

        // Four seconds later the elevator and its spawned segments are gone.
        Run(4f);
        Assert.True(elevator == null);
        Assert.Null(GameObject.Find("ElevatorSegment(Clone)"));
    }

    [Fact]
    public void FireBarLaysOutItsBallsThenTurnsThemRoundItsPivot()
    {
        Level.Build(300);
        Transform bar = GameObject.Find("FireBar").transform;
        // After two frames the balls lie in a line from the pivot at (20, 2), 0.5 apart.
        Run(0.04f);
        Assert.Equal(20.5f, bar.GetChild(1).position.x, 3);
        Assert.Equal(2f, bar.GetChild(1).position.y, 3);
        Run(0.04f);
        // Two frames later ball 2, at radius 1, sits at 90 degrees plus 2 for each frame, so 94
        // degrees around the pivot.
        double angle = (90 + 2 * 2) * Math.PI / 180;
        Vector3 ball = bar.GetChild(2).position;
        Assert.Equal(20 + Math.Cos(angle), ball.x, 3);
        Assert.Equal(2 + Math.Sin(angle), ball.y, 3);
    }

    [Fact]
    public void FirePillarFacesItsFlagAndCyclesItsPhasesWhileOnScreen()
    {
        Level.Build(300);
        FirePillarUp pillar = Find<FirePillarUp>();
        pillar.left = true;
        var box = pillar.GetComponent<BoxCollider2D>();
        var animator = pillar.GetComponent<tk2dSpriteAnimator>();
        // The phases run Start with a 0.4-high collider, then Up with a 2.7-high one, then End
        // with the collider off.
        Run(1f);
        Assert.Equal(Quaternion.Euler(0, 0, 270), pillar.transform.rotation);
        Assert.False(pillar.down || pillar.up || pillar.right);
        Assert.Equal("FirePillarStart", animator.ClipPlaying);
        Assert.True(box.enabled);
        Assert.Equal(0.4f, box.size.y);
        Run(2f);
        Assert.Equal("FirePillarUp", animator.ClipPlaying);
        Assert.Equal(2.7f, box.size.y);
        Run(2f);
        Assert.Equal("FirePillarEnd", animator.ClipPlaying);
        Assert.False(box.enabled);

        // Off screen the pillar finishes its cycle and switches off its script, animator and
        // sprite; becoming visible restarts it in Start within a frame.
        pillar.gameObject.SendMessage("OnBecameInvisible");
        Run(3f);
        Assert.False(pillar.enabled || animator.enabled || pillar.GetComponent<tk2dSprite>().enabled);
        Assert.Equal("FirePillarEnd", animator.ClipPlaying);
        pillar.gameObject.SendMessage("OnBecameVisible");
        Run(0.02f);
        Assert.Equal("FirePillarStart", animator.ClipPlaying);
        Assert.True(box.enabled && animator.enabled);

        Host.Clear();
        Level.Build(300);
        pillar = Find<FirePillarUp>();
        // checkFirePillar picks the down direction, no rotation and a 0.4 × 0.2 collider.
        pillar.checkFirePillar = true;
        Run(0.02f);
        Assert.True(pillar.down);
        Assert.Equal(Quaternion.Euler(0, 0, 0), pillar.transform.rotation);
        Assert.Equal(new Vector2(0.4f, 0.2f), pillar.GetComponent<BoxCollider2D>().size);
    }

    /// <summary>
    /// Builds a shot with the given tag and projectile name and delivers its collider to the pillar
    /// as a trigger entry.
    /// </summary>
    static void Hit(FirePillarUp pillar, string tag, string projectile)
    {
        var shot = new GameObject("Shot") { tag = tag };
        shot.AddComponent<ProjectileB>().NameProjectile = projectile;
        pillar.gameObject.SendMessage("OnTriggerEnter2D", shot.AddComponent<BoxCollider2D>());
    }

    static Vector3[] IceCubes() => Host.Objects.Where(o => o.name == "CubeIce(Clone)").Select(o => o.transform.position).ToArray();

    [Fact]
    public void IceFreezesThePillarAlongItsHeightUntilItThaws()
    {
        Level.Build(300);
        FirePillarUp pillar = Find<FirePillarUp>();
        int spike = pillar.gameObject.layer;
        // Three seconds puts the pillar in its Up phase, where a fire shot does not freeze it.
        Run(3f);
        Hit(pillar, "ProjectileMain", "Fire");
        Run(0.02f);
        Assert.False(pillar.checkIce);
        Hit(pillar, "ProjectileMain", "Ice");
        Run(0.02f);
        // Ice in Up gives four cubes 0.8 apart from y 0.4, all at the pillar's x of 29.6, and
        // moves the pillar to the Default layer with its animation stopped.
        Assert.Equal(new[] { 0.4f, 1.2f, 2f, 2.8f }, IceCubes().Select(p => p.y));
        Assert.All(IceCubes(), p => Assert.Equal(29.6f, p.x, 3));
        Assert.Equal(LayerMask.NameToLayer("Default"), pillar.gameObject.layer);
        Assert.False(pillar.GetComponent<tk2dSpriteAnimator>().enabled);
        // The freeze ends between 5.8 and 6.1 s later, when the pillar restarts and returns to its
        // Spike layer.
        Run(5.8f);
        Assert.True(pillar.checkIce);
        Run(0.3f);
        Assert.False(pillar.checkIce);
        Assert.True(pillar.startFirePillarUp);
        Assert.Equal(spike, pillar.gameObject.layer);
        Assert.Equal(LayerMask.NameToLayer("Spike"), spike);
    }

    [Fact]
    public void IceInTheStartPhaseFreezesLessAndABoomThawsItAfterASecond()
    {
        Level.Build(300);
        FirePillarUp pillar = Find<FirePillarUp>();
        pillar.checkFirePillar = true;
        Run(1f);
        // In Start the flame is shorter: the checkFirePillar pillar gets one cube and the default
        // one two, against four in Up.
        Hit(pillar, "ProjectileMain", "Ice");
        Run(0.02f);
        Assert.Single(IceCubes());
        Assert.True(pillar.checkIce);
        // A Boom hit thaws the pillar between 0.9 and 1.1 s later instead of after the full
        // freeze.
        Hit(pillar, "Boom", null);
        Run(0.9f);
        Assert.True(pillar.checkIce);
        Run(0.2f);
        Assert.False(pillar.checkIce);

        Host.Clear();
        Level.Build(300);
        pillar = Find<FirePillarUp>();
        Run(1f);
        Hit(pillar, "ProjectileMain", "Ice");
        Run(0.02f);
        Assert.Equal(2, IceCubes().Length);
    }

    [Fact]
    public void BackgroundLayersFollowTheCameraOnceTheyFindIt()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var layers = new GameObject("Background").AddComponent<FindCamera>();
        layers.bg1 = new GameObject("Far");
        layers.bg1.AddComponent<ParallaxLayer>().parallaxFactor = 0.5f;
        layers.bg2 = new GameObject("Near");
        layers.bg2.AddComponent<ParallaxLayer>().parallaxFactor = 0.25f;
        layers.bg3 = new GameObject("Sky");
        layers.bg3.AddComponent<BackGround>();
        layers.bg4 = new GameObject("Sea");
        layers.bg4.AddComponent<BackGround>();
        camera.transform.position = new Vector3(4f, 2f, -10f);
        Run(0.02f);
        // Before FindCameraInChil is called nothing follows the camera, so the layers stay at 0.
        Assert.Equal(0f, layers.bg1.transform.position.x);
        Assert.Equal(0f, layers.bg4.transform.position.x);

        layers.FindCameraInChil();
        camera.transform.position = new Vector3(8f, 2f, -10f);
        Run(0.02f);
        // Afterwards each parallax layer moves by the camera's move times its factor, 4 × 0.5 = 2
        // and 4 × 0.25 = 1, while both BackGround layers take the camera's x and y with z 0.
        Assert.Equal(2f, layers.bg1.transform.position.x);
        Assert.Equal(1f, layers.bg2.transform.position.x);
        Assert.All(new[] { layers.bg3, layers.bg4 }, layer => Assert.Equal(new Vector3(8f, 2f, 0f), layer.transform.position));
    }
}
