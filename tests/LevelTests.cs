using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    readonly Level level = new Level();

    public LevelTests() => EngineHost.Frame();

    [Fact]
    public void PlaneThroughRingCountsItAndShowsTheNext()
    {
        var stranger = Level.Make("Stranger", level.root).AddComponent<BoxCollider>();
        level.ring[0].SendMessage("OnTriggerEnter", stranger);
        Assert.True(level.ring[0].activeSelf);
        Assert.Equal(0, ObjectivesManager.objectiveCounter);

        level.Enter(level.ring[0]);
        Assert.True(level.soundManager.ringSound.isPlaying);
        Assert.Equal(1, ObjectivesManager.objectiveCounter);
        Assert.False(level.ring[0].activeSelf);
        Assert.True(level.ring[1].activeSelf);
    }
}
