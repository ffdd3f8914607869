/*
 * Builds one level's scene in code and returns its HUD manager. Build makes the camera, video
 * prop, music, player, HUD and three hazards placed along x. Fill gives a script's empty public
 * fields objects of their own. It recurses where a GameObject field's name is also a script type.
 * So nested HUD panels get their scripts and fields before the first frame wakes them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level's objects built in code as its scene would hold them: camera, video prop, music,
/// player, HUD and hazards. Nothing runs until the host steps the frame loop.
/// </summary>
public static class Level
{
    public static UIManager Build(int time)
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("Video").transform.parent = new GameObject("VideoProp").transform;
        new GameObject("LevelManager").AddComponent<LevelManager>().SoundBackGround = new GameObject("Music").AddComponent<AudioSource>();
        new GameObject("Player").AddComponent<Controller>().transform.position = new Vector3(2f, 0f, 0f);

        UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
        ui.time = time;
        // Fill gives the HUD its panels and texts; the lines below reach into the parts it made.
        Fill(ui);
        // The level's end sits at x 100, past every hazard, which stand at x 10, 20 and 30.
        ui.EndLevel.transform.position = new Vector3(100f, 0f, 0f);
        Fill(ui.mStageClear.AddComponent<StageClear>());
        Fill(ui.BackGroundHealth.AddComponent<UIHeart>());
        foreach (GameObject diamond in new[] { ui.UIDiamond1, ui.UIDiamond2, ui.UIDiamond3 })
        {
            diamond.AddComponent<Image>();
            Fill(diamond.AddComponent<UIDiamon>());
        }
        // GetComponent finds a script here only because Fill added UITutorial to the part of the
        // same name.
        var tutorial = ui.UITutorial.GetComponent<UITutorial>();
        // Fill hid only the content child, so the tutorial parts themselves are switched off too.
        tutorial.Tutorial.SetActive(false);
        tutorial.HelpTutorial.SetActive(false);
        tutorial.SpriteTutorial = new[] { new GameObject("Picture 0"), new GameObject("Picture 1") };

        Elevator elevator = new GameObject("Elevator").AddComponent<Elevator>();
        elevator.gameObject.AddComponent<BoxCollider2D>();
        elevator.movingplatform = elevator.gameObject.AddComponent<MovingPlatforms>();
        elevator.Elevator2 = new GameObject("ElevatorSegment");
        elevator.sizeElevator = 3;
        elevator.sizeX = 0.8f;
        elevator.Speed = new Vector2(0f, 1f);
        elevator.timeDelay = 1f;
        elevator.timeDestroy = 6f;
        elevator.transform.position = new Vector3(10f, 0f, 0f);

        FireBar fireBar = new GameObject("FireBar").AddComponent<FireBar>();
        fireBar.fireBar = new[] { new GameObject("FireBall"), new GameObject("FireBall"), new GameObject("FireBall") };
        fireBar.sizeX = 0.5f;
        fireBar.speedRotate = 2f;
        fireBar.Rotate = 90f;
        fireBar.transform.position = new Vector3(20f, 2f, 0f);

        var pillar = new GameObject("FirePillarUp") { layer = LayerMask.NameToLayer("Spike") };
        pillar.transform.position = new Vector3(30f, 0f, 0f);
        pillar.AddComponent<tk2dSprite>();
        pillar.AddComponent<tk2dSpriteAnimator>();
        pillar.AddComponent<BoxCollider2D>();
        pillar.AddComponent<FirePillarUp>().CubeIceSmall = new GameObject("CubeIce");
        // SendMessage calls OnBecameVisible on the pillar's scripts at once.
        pillar.SendMessage("OnBecameVisible");
        return ui;
    }

    /// <summary>
    /// Gives each unset public GameObject, Text, Image or AudioClip field an object of its own under
    /// the script's object. A GameObject gets one hidden part, its content, and the game script of
    /// its name where there is one, filled in turn.
    /// </summary>
    static void Fill(Component script)
    {
        foreach (var field in script.GetType().GetFields())
        {
            System.Type type = field.FieldType;
            // Fields already set are kept, so values given before Fill survive.
            if (field.GetValue(script) != null)
                continue;
            // AudioClip fields end here, since the type check below skips them.
            if (type == typeof(AudioClip))
                field.SetValue(script, new AudioClip(field.Name));
            if (type != typeof(GameObject) && type != typeof(Text) && type != typeof(Image))
                continue;
            var part = new GameObject(field.Name);
            part.transform.parent = script.transform;
            new GameObject(field.Name + " content").transform.parent = part.transform;
            // Content starts hidden, so every panel begins closed; SceneTest.Shown reads this
            // first child.
            part.transform.GetChild(0).gameObject.SetActive(false);
            // A Text or Image field gets a component of that type on the part, and a GameObject
            // field gets the part.
            field.SetValue(script, type == typeof(GameObject) ? part : part.AddComponent(type));
            // The field's name is looked up as a type, so a UIPlayerDie field gets a UIPlayerDie
            // script, filled in turn.
            System.Type scriptType = typeof(UIManager).Assembly.GetType(field.Name);
            if (type == typeof(GameObject) && scriptType != null)
                Fill(part.AddComponent(scriptType));
        }
    }
}
