/*
 * Tests drive the Title and StageMenyu scenes through the EngineTest helpers. Each test loads a
 * scene, finds its components and reads or writes their private fields with Get and Set. It then
 * feeds input with Tap or Press, advances frames with Step, and asserts on animator bools,
 * AudioSource playback and the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TitleTests : EngineTest
{
    [Fact]
    public void KeysSkipThenJumpAndTheOpeningsEndOpensTheDifficultyPanelOnce()
    {
        Load("Title");
        var title = GameObject.Find("Title");
        var anim = title.GetComponent<Animator>();
        // The first key sets only Skip. JumpGo stays false until the second key, so the order of
        // these taps matters.
        Engine.Tap(KeyCode.Space);
        Assert.True(anim.GetBool("Skip"));
        Assert.False(anim.GetBool("JumpGo"));
        Engine.Tap(KeyCode.F);
        Assert.True(anim.GetBool("JumpGo"));
        title.GetComponent<IntroSkip>().StageSelect = true;
        Engine.Step();
        Assert.NotNull(GameObject.Find("DifficultSet"));
        Assert.True(Get<AudioSource>(title.GetComponent<TitleSoundsPlay>(), "difficultSound").isPlaying);
        Assert.Equal("Nomal", Engine.focused.name);
        // Clearing focus and stepping again checks that the panel doesn't take focus back every
        // frame, so it opens once.
        Engine.focused = null;
        Engine.Step();
        Assert.Null(Engine.focused);
        title.GetComponent<IntroSkip>().SceneLoop = true;
        Engine.Step();
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        // Unity's overloaded equality makes a destroyed object compare equal to null, so the old
        // Title was destroyed on reload while a new one exists.
        Assert.True(title == null);
        Assert.NotNull(GameObject.Find("Title"));
        Engine.Step();
        // After one more frame, only one State-tagged object remains, so the reload doesn't leave
        // a duplicate.
        Assert.Single(GameObject.FindGameObjectsWithTag("State"));
    }

    [Fact]
    public void TitleMusicRunsIntoTitleJumpLoopAndJumpThenDifficultLoopsAt12_7()
    {
        Load("Title");
        var sounds = Find<TitleSoundsPlay>("Title");
        AudioSource intro = Get<AudioSource>(sounds, "introSound"), title = Get<AudioSource>(sounds, "titleSound");
        AudioSource jump = Get<AudioSource>(sounds, "jumpSound"), difficult = Get<AudioSource>(sounds, "difficultSound");
        sounds.intro = true;
        Engine.Step();
        Assert.True(intro.isPlaying);
        sounds.intro = false;
        sounds.title = true;
        Engine.Step();
        Assert.False(intro.isPlaying);
        Assert.True(title.isPlaying);
        // Moving the title track to 43 seconds must raise JumpLoop on the very next frame.
        title.time = 43;
        Engine.Step();
        Assert.True(Find<Animator>("Title").GetBool("JumpLoop"));
        sounds.title = false;
        sounds.Jump = true;
        // Forty frames are allowed for the switch from the title track to the jump track.
        Engine.Step(40);
        Assert.False(title.isPlaying);
        Assert.True(jump.isPlaying);
        sounds.Difficult();
        // Calling Difficult must clear the Jump flag itself.
        Assert.False(sounds.Jump);
        difficult.time = 12.7f;
        Engine.Step();
        Assert.True(difficult.isPlaying && difficult.time < 1);
    }

    [Fact]
    public void NomalLoadsStageMenyuAndCheatGivesLivesAndTenfoldHp()
    {
        Load("Title");
        Find<IntroSkip>("Title").Nomal();
        Engine.Step();
        Assert.Equal("StageMenyu", SceneManager.GetActiveScene().name);
        Load("Title");
        // State is captured before Cheat, and the same object is checked after the scene load, so
        // it must survive the load.
        var state = State;
        Find<IntroSkip>("Title").Cheat();
        Engine.Step();
        Assert.Equal("StageMenyu", SceneManager.GetActiveScene().name);
        Assert.Equal(99, state.life);
        Assert.Equal(280, state.nomalhp);
        Assert.Equal(280, state.m_hptaihi);
    }

    [Fact]
    public void StageSelectNeedsTheFlagPlaysTheSelectSoundThenSetsTheEnemyBoolAndLoadsItsStage()
    {
        Load("StageMenyu");
        Assert.Equal("Button5", Engine.focused.name);
        var state = State;
        var button = Find<StageSelectButton>("StageSelect");
        var sound = Find<StageSelectSound>("StageSelect");
        // With no stage flag set, the button does nothing: there is no Select and no tag.
        button.BubblemanBottun();
        Assert.False(button.anim.GetBool("Select"));
        Assert.Null(button.EnemyTag);
        state.Airstage = true;
        button.AirmanBottun();
        // The flag alone isn't enough. The button acts only while Joystick1Button0 is held.
        Assert.Null(button.EnemyTag);
        Engine.Press(KeyCode.Joystick1Button0);
        button.AirmanBottun();
        Assert.Equal("Metal", button.EnemyTag);
        Assert.True(button.anim.GetBool("Select"));
        Assert.False(sound.stageSound.isPlaying);
        Assert.True(sound.selectSound.isPlaying);
        // The Metal bool must still be false after 45 frames and true after 55.
        Engine.Step(45);
        Assert.False(button.anim.GetBool("Metal"));
        Engine.Step(10);
        Assert.True(button.anim.GetBool("Metal"));
        Assert.False(sound.selectSound.isPlaying);
        Assert.True(sound.enemySound.isPlaying);
        button.transition = true;
        Engine.Step();
        Assert.Equal("MetalmanStage", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuTrackLoopsUntilSelectAndOnlyStageSelectSound1PlaysMovesAfterIt()
    {
        Load("StageMenyu");
        var sound = Find<StageSelectSound>("StageSelect");
        // This builds a second selector by hand and gives it clips through the Set helper, so both
        // sound components run side by side.
        var other = Scenes.Make("StageSelect1");
        other.AddComponent<Animator>();
        other.AddComponent<StageSelectButton>();
        var sound1 = other.AddComponent<StageSelectSound1>();
        Engine.Set(sound1, "bgmStageAudioClip", Scenes.Clip(20));
        Engine.Set(sound1, "MoveAudioClip", Scenes.Clip(0.2f));
        Engine.Step();
        Assert.True(sound.stageSound.isPlaying && sound1.stageSound.isPlaying);
        sound.stageSound.time = sound1.stageSound.time = 12;
        Engine.Step();
        // Both tracks set to 12 seconds must be back between 1.4 and 1.5 seconds after one frame.
        Assert.InRange(sound.stageSound.time, 1.4f, 1.5f);
        Assert.InRange(sound1.stageSound.time, 1.4f, 1.5f);
        sound.stageSound.Stop();
        Engine.Step();
        // While Select is false, a stopped stage track is restarted on the next frame.
        Assert.True(sound.stageSound.isPlaying);
        Engine.Tap(KeyCode.RightArrow);
        Assert.True(sound.moveSound.isPlaying && sound1.moveSound.isPlaying);
        Engine.Step(20);
        sound.anim.SetBool("Select", true);
        sound1.anim.SetBool("Select", true);
        sound.stageSound.Stop();
        Engine.Tap(KeyCode.LeftArrow);
        // Once Select is set, the track stays stopped and only StageSelectSound1 still plays its
        // move sound.
        Assert.False(sound.stageSound.isPlaying);
        Assert.False(sound.moveSound.isPlaying);
        Assert.True(sound1.moveSound.isPlaying);
    }
}
