/*
 * Covers stage-wide behaviour: pause, camera scrolling and doors, moving floors, and the result
 * screen. Each test adds components to objects from Scenes.Make or the scene layout, sends
 * contacts and animation events with SendMessage, and steps the engine. SceneManager.LoadScene
 * only records a pending name, so scene changes are checked a step later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StageTests : EngineTest
{
    [Fact]
    public void PauseStopsTimeAndPhysicsStepsUntilTPressedAgain()
    {
        Load("MetalmanStage");
        Scenes.Make("Pause").AddComponent<TimeStop>();
        Engine.Step(20);
        // T sets timeScale to 0. F held for 30 steps then makes no shot until T sets timeScale
        // back to 1.
        Engine.Tap(KeyCode.T);
        Assert.Equal(0, Time.timeScale);
        Engine.Press(KeyCode.F);
        Engine.Step(30);
        Assert.Null(GameObject.FindGameObjectWithTag("Baster"));
        Engine.Tap(KeyCode.T);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Baster"));
    }

    [Fact]
    public void TheCameraFollowsScrollsDownWithThePlayerFrozenAndDoorsMoveItOnAndCloseBehind()
    {
        Load("MetalmanStage");
        var camera = GameObject.Find("Main Camera");
        var move = camera.GetComponent<CameraMove>();
        var body = Player.GetComponent<Rigidbody>();
        // At x 5 the camera follows the player exactly.
        Player.transform.position = new Vector3(5, 0);
        Engine.Step();
        Assert.Equal(5, camera.transform.position.x);
        Player.transform.position = new Vector3(1000, 0);
        Engine.Step();
        Assert.Equal(1, move.m_cameraPointCount);
        // After 49 steps at y −6, point 2 freezes the player, kinematic and without gravity,
        // before the camera starts down. Gravity is back once the camera reaches point 3 at y ≤
        // −15.
        Player.transform.position = new Vector3(1000, -6);
        Engine.Step(49);
        Assert.Equal(2, move.m_cameraPointCount);
        Assert.True(body.isKinematic && !body.useGravity);
        Assert.Equal(0, camera.transform.position.y);
        Engine.Step();
        Assert.True(camera.transform.position.y < 0);
        Engine.Step(200);
        Assert.Equal(3, move.m_cameraPointCount);
        Assert.True(camera.transform.position.y <= -15);
        Assert.False(body.isKinematic || !body.useGravity);
        Player.transform.position = new Vector3(1000, -21);
        Engine.Step(200);
        Assert.Equal(5, move.m_cameraPointCount);
        Player.transform.position = new Vector3(1020, -30);
        Engine.Step();
        Assert.Equal(1020, camera.transform.position.x);
        // At x 1050 the camera stays at 1020.
        Player.transform.position = new Vector3(1050, -30);
        Engine.Step();
        Assert.Equal(1020, camera.transform.position.x);
        foreach (var (name, x, count) in new[] { ("CameraPoint7", 1060, 7), ("CameraPoint8", 1080, 9) })
        {
            var door = GameObject.Find(name);
            door.transform.position = new Vector3(x, -30);
            // A door opens on entry. Its Opened event moves the point count to one below the
            // target, and 300 steps later the camera reaches the door and Close is set.
            Enter(door, Player);
            Assert.True(door.GetComponent<Animator>().GetBool("Open"));
            door.SendMessage("Opened");
            Assert.False(door.GetComponent<Animator>().GetBool("Open"));
            Assert.Equal(count - 1, move.m_cameraPointCount);
            Engine.Step(300);
            Assert.Equal(count, move.m_cameraPointCount);
            Assert.True(camera.transform.position.x >= x);
            Assert.True(door.GetComponent<Animator>().GetBool("Close"));
            door.SendMessage("Closed");
            Assert.False(door.GetComponent<Animator>().GetBool("Close"));
        }
    }

    [Fact]
    public void MovingFloorsReverseEvery400FramesCarryAnIdlePlayerAndSetTheRunSpeedRange()
    {
        Load("MetalmanStage");
        var floor1 = Scenes.Make("Floor1", tag: "MoveFloor1").AddComponent<Militite>();
        var floor2 = Scenes.Make("Floor2", tag: "MoveFloor2").AddComponent<Militite>();
        var moveFloor = Scenes.Make("MoveFloor");
        moveFloor.AddComponent<Animator>();
        moveFloor.AddComponent<MoveFloor>();
        var anim = Player.GetComponent<Animator>();
        var action = Player.GetComponent<PlayerAction>();
        var body = Player.GetComponent<Rigidbody>();
        // The player's MoveRight and MoveLeft flags are set before each contact, because the tests
        // expect them to choose whether the floor carries the player or sets the speed range.
        void Stay(Militite floor, bool right, bool left)
        {
            anim.SetBool("MoveRight", right);
            anim.SetBool("MoveLeft", left);
            floor.gameObject.SendMessage("OnCollisionStay", new Collision(Player));
        }
        Engine.Step();
        // An idle player is carried at +4 by floor 1 and −4 by floor 2. Running with floor 1 sets
        // 10..12, and running against it sets 4..5.
        Stay(floor1, false, false);
        Assert.Equal(4, body.velocity.x);
        Stay(floor2, false, false);
        Assert.Equal(-4, body.velocity.x);
        Stay(floor1, true, false);
        Assert.Equal((10, 12), (action.speedMin, action.speedMax));
        Stay(floor1, false, true);
        Assert.Equal((4, 5), (action.speedMin, action.speedMax));
        Stay(floor2, true, false);
        Assert.Equal((4, 5), (action.speedMin, action.speedMax));
        // One earlier step plus 398 makes 399, so floorchange is still off. The 400th step turns
        // it on, and the next sets FloorReturn.
        Engine.Step(398);
        Assert.False(floor1.floorchange);
        Engine.Step();
        Assert.True(floor1.floorchange);
        Engine.Step();
        Assert.True(moveFloor.GetComponent<Animator>().GetBool("FloorReturn"));
        body.velocity = Vector3.zero;
        // After the reversal floor 1 carries at −4, and during damegeInterval the range is left at
        // 4..5.
        Stay(floor1, false, false);
        Assert.Equal(-4, body.velocity.x);
        Stay(floor1, true, false);
        Assert.Equal((4, 5), (action.speedMin, action.speedMax));
        action.damegeInterval = true;
        Stay(floor1, false, true);
        Assert.Equal((4, 5), (action.speedMin, action.speedMax));
    }

    [Fact]
    public void TheResultShowsOnceClearsTheCheckpointAndItsButtonsContinueSelectOrQuit()
    {
        Load("MetalmanStage");
        var canvas = GameObject.Find("Canvas");
        var anim = canvas.GetComponent<Animator>();
        State.BossPoint = new Vector3(30, 0);
        // OverResult after ClearResult changes nothing, since the result shows once, and the
        // checkpoint is cleared.
        canvas.GetComponent<Result>().ClearResult();
        canvas.GetComponent<Result>().OverResult();
        Assert.True(anim.GetBool("Clear"));
        Assert.False(anim.GetBool("Over"));
        Assert.Equal(Vector3.zero, State.BossPoint);
        canvas.SendMessage("Off");
        Assert.False(anim.GetBool("Clear"));
        canvas.SendMessage("ButtonActive");
        Assert.Equal("Button", Engine.focused.name);
        State.BossPoint = new Vector3(30, 0);
        Player.transform.position = new Vector3(50, 0);
        // Continue reloads the stage two steps later from the origin with camera point 0, because
        // the checkpoint was cleared.
        canvas.GetComponent<Result>().Continue();
        Engine.Step(2);
        Assert.True(canvas == null);
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.Equal(0, Find<CameraMove>("Main Camera").m_cameraPointCount);
        Find<Result>("Canvas").ExitGame();
        Assert.True(Engine.quit);
        // StageSelect switches the active scene to StageMenyu after one step.
        Find<Result>("Canvas").StageSelect();
        Engine.Step();
        Assert.Equal("StageMenyu", SceneManager.GetActiveScene().name);
    }
}
