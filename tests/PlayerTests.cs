/*
 * Exercises PlayerAction's running, jumping, shooting, damage, death and checkpoint by holding
 * keys with Engine.Press, Release and Tap, stepping, then reading velocity, animator flags,
 * private jumpState through Get, and State. Nothing moves the player under gravity, so each test
 * sets positions by hand, with y 0 standing for the ground and y 3 or 5 for the air.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : EngineTest
{
    [Fact]
    public void ArrowsRunWithinTheSpeedRangeShiftSlidesFasterAndRisingWithoutInputStopsX()
    {
        Load("MetalmanStage");
        var body = Player.GetComponent<Rigidbody>();
        var anim = Player.GetComponent<Animator>();
        var action = Player.GetComponent<PlayerAction>();
        // Right arrow runs at 8, the same speedMin that the air check restores later.
        Engine.Press(KeyCode.RightArrow);
        Engine.Step();
        Assert.Equal(8, body.velocity.x);
        Assert.True(anim.GetBool("MoveRight"));
        Engine.Release(KeyCode.RightArrow);
        // Coming from 20 to the right, Left is held at −10, and the turn sets Return.
        body.velocity = new Vector3(20, 0);
        Engine.Step();
        Engine.Press(KeyCode.LeftArrow);
        Engine.Step();
        Assert.Equal(-10, body.velocity.x);
        Engine.Step();
        Assert.Equal(-10, body.velocity.x);
        Assert.True(anim.GetBool("Return") && anim.GetBool("MoveLeft"));
        Engine.Release(KeyCode.LeftArrow);
        // Shift from a standstill slides at −10, still facing left from the last run.
        Engine.Press(KeyCode.LeftShift);
        body.velocity = Vector3.zero;
        Engine.Step();
        Assert.Equal(-10, body.velocity.x);
        Assert.True(action.sliding && anim.GetBool("Sliding"));
        Engine.Release(KeyCode.LeftShift);
        Engine.Step();
        Assert.False(action.sliding || anim.GetBool("Sliding"));
        // Space with no arrow held brings an x speed of 5 to 0 within three steps.
        body.velocity = new Vector3(5, 0);
        Engine.Press(KeyCode.Space);
        Engine.Step(3);
        Assert.Equal(0, body.velocity.x);
        // In the air at y 5, speedMin goes back from 4 to 8.
        action.speedMin = 4;
        Player.transform.position = new Vector3(0, 5);
        Engine.Step();
        Assert.Equal(8, action.speedMin);
    }

    [Fact]
    public void SpaceRisesForAtMostJumpLimitStepsThenFallsAndLandsWithItsSound()
    {
        Load("MetalmanStage");
        var action = Player.GetComponent<PlayerAction>();
        var body = Player.GetComponent<Rigidbody>();
        // After two steps on the ground the player is raised to y 3. Twenty-five steps later the
        // jump is at End and the rise is 1.5, checked to three places.
        Engine.Press(KeyCode.Space);
        Engine.Step(2);
        Player.transform.position = new Vector3(0, 3);
        Engine.Step(25);
        Assert.True(Player.GetComponent<Animator>().GetBool("Jump"));
        Assert.Equal(1.5f, body.velocity.y, 3);
        Assert.Equal(PlayerAction.JumpState.End, Get<PlayerAction.JumpState>(action, "jumpState"));
        Engine.Step();
        Assert.True(body.velocity.y < 1.5f);
        // Landing at y 0 plays landSound and resets jumpState to NoJump.
        Engine.Release(KeyCode.Space);
        Player.transform.position = Vector3.zero;
        Engine.Step();
        Assert.True(Player.GetComponent<ActionAudio>().landSound.isPlaying);
        Assert.Equal(PlayerAction.JumpState.NoJump, Get<PlayerAction.JumpState>(action, "jumpState"));
        // Releasing Space early ends the rise at once, and the next step back on the ground gives
        // NoJump.
        Engine.Press(KeyCode.Space);
        Engine.Step(2);
        Engine.Release(KeyCode.Space);
        Engine.Step();
        Assert.Equal(PlayerAction.JumpState.End, Get<PlayerAction.JumpState>(action, "jumpState"));
        Engine.Step();
        Assert.Equal(PlayerAction.JumpState.NoJump, Get<PlayerAction.JumpState>(action, "jumpState"));
        // A held jump is still at Stay after 24 air steps and reaches End on the 25th.
        Engine.Press(KeyCode.Space);
        Engine.Step(2);
        Player.transform.position = new Vector3(0, 3);
        Engine.Step(24);
        Assert.Equal(PlayerAction.JumpState.Stay, Get<PlayerAction.JumpState>(action, "jumpState"));
        Engine.Step();
        Assert.Equal(PlayerAction.JumpState.End, Get<PlayerAction.JumpState>(action, "jumpState"));
    }

    [Fact]
    public void NoJumpWhileSlidingOrInKnockback()
    {
        Load("MetalmanStage");
        var action = Player.GetComponent<PlayerAction>();
        // A Space tap while sliding, and later while damegeInterval is set, leaves jumpState at
        // NoJump.
        Engine.Press(KeyCode.LeftShift);
        Engine.Step();
        Engine.Tap(KeyCode.Space);
        Assert.Equal(PlayerAction.JumpState.NoJump, Get<PlayerAction.JumpState>(action, "jumpState"));
        Engine.Release(KeyCode.LeftShift);
        Engine.Step();
        action.damegeInterval = true;
        Engine.Tap(KeyCode.Space);
        Assert.Equal(PlayerAction.JumpState.NoJump, Get<PlayerAction.JumpState>(action, "jumpState"));
    }

    [Fact]
    public void FShootsFromTheFacingSideAtMostThreeTwentyStepsApartAndExpiredShotsGiveTheirSlotsBack()
    {
        Load("MetalmanStage");
        var action = Player.GetComponent<PlayerAction>();
        Engine.Step(20);
        Engine.Press(KeyCode.F);
        Engine.Step();
        // The shot starts 0.8 to the right of the player at the origin and moves at 17.
        var shot = GameObject.FindGameObjectWithTag("Baster");
        Assert.Equal(new Vector3(0.8f, 0), shot.transform.position);
        Assert.Equal(17, shot.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.True(Player.GetComponent<ActionAudio>().shotSound.isPlaying);
        Assert.True(Player.GetComponent<Animator>().GetBool("Shot"));
        // shotInterval counts live shots: one after 19 more steps, then capped at 3 while F is
        // held.
        Engine.Step(19);
        Assert.Equal(1, action.shotInterval);
        Engine.Step(100);
        Assert.Equal(3, action.shotInterval);
        Engine.Release(KeyCode.F);
        Engine.Step();
        Assert.False(Player.GetComponent<Animator>().GetBool("Shot"));
        // Within 150 steps every shot has expired and all slots are back.
        Engine.Step(150);
        Assert.True(shot == null);
        Assert.Equal(0, action.shotInterval);
        // Facing left, the shot starts at −0.8 and moves left.
        Engine.Press(KeyCode.LeftArrow);
        Engine.Press(KeyCode.F);
        Engine.Step();
        shot = GameObject.FindGameObjectWithTag("Baster");
        Assert.Equal(new Vector3(-0.8f, 0), shot.transform.position);
        Assert.True(shot.GetComponent<Rigidbody>().velocity.x < 0);
    }

    [Fact]
    public void ShotsPastTheScreenMarkersGiveTheirSlotBackAndReflectedShotsFlyDiagonally()
    {
        Load("MetalmanStage");
        var action = Player.GetComponent<PlayerAction>();
        // Shot() copies the prefab without taking a slot, so two slots are set by hand.
        action.shotInterval = 2;
        // The shot at x 9 is past the screen marker and must be gone after one step, handing back
        // one slot.
        var shot = Shot(9);
        var reflected = Shot(3);
        reflected.GetComponent<bastershot>().reflect = true;
        Engine.Step();
        Assert.True(shot == null);
        Assert.Equal(1, action.shotInterval);
        Assert.Equal(LayerMask.NameToLayer("BusterDelete"), reflected.layer);
        // A reflected shot moves to the BusterDelete layer and flies at (−40, 40).
        Assert.Equal(new Vector3(-40, 40), reflected.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void HitsHurtOutsideGhostTimeKnockBackAndDeathCostsALifeUntilGameOver()
    {
        Load("MetalmanStage");
        var action = Player.GetComponent<PlayerAction>();
        var anim = Player.GetComponent<Animator>();
        var boss = GameObject.Find("Metalman");
        // Boss contact costs 28 − 4 = 24, starts both damage and ghost time, and moves the player
        // to the PlayerDamage layer.
        Hit(boss, Player);
        Assert.True(Player.GetComponent<ActionAudio>().damageSound.isPlaying);
        Assert.True(action.damegeInterval && action.ghostInterval && anim.GetBool("DamageLeft"));
        Assert.Equal(LayerMask.NameToLayer("PlayerDamage"), Player.layer);
        Assert.Equal(24, State.nomalhp);
        Hit(boss, Player);
        Assert.Equal(24, State.nomalhp);
        // The knockback animation pushes the player at −5, and the Ber bar is 8 by 48 at 24 hp.
        anim.Play("PlayerNockBackLeft");
        Engine.Step();
        Assert.Equal(-5, Player.GetComponent<Rigidbody>().velocity.x);
        Assert.Equal(new Vector2(8, 48), Find<RectTransform>("Ber").sizeDelta);
        State.nomalhp = 0;
        Engine.Step();
        Assert.True(anim.GetBool("Death"));
        Assert.True(Player.GetComponent<ActionAudio>().deadSound.isPlaying);
        // The player is kept in a variable because Player looks it up again by tag. The Dead event
        // removes it, takes a life (3 left) and refills hp to 28.
        var player = Player;
        player.SendMessage("Dead");
        Engine.Step();
        Assert.True(player == null);
        Assert.Equal(3, State.life);
        Assert.Equal(28, State.nomalhp);
        // Losing the last life shows Over on the Canvas and sets life to 4.
        State.life = 1;
        Engine.Step();
        Player.SendMessage("Dead");
        Assert.Equal(4, State.life);
        Assert.True(Find<Animator>("Canvas").GetBool("Over"));
    }

    [Fact]
    public void TheCheckpointIsStoredOnceAndARestartBeginsThereWithTheCameraAtPoint7()
    {
        Load("MetalmanStage");
        // Passing x 31 stores the checkpoint (30, 0). Moving Check and passing it again leaves
        // that value alone.
        Player.transform.position = new Vector3(31, 0);
        Engine.Step();
        Assert.Equal(new Vector3(30, 0), State.BossPoint);
        GameObject.Find("Check").transform.position = new Vector3(35, 0);
        Player.transform.position = new Vector3(36, 0);
        Engine.Step();
        Assert.Equal(new Vector3(30, 0), State.BossPoint);
        // Reloading starts the player at the checkpoint, with the camera at point 7 and x 40.
        Load("MetalmanStage");
        Assert.Equal(new Vector3(30, 0), Player.transform.position);
        Assert.Equal(7, Find<CameraMove>("Main Camera").m_cameraPointCount);
        Assert.Equal(40, GameObject.Find("Main Camera").transform.position.x);
    }

    [Fact]
    public void ThePitKillsThePlayerAtOnce()
    {
        Load("MetalmanStage");
        var pit = Scenes.Make("Pit", 5, -10);
        pit.AddComponent<FallOut1>();
        Engine.Step();
        // A single entry into FallOut1 costs a life. After one step the pit object is gone.
        Enter(pit, Player);
        Assert.Equal(3, State.life);
        Engine.Step();
        Assert.True(pit == null);
    }
}
