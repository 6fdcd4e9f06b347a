using UnityEngine;
using Xunit;

public class StageTests : EngineTest
{
    [Fact]
    public void PauseStopsTimeAndPhysicsStepsUntilTPressedAgain()
    {
        Load("MetalmanStage");
        Scenes.Make("Pause").AddComponent<TimeStop>();
        Engine.Step(20);
        Tap(KeyCode.T);
        Assert.Equal(0, Time.timeScale);
        Engine.Press(KeyCode.F);
        Engine.Step(30);
        Assert.Null(GameObject.FindGameObjectWithTag("Baster"));
        Tap(KeyCode.T);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Baster"));
    }
}
