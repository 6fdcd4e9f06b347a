/*
 * Builds, for each scene name passed to the sceneLoaded callback, the objects, components and
 * field values that the game's scripts look up. Layout picks a builder by name. Each builder
 * creates objects through Make and fills private fields through Engine.Set, including AudioClips
 * of given lengths. Templates such as the shot and the gear are left inactive. Title also creates
 * the State object that the later scenes read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Lays out in code the objects that the scripts of each scene look up, as Unity's scene files would.
/// </summary>
public static class Scenes
{
    public static void Layout(Scene scene, LoadSceneMode mode)
    {
        // A scene name with no case lays out nothing.
        switch (scene.name)
        {
            case "Title": Title(); break;
            case "StageMenyu": StageMenyu(); break;
            case "MetalmanStage": MetalmanStage(); break;
        }
    }

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates. For example, a
    /// child made at x 0.8 under a parent at x 0 gets local x 0.8 and then moves with its parent.
    /// </summary>
    public static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", Transform parent = null)
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.SetParent(parent);
        gameObject.transform.position = new Vector3(x, y);
        return gameObject;
    }

    public static AudioClip Clip(float length)
    {
        // The clip carries only a length in seconds; a source playing it stops, or wraps if
        // looping, once that much time has passed.
        return new AudioClip { length = length };
    }

    /// <summary>The State object; its own Start keeps it across loads.</summary>
    public static CharacterState State()
    {
        var state = Make("State", tag: "State").AddComponent<CharacterState>();
        state.life = 4;
        state.nomalhp = 28;
        state.Metalstage = true;
        return state;
    }

    public static void Title()
    {
        State();
        var title = Make("Title");
        title.AddComponent<Animator>();
        title.AddComponent<IntroSkip>();
        var sounds = title.AddComponent<TitleSoundsPlay>();
        // Engine.Set throws MissingFieldException when the script has no field of that name, so
        // these strings must match the scripts' field names exactly.
        Engine.Set(sounds, "bgmIntroAudioClip", Clip(10));
        Engine.Set(sounds, "bgmTitleAudioClip", Clip(60));
        Engine.Set(sounds, "JumpAudioClip", Clip(0.5f));
        Engine.Set(sounds, "DifficultAudioClip", Clip(20));
        var difficultSet = Make("DifficultSet", parent: title.transform);
        Make("Nomal", parent: difficultSet.transform).AddComponent<Button>();
        // DifficultSet is deactivated after its Nomal child is made. As a result, GameObject.Find
        // returns null for both until something activates it, and their behaviours get no Start or
        // Update.
        difficultSet.SetActive(false);
    }

    public static void StageMenyu()
    {
        Make("Button5").AddComponent<Button>();
        var select = Make("StageSelect");
        select.AddComponent<Animator>();
        select.AddComponent<StageSelectButton>();
        var sounds = select.AddComponent<StageSelectSound>();
        Engine.Set(sounds, "bgmStageAudioClip", Clip(20));
        Engine.Set(sounds, "bgmSelectAudioClip", Clip(3));
        Engine.Set(sounds, "MoveAudioClip", Clip(0.2f));
        Engine.Set(sounds, "EnemyAudioClip", Clip(3));
    }

    /// <summary>
    /// The player on a floor at x 0, the checkpoint at 30, the door to the boss room (camera point 7) at
    /// 40, the boss at 60; the camera follows the player, with the screen-edge markers as its children.
    /// </summary>
    public static void MetalmanStage()
    {
        var player = Make("Player", tag: "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<BoxCollider>();
        var audio = player.AddComponent<ActionAudio>();
        string[] clips = { "MetalStage", "Shot", "Land", "Damage", "Toge", "Boss", "Dead", "Clear" };
        // Each name gets the AudioClip suffix, so Shot fills ShotAudioClip. MetalStage and Boss
        // get 60-second clips, and the other six get 2 seconds.
        foreach (var clip in clips) Engine.Set(audio, clip + "AudioClip", Clip(clip == "MetalStage" || clip == "Boss" ? 60 : 2));
        var action = player.AddComponent<PlayerAction>();
        var shot = Make("Baster", tag: "Baster");
        shot.AddComponent<bastershot>();
        shot.AddComponent<Rigidbody>();
        shot.AddComponent<BoxCollider>();
        shot.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        // The shot is left inactive as a template. FindGameObjectWithTag skips it, so only the
        // active copies made from it are found by the Baster tag.
        shot.SetActive(false);
        Engine.Set(action, "baster", shot);
        Engine.Set(action, "shotPointRight", Make("ShotPointRight", 0.8f, parent: player.transform).transform);
        Engine.Set(action, "shotPointLeft", Make("ShotPointLeft", -0.8f, parent: player.transform).transform);
        // FieldInfo.SetValue needs the boxed value's type to match the field. So the int here, and
        // the 25f and 1f below, must follow the fields' declared types; a mismatch throws
        // ArgumentException.
        Engine.Set(action, "damegenockback", 5);

        Make("Floor", 100, -1).AddComponent<BoxCollider>().transform.localScale = new Vector3(300, 1, 1);
        Make("Check", 30, tag: "Check");

        var camera = Make("Main Camera");
        var cameraMove = camera.AddComponent<CameraMove>();
        camera.AddComponent<Rigidbody>();
        // These markers are children of the camera, so they keep their 9 and 10 unit offsets as
        // the camera moves.
        Make("DelRight", 9, parent: camera.transform);
        Make("DelLeft", -9, parent: camera.transform);
        Make("cameraright", 10, tag: "cameraright", parent: camera.transform);
        Make("cameraleft", -10, tag: "cameraleft", parent: camera.transform);
        cameraMove.cameraPoint0 = Make("CameraPoint0");
        // Points 1 to 6 sit at x 1000 and beyond, away from the stretch from 0 to 60 that the run
        // uses. Only points 7 and 8 are doors, built by Door.
        cameraMove.cameraPoint1 = Make("CameraPoint1", 1000);
        cameraMove.cameraPoint2 = Make("CameraPoint2", 1000, -5);
        cameraMove.cameraPoint3 = Make("CameraPoint3", 1000, -15);
        cameraMove.cameraPoint4 = Make("CameraPoint4", 1000, -20);
        cameraMove.cameraPoint5 = Make("CameraPoint5", 1000, -30);
        cameraMove.cameraPoint6 = Make("CameraPoint6", 1040, -30);
        cameraMove.cameraPoint7 = Door("CameraPoint7", 40);
        cameraMove.cameraPoint8 = Door("CameraPoint8", 80);

        var canvas = Make("Canvas", tag: "Canvas");
        canvas.AddComponent<Animator>();
        var result = canvas.AddComponent<Result>();
        Engine.Set(result, "button1", Make("Button", parent: canvas.transform).AddComponent<Button>());
        var ber = Make("Ber", parent: canvas.transform);
        // Ber now has two transforms. GetComponent<Transform> returns the plain one added first,
        // while GetComponent<RectTransform> returns this one.
        ber.AddComponent<RectTransform>();
        ber.AddComponent<Ber>();

        var boss = Make("Metalman", 60);
        boss.AddComponent<Animator>();
        boss.AddComponent<Rigidbody>();
        boss.AddComponent<BoxCollider>();
        var metalman = boss.AddComponent<MetalmanMove>();
        var gear = Make("Gear");
        gear.AddComponent<Rigidbody>();
        gear.AddComponent<BoxCollider>();
        Engine.Set(gear.AddComponent<GearMove>(), "m_damagepoint", 2);
        gear.SetActive(false);
        Engine.Set(metalman, "m_hp", 28);
        Engine.Set(metalman, "m_Gear", gear);
        Engine.Set(metalman, "m_damagepoint", 4);
        Engine.Set(metalman, "m_jumpPower", 50);
        Engine.Set(metalman, "m_jumpLimit", 25f);
        Engine.Set(metalman, "m_shotLimit", 20f);
        Engine.Set(metalman, "m_downPower", 50f);
        Engine.Set(metalman, "m_speed", 1f);
    }

    /// <summary>
    /// A camera point that is also a door, with an Animator, a DoorMove and a collider, at height
    /// 0.
    /// </summary>
    static GameObject Door(string name, float x)
    {
        var door = Make(name, x);
        door.AddComponent<Animator>();
        door.AddComponent<DoorMove>();
        door.AddComponent<BoxCollider>();
        return door;
    }
}
