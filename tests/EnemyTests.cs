using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : EngineTest
{
    /// <summary>An enemy's object with a body, an animator and a collider at x, y.</summary>
    static GameObject Enemy(string name, float x, float y = 0, string tag = "Untagged")
    {
        var enemy = Scenes.Make(name, x, y, tag);
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<BoxCollider>();
        return enemy;
    }

    /// <summary>The active objects of that name, each renamed once taken.</summary>
    static List<GameObject> Take(string name)
    {
        // GameObject.Find returns one object per call, so each match is renamed "Taken" to drop it
        // from the next search. The loop ends when Find returns null. Taken objects stay findable
        // under "Taken", which later checks rely on.
        var found = new List<GameObject>();
        for (var gameObject = GameObject.Find(name); gameObject != null; gameObject = GameObject.Find(name))
        {
            found.Add(gameObject);
            gameObject.name = "Taken";
        }
        return found;
    }

    [Fact]
    public void SpringerChargesNearThePlayerFreezesOnContactReflectsShotsAndTurnsAtReturnPoints()
    {
        Load("MetalmanStage");
        var springer = Enemy("Springer", 5, tag: "ReturnPoint");
        var move = springer.AddComponent<SpringerMove>();
        move.m_movePower = 3;
        move.m_damagepoint = 4;
        var body = springer.GetComponent<Rigidbody>();
        // With the player at the origin, close by, the charge is expected at 5 to the left, faster
        // than the m_movePower of 3.
        Engine.Step();
        Assert.Equal(-5, body.velocity.x);
        // Raising the player to y 3 is enough to end the charge, and the speed falls back to
        // m_movePower.
        Player.transform.position = new Vector3(0, 3);
        Engine.Step();
        Assert.Equal(-3, body.velocity.x);
        Scenes.Make("Wall").AddComponent<SpringerReturn>();
        // Entering a SpringerReturn trigger turns the Springer right at +3 and sets Return.
        Enter(GameObject.Find("Wall"), springer);
        Engine.Step();
        Assert.Equal(3, body.velocity.x);
        Assert.True(springer.GetComponent<Animator>().GetBool("Return"));
        Scenes.Make("Wall1").AddComponent<SpringerReturn1>();
        Enter(GameObject.Find("Wall1"), springer);
        Hit(springer, Player);
        // The velocity is zeroed by hand so that the next step shows the script holding it at 0
        // while Fleeze is on. The player contact costs 28 − 4 = 24.
        body.velocity = Vector3.zero;
        Engine.Step();
        Assert.Equal(0, body.velocity.x);
        Assert.True(springer.GetComponent<Animator>().GetBool("Fleeze"));
        Assert.Equal(24, State.nomalhp);
        // FleezeRelease is the animation event that ends the freeze, and the walk resumes at −3.
        springer.SendMessage("FleezeRelease");
        Engine.Step();
        Assert.Equal(-3, body.velocity.x);
        var shot = Shot();
        Hit(springer, shot);
        Assert.True(shot.GetComponent<bastershot>().reflect);
        // At x 11 the Springer must be destroyed within one step. A destroyed Unity object
        // compares equal to null through its overloaded ==.
        springer.transform.position = new Vector3(11, 0);
        Engine.Step();
        Assert.True(springer == null);
    }

    [Fact]
    public void BrokkyThrowsThreeBlocksAtTheFirstShotThenTakesDamageAndBlocksHurt()
    {
        Load("MetalmanStage");
        // The Block prototype stays inactive, so Take("Block") finds only the thrown copies.
        // Engine.Set writes its private damage field.
        var block = Enemy("Block", 0);
        Engine.Set(block.AddComponent<BrokkyDestroy>(), "m_damagepoint", 2);
        block.SetActive(false);
        var brokky = Enemy("Brokky", 8);
        // The three spawn points sit at heights 1, 2 and 3 as children of Brokky.
        for (int i = 1; i <= 3; i++) Scenes.Make("BlockSpawn" + i, 8, i, parent: brokky.transform);
        var move = brokky.AddComponent<BrokkyMove>();
        move.m_hp = 2;
        move.m_movePower = 4;
        move.m_Block = block;
        move.m_damagepoint = 4;
        move.m_blockShot = true;
        var body = brokky.GetComponent<Rigidbody>();
        Engine.Step();
        Assert.Equal(-4, body.velocity.x);
        // With m_blockShot set, the first shot to enter throws three blocks at −6, −4 and −2,
        // listed in the order Find returns them, and costs no hp.
        Enter(brokky, Shot());
        Assert.Equal(new List<float> { -6, -4, -2 }, Take("Block").ConvertAll(b => b.GetComponent<Rigidbody>().velocity.x));
        Assert.True(brokky.GetComponent<Animator>().GetBool("Shot"));
        Assert.Equal(2, move.m_hp);
        // After the throw Brokky no longer walks, so a zeroed velocity stays 0.
        body.velocity = Vector3.zero;
        Engine.Step();
        Assert.Equal(0, body.velocity.x);
        // The second shot costs one hp and gives its slot back: shotInterval goes from 1 to 0.
        Player.GetComponent<PlayerAction>().shotInterval = 1;
        var shot = Shot();
        Enter(brokky, shot);
        Assert.Equal(1, move.m_hp);
        Assert.Equal(0, Player.GetComponent<PlayerAction>().shotInterval);
        var bodyShot = Shot();
        Hit(brokky, bodyShot);
        Assert.True(bodyShot.GetComponent<bastershot>().reflect);
        Assert.True(brokky.GetComponent<Animator>().GetBool("Shot"));
        // A Floor contact puts Brokky to Sleep.
        Hit(brokky, GameObject.Find("Floor"));
        Assert.True(brokky.GetComponent<Animator>().GetBool("Sleep"));
        Hit(brokky, Player);
        Assert.Equal(24, State.nomalhp);
        // Ghost time is cleared so that the thrown block, now named "Taken", can hurt: 24 − 2 =
        // 22.
        Player.GetComponent<PlayerAction>().ghostInterval = false;
        var thrown = GameObject.Find("Taken");
        Hit(thrown, Player);
        Assert.Equal(22, State.nomalhp);
        // The thrown block lasts 24 steps and is gone after the 25th, together with the second
        // shot.
        Engine.Step(24);
        Assert.False(thrown == null);
        Engine.Step();
        Assert.True(thrown == null && shot == null);
        move.m_hp = 0;
        Engine.Step();
        Assert.True(brokky == null);
    }

    [Fact]
    public void ClownGearWalksAfterContactLosesItsGearThenItsClown()
    {
        Load("MetalmanStage");
        // Two colliders are added, because the gear's loss is checked by the CapsuleCollider
        // disappearing. Clown and Gear are children that transform.Find must locate.
        var clown = Enemy("ClownGear", 5);
        clown.AddComponent<CapsuleCollider>();
        Scenes.Make("Clown", 5, 1, parent: clown.transform);
        Scenes.Make("Gear", 5, 0, parent: clown.transform);
        var gear = clown.AddComponent<ClownGear>();
        gear.m_clownhp = 3;
        gear.m_gearhp = 2;
        gear.m_movePower = 2;
        gear.m_damagepoint = 3;
        var body = clown.GetComponent<Rigidbody>();
        // The clown stands still until it touches the Floor, then walks at −2.
        Engine.Step();
        Assert.Equal(0, body.velocity.x);
        Hit(clown, GameObject.Find("Floor"));
        Engine.Step();
        Assert.Equal(-2, body.velocity.x);
        // Two shot contacts use up m_gearhp of 2. Two steps later the Gear child and the capsule
        // are gone, and the body hops at y 4 with x frozen.
        Hit(clown, Shot());
        Hit(clown, Shot());
        body.velocity = Vector3.zero;
        Engine.Step(2);
        Assert.Null(clown.transform.Find("Gear"));
        Assert.Null(clown.GetComponent<CapsuleCollider>());
        Assert.Equal(4, body.velocity.y);
        Assert.Equal(RigidbodyConstraints.FreezePositionX, body.constraints);
        // Contact with the player costs 28 − 3 = 25.
        Hit(clown, Player);
        Assert.Equal(25, State.nomalhp);
        // After the ghost time and 25 more steps, a player or shot contact changes nothing: hp
        // stays 25 and m_gearhp stays 0.
        Player.GetComponent<PlayerAction>().ghostInterval = false;
        Engine.Step(25);
        Hit(clown, Player);
        Hit(clown, Shot());
        Assert.Equal(25, State.nomalhp);
        Assert.Equal(0, gear.m_gearhp);
        // Only a trigger shot hurts the bare clown, taking it from 3 to 2 and removing the Clown
        // child.
        Enter(clown, Shot());
        Engine.Step();
        Assert.Equal(2, gear.m_clownhp);
        Assert.Null(clown.transform.Find("Clown"));
    }

    [Fact]
    public void DrillsFallNearThePlayerEvery1_2SecondsWhileInsideTheSpanAndShotsDestroyThem()
    {
        Load("MetalmanStage");
        var drill = Enemy("Drill", 0);
        var script = drill.AddComponent<Drill>();
        // The prototype's private fields are set through reflection, and it is then deactivated so
        // that only the spawned copies are active.
        Engine.Set(script, "m_hp", 2);
        Engine.Set(script, "m_movePower", 3f);
        Engine.Set(script, "m_fallDown", true);
        Engine.Set(script, "m_damagepoint", 2);
        drill.SetActive(false);
        // The spawner sits at height 10. It works only while the player is between DrillStart at x
        // 5 and DrillEnd at x 20.
        var spawn = Scenes.Make("DrillSpawn", 0, 10).AddComponent<DrillSpawn>();
        spawn.Drill = drill;
        spawn.Player = Player;
        spawn.Startposition = Scenes.Make("DrillStart", 5);
        spawn.Destroyposition = Scenes.Make("DrillEnd", 20);
        // The player is at x 0, outside 5..20, so no drill appears.
        Engine.Step();
        Assert.Null(GameObject.Find("Drill"));
        // At x 10 a drill drops at once and the spawner moves to the player's x.
        Player.transform.position = new Vector3(10, 0);
        Engine.Step();
        var first = Take("Drill")[0];
        Assert.Equal(10, spawn.transform.position.x);
        // After 59 quiet steps the 60th step brings the next drill, somewhere between x 11 and 19.
        Engine.Step(59);
        Assert.Empty(Take("Drill"));
        Engine.Step();
        Assert.InRange(Take("Drill")[0].transform.position.x, 11, 19);
        // Once the player is past the end at x 25, no drill appears for 100 steps.
        Player.transform.position = new Vector3(25, 0);
        Engine.Step(100);
        Assert.Empty(Take("Drill"));
        // The first drill falls at m_movePower, −3, and doubles to −6 inside the Floor trigger.
        Assert.Equal(-3, first.GetComponent<Rigidbody>().velocity.y);
        Enter(first, GameObject.Find("Floor"));
        Engine.Step();
        Assert.Equal(-6, first.GetComponent<Rigidbody>().velocity.y);
        // After it leaves the floor and enters the player, the speed is back to −3 and hp is 28 −
        // 2 = 26.
        first.SendMessage("OnTriggerExit", GameObject.Find("Floor").GetComponent<Collider>());
        Enter(first, Player);
        Engine.Step();
        Assert.Equal(-3, first.GetComponent<Rigidbody>().velocity.y);
        Assert.Equal(26, State.nomalhp);
        Enter(first, Shot());
        Enter(first, Shot());
        Engine.Step();
        Assert.True(first == null);
        // The second drill, renamed by Take, must also be gone within 300 steps.
        Engine.Step(300);
        Assert.True(GameObject.Find("Taken") == null);
    }

    [Fact]
    public void TheSpikeFallsNearThePlayerStopsRisesBackAndHurtsOnOverlap()
    {
        Load("MetalmanStage");
        var spike = Enemy("Toge", 2, 5);
        var toge = spike.AddComponent<TogeFall>();
        toge.damegepoint = 4;
        toge.movePower = 6;
        toge.StartPoint = Scenes.Make("StartPoint", 2, 5);
        toge.StopPoint = Scenes.Make("StopPoint", 2, 1);
        var body = spike.GetComponent<Rigidbody>();
        // The player at x 0 is near the spike at x 2, so it falls at movePower, −6.
        Engine.Step();
        Assert.Equal(-6, body.velocity.y);
        // At StopPoint (y 1) it halts for one step, then rises at 1.
        spike.transform.position = new Vector3(2, 1);
        Engine.Step();
        Assert.Equal(0, body.velocity.y);
        Engine.Step();
        Assert.Equal(1, body.velocity.y);
        // Back at StartPoint it stops, and with the player at x 6 it no longer falls.
        spike.transform.position = new Vector3(2, 5);
        Engine.Step();
        Assert.Equal(0, body.velocity.y);
        Player.transform.position = new Vector3(6, 0);
        Engine.Step();
        Assert.Equal(0, body.velocity.y);
        // OnTriggerStay, not entry, is what hurts: it plays togeSound and costs 28 − 4 = 24.
        spike.SendMessage("OnTriggerStay", Player.GetComponent<Collider>());
        Assert.True(Player.GetComponent<ActionAudio>().togeSound.isPlaying);
        Assert.Equal(24, State.nomalhp);
    }

    [Fact]
    public void TheSpawnerMakesOneEnemyPerVisitBetweenTheCameraEdges()
    {
        Load("MetalmanStage");
        // The inactive prototype is what EnemySpawn copies, so Find("Enemy") sees only active
        // copies.
        var enemy = Scenes.Make("Enemy");
        enemy.AddComponent<Rigidbody>();
        enemy.SetActive(false);
        Scenes.Make("Spawn", 20).AddComponent<EnemySpawn>().m_Enemy = enemy;
        Engine.Step();
        Assert.Null(GameObject.Find("Enemy"));
        // With the player at x 15, five steps bring exactly one copy to the spawner's position
        // (20, 0).
        Player.transform.position = new Vector3(15, 0);
        Engine.Step(5);
        Assert.Equal(new Vector3(20, 0), GameObject.Find("Enemy").transform.position);
        Assert.Single(Take("Enemy"));
        // Leaving to x 40 and coming back counts as a new visit and gives one more copy.
        Player.transform.position = new Vector3(40, 0);
        Engine.Step();
        Assert.Empty(Take("Enemy"));
        Player.transform.position = new Vector3(15, 0);
        Engine.Step(5);
        Assert.Single(Take("Enemy"));
    }

    [Fact]
    public void TheBossWakesJumpsThrowsGearsTakesTwoHpAShotAndItsClearEventShowsTheResult()
    {
        Load("MetalmanStage");
        var boss = GameObject.Find("Metalman");
        var anim = boss.GetComponent<Animator>();
        var audio = Player.GetComponent<ActionAudio>();
        var move = boss.GetComponent<MetalmanMove>();
        Engine.Step();
        Assert.False(anim.GetBool("Start"));
        Player.transform.position = new Vector3(51, 0);
        Engine.Step();
        Assert.True(anim.GetBool("Start") && audio.bossSound.isPlaying);
        Assert.False(audio.stageSound.isPlaying);
        // The jump wait is read from a private field, and the test only bounds it to 100..300.
        float wait = Get<float>(move, "m_jumpIntervalLimit");
        Assert.InRange(wait, 100, 300);
        // The waking step counts as the first frame. With a wait of 150, Jump must turn on after
        // 149 loop steps, which leaves frames at 150.
        int frames = 1;
        for (; !anim.GetBool("Jump"); frames++) Engine.Step();
        Assert.Equal((int)System.Math.Ceiling(wait), frames);
        // From y 5 the rise is 1, 2 or 3.
        boss.transform.position = new Vector3(60, 5);
        Engine.Step(2);
        float rise = boss.GetComponent<Rigidbody>().velocity.y;
        Assert.True(rise == 1 || rise == 2 || rise == 3);
        Engine.Step(19);
        Assert.True(anim.GetBool("Shot"));
        Assert.False(anim.GetBool("Jump"));
        // Shotend is the animation event that throws a Gear at (−9, −5).
        boss.SendMessage("Shotend");
        var gear = GameObject.Find("Gear");
        Assert.Equal(new Vector3(-9, -5), gear.GetComponent<Rigidbody>().velocity);
        Engine.Step(5);
        Assert.Equal(MetalmanMove.JumpState.End, Get<MetalmanMove.JumpState>(move, "jumpState"));
        // Landing at y 0 takes the state from End back to NoJump.
        boss.transform.position = new Vector3(60, 0);
        Engine.Step();
        Assert.Equal(MetalmanMove.JumpState.NoJump, Get<MetalmanMove.JumpState>(move, "jumpState"));
        // The second entry falls inside ghost time, so hp drops only once: 28 − 2 = 26.
        Enter(gear, Player);
        Enter(gear, Player);
        Assert.Equal(26, State.nomalhp);
        Engine.Step(250);
        Assert.True(gear == null);
        Player.GetComponent<PlayerAction>().shotInterval = 1;
        // A shot at x 55 takes two hp, leaving 26, and frees its slot.
        Hit(boss, Shot(55));
        Assert.Equal(26, Get<int>(move, "m_hp"));
        Assert.Equal(0, Player.GetComponent<PlayerAction>().shotInterval);
        // Boss contact then costs 26 − 4 = 22.
        Player.GetComponent<PlayerAction>().ghostInterval = false;
        Hit(boss, Player);
        Assert.Equal(22, State.nomalhp);
        Engine.Set(move, "m_hp", 0);
        Engine.Step();
        Assert.True(anim.GetBool("Delete") && audio.deadSound.isPlaying);
        boss.SendMessage("Clear");
        Assert.True(audio.clearSound.isPlaying);
        Assert.True(Find<Animator>("Canvas").GetBool("Clear"));
    }

    [Fact]
    public void TheStageTrackLoopsAt38_3AndBossDeadAndClearStopTheMusicFirst()
    {
        Load("MetalmanStage");
        var audio = Player.GetComponent<ActionAudio>();
        Assert.True(audio.stageSound.isPlaying);
        // At 38.3 seconds the track restarts near 0 and keeps playing.
        audio.stageSound.time = 38.3f;
        Engine.Step();
        Assert.True(audio.stageSound.isPlaying && audio.stageSound.time < 1);
        // Each cue stops the one before it: Boss stops stage, Dead stops boss, Clear stops dead.
        audio.Boss();
        Assert.False(audio.stageSound.isPlaying);
        Assert.True(audio.bossSound.isPlaying);
        audio.Dead();
        Assert.False(audio.bossSound.isPlaying);
        Assert.True(audio.deadSound.isPlaying);
        audio.Clear();
        Assert.False(audio.deadSound.isPlaying);
        Assert.True(audio.clearSound.isPlaying);
    }
}
