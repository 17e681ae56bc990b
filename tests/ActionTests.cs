using Mirror;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ActionTests
{
    [Fact]
    public void ActivateMachineActionActivatesTheMachine()
    {
        var world = World.Start();
        ClientActionManager.current.SendNetworkAction(new ActivateMachineAction { info = new ActivateMachineInfo { machineId = world.terminal.machineId } });
        Assert.True(world.terminal.activated);
    }
}
