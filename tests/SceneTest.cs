using UnityEngine;
using Xunit;

// The scripts share the engine's world and static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an unloaded world and a fresh objective count.
public abstract class SceneTest
{
    protected SceneTest()
    {
        EngineHost.Reset();
        ObjectivesManager.objectiveCounter = 0;
        ObjectivesManager.levelFailed = false;
        GameConstants.rotationSide = 2;
    }
}
