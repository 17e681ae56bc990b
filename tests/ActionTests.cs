/*
 * Runs network actions end to end: a test sends each action through ClientActionManager, then
 * asserts its effects on machines, inventories, power and crafting. xUnit creates a new
 * ActionTests for every test, so World.Start runs again before each one. Parallel runs are
 * disabled because the tests share static state such as NetworkServer, NetworkClient, the FMOD
 * stub's sound list and GameManager.Instance. Client-side replays go through AsRemoteClient, which
 * makes the server flag read false while they run.
 */
using System;
using FMODUnity;
using Mirror;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ActionTests
{
    readonly World world = World.Start();

    static void Send(NetworkAction action) => ClientActionManager.current.SendNetworkAction(action);

    /// <summary>Runs a client's part as a client that is not the host would.</summary>
    static void AsRemoteClient(Action clientPart)
    {
        // An info's isServer reads NetworkServer.active, so code run here sees a non-host; the
        // finally restores the flag even if the client part throws, so later asserts run on the
        // host side.
        NetworkServer.active = false;
        try { clientPart(); }
        finally { NetworkServer.active = true; }
    }

    [Fact]
    public void ConnectingClientIsAuthenticatedAndAnUnauthenticatedOneIsRefused()
    {
        // After World.Start, both ends of the first connection are authenticated.
        Assert.True(NetworkServer.connections[0].isAuthenticated);
        Assert.True(NetworkClient.connection.isAuthenticated);

        var serverAuthentications = 0;
        // Swapping in a counter shows that a second StartClient triggers server authentication
        // exactly once.
        world.network.authenticator.OnServerAuthenticated = conn => serverAuthentications++;
        world.network.StartClient();
        Assert.Equal(1, serverAuthentications);

        NetworkServer.connections[0].isAuthenticated = false;
        // The action must be refused at the host, leaving the terminal inactive.
        Send(new ActivateMachineAction { info = new ActivateMachineInfo { machineId = world.terminal.machineId } });
        Assert.False(world.terminal.activated);
    }

    [Fact]
    public void ActivateMachineActionActivatesTheMachineAndAFailingClientHasTheHostDeactivateIt()
    {
        var info = new ActivateMachineInfo { machineId = world.terminal.machineId };
        Send(new ActivateMachineAction { info = info });
        Assert.True(world.terminal.activated);

        // With the terminal's object inactive, replaying the info as a remote client must end with
        // the machine deactivated again.
        world.terminal.gameObject.SetActive(false);
        AsRemoteClient(info.ProcessOnClient);
        Assert.False(world.terminal.activated);
    }

    [Fact]
    public void ActivatePowerActionNeedsEveryListedMachine()
    {
        // Power turns on only when every listed id passes the host's check: id 999 fails, and the
        // gate's id succeeds.
        Send(new ActivatePowerAction { info = new ActivatePowerInfo { machineIDs = new[] { 999u } } });
        Assert.False(world.power.powerOn);

        Send(new ActivatePowerAction { info = new ActivatePowerInfo { machineIDs = new[] { world.gate.machineId } } });
        Assert.True(world.power.powerOn);
        // A client replay that fails on id 999 turns power back off, undoing the host's result.
        AsRemoteClient(new ActivatePowerInfo { machineIDs = new[] { 999u } }.ProcessOnClient);
        Assert.False(world.power.powerOn);
    }

    [Fact]
    public void BuildWithRecipeActionBuildsOneAssemblerPerLocation()
    {
        var info = new BuildWithRecipeInfo { recipe = world.recipe.uniqueId, prefabId = 3, rotation = 90f, BuildLocations = new[] { Vector3.zero, Vector3.one } };
        var action = new BuildWithRecipeAction { resourceCostAmount = 3, info = info };
        // Two locations give two new machine ids, each an assembler bound to the same recipe
        // asset.
        Send(action);
        Assert.Equal(2, info.machineIDs.Length);
        Assert.All(info.machineIDs, id => Assert.Same(world.recipe, ((AssemblerInstance)world.machines.GetMachine(id)).recipe));
        // Usage counts the validated machines: a cost of 3 times 2 machines gives 6.
        Assert.Equal(6, action.GetResourceUsageForValidatedMachines(info));
        Assert.Equal(2, action.GetNumValidMachineIDs(info));
        // Clone uses MemberwiseClone, so the subclass fields prefabId, rotation and recipe are
        // copied too.
        var clone = (BuildWithRecipeInfo)info.Clone();
        Assert.Equal((3, 90f, info.recipe), (clone.prefabId, clone.rotation, clone.recipe));

        var machineCount = world.machines.machines.Count;
        // Recipe id 999 builds nothing: the machine count stays the same.
        Send(new BuildWithRecipeAction { info = new BuildWithRecipeInfo { recipe = 999, BuildLocations = new[] { Vector3.zero } } });
        Assert.Equal(machineCount, world.machines.machines.Count);

        // With Recipes emptied, replaying the info as a remote client must remove both machines it
        // built.
        world.gameplay.Recipes.Clear();
        AsRemoteClient(info.ProcessOnClient);
        Assert.Null(world.machines.GetMachine(info.machineIDs[0]));
        Assert.Null(world.machines.GetMachine(info.machineIDs[1]));
    }

    [Fact]
    public void ConveyorBuildActionTakesItsCostLastSlotFirstOrBuildsNothing()
    {
        // The counts, unchanged after the refused send, show the starting stock: 5 in slot 0 and 3
        // in slot 7, 8 in all.
        var player = world.players[0].GetComponent<NetworkedPlayer>();
        var slots = player.networkInventory.mainSlots;
        ConveyorBuildAction Conveyor(int cost, bool cheating = false) => new ConveyorBuildAction
        {
            resourceCostID = world.iron.uniqueId, resourceCostAmount = cost,
            info = new ConveyorBuildInfo { networkedPlayer = player, isCheating = cheating, BuildLocations = new[] { Vector3.one } },
        };

        // A cost of 9 exceeds the 8 held, so nothing is built, machineIDs stays null and no slot
        // changes.
        var tooExpensive = Conveyor(9);
        Send(tooExpensive);
        Assert.Null(tooExpensive.info.machineIDs);
        Assert.Equal((5, 3), (slots.GetSlot(0).Quantity, slots.GetSlot(7).Quantity));

        // A cost of 4 is paid from the last slot first: slot 7 gives its 3 and is cleared to
        // resource id 0, then slot 0 gives 1, leaving 4.
        var paid = Conveyor(4);
        Send(paid);
        Assert.IsType<ConveyorInstance>(world.machines.GetMachine(paid.info.machineIDs[0]));
        Assert.Equal((4, 0), (slots.GetSlot(0).Quantity, slots.GetSlot(7).Quantity));
        Assert.Equal(0, slots.GetSlot(7).ResourceId);
        Assert.Equal(0, paid.GetResourceUsageForValidatedMachines(paid.info));

        // A cheating build still places one machine but takes nothing from slot 0.
        var cheat = Conveyor(4, cheating: true);
        Send(cheat);
        Assert.Single(cheat.info.machineIDs);
        Assert.Equal(4, slots.GetSlot(0).Quantity);

        // Called directly with actuallyTake, a non-host check also takes the cost: 3 from slot 0
        // leaves 1.
        Assert.True(Conveyor(3).CheckForResources(player, isHost: false, cheating: false, actuallyTake: true));
        Assert.Equal(1, slots.GetSlot(0).Quantity);
    }

    [Fact]
    public void ChangeFilterActionSetsOnlyAnUnlockedKnownFilter()
    {
        var conveyorRef = new GenericMachineInstanceRef(world.conveyor.machineId, MachineTypeEnum.Conveyor);
        var filter = world.conveyor.GetComponent<ConveyorConfigurable>();
        // Copper and id 999 must both leave the filter null; only iron sets it, to that same
        // asset.
        ChangeFilterAction.SendSetFilterNetworkAction(conveyorRef, world.copper.uniqueId);
        ChangeFilterAction.SendSetFilterNetworkAction(conveyorRef, 999);
        Assert.Null(filter.filterResource);

        ChangeFilterAction.SendSetFilterNetworkAction(conveyorRef, world.iron.uniqueId);
        Assert.Same(world.iron, filter.filterResource);
    }

    [Fact]
    public void ChangeFilterMachineInventoryChangesClearTheConveyorsAssembler()
    {
        var slots = ((IItemContainer)world.conveyor.GetComponent<AssemblerInstance>()).Inventory.mainSlots;
        slots.SetSlot(2, world.iron.uniqueId, 6);
        var action = new ChangeFilterAction { info = new ChangeFilterInfo { machineID = world.conveyor.machineId, machineType = MachineTypeEnum.Conveyor } };
        // Just computing the changes empties the assembler; the 6 iron in slot 2 come back as one
        // change of -6 for slot 2.
        var change = action.GetMachineInventoryChanges()[world.conveyor.machineId];
        Assert.False(slots.HasAnyItems());
        Assert.Equal(new[] { new NetworkInventorySlot(-6, 2) }, change.changes);

        // A conveyor with no assembler and a missing id both give an empty dictionary rather than
        // null.
        var noAssembler = world.machines.Place<ConveyorInstance>(Vector3.zero);
        Assert.Empty(new ChangeFilterAction { info = new ChangeFilterInfo { machineID = noAssembler.machineId, machineType = MachineTypeEnum.Conveyor } }.GetMachineInventoryChanges());
        Assert.Empty(new ChangeFilterAction { info = new ChangeFilterInfo { machineID = 999, machineType = MachineTypeEnum.Conveyor } }.GetMachineInventoryChanges());
    }

    [Fact]
    public void ReassigningAnAssemblerRemovesOnlyWhatTheNewSchematicCannotUse()
    {
        var assembler = world.conveyor.GetComponent<AssemblerInstance>();
        var slots = ((IItemContainer)assembler).Inventory.mainSlots;
        slots.SetSlot(0, world.copper.uniqueId, 4);
        slots.SetSlot(2, world.iron.uniqueId, 6);
        slots.SetSlot(3, world.iron.uniqueId, 1);
        var info = new ChangeFilterInfo();

        // When reassigning to iron, the peek reports one entry, 1 iron, and leaves slot 3
        // untouched.
        var (peeked, _) = info.ClearInvalidAssemblerInventoryForReassignment(ref assembler, world.iron.uniqueId, peekOnly: true);
        Assert.Equal((world.iron.uniqueId, 1), (Assert.Single(peeked).resId, peeked[0].quantity));
        Assert.Equal(1, slots.GetSlot(3).Quantity);

        // The real call empties only slot 3; the 4 copper in slot 0 and the 6 iron in slot 2
        // remain.
        info.ClearInvalidAssemblerInventoryForReassignment(ref assembler, world.iron.uniqueId);
        Assert.Equal((4, 6, 0), (slots.GetSlot(0).Quantity, slots.GetSlot(2).Quantity, slots.GetSlot(3).Quantity));
    }

    [Fact]
    public void CheatActionGiveAllScansPlaysItsSoundOnceAndGivesEveryScan()
    {
        // Expects one recorded one-shot sound and the scanned ids 1 and 2 on GameManager's
        // PlayerCrafting.
        Send(new CheatAction { info = new CheatInfo { cheatCode = CheatInfo.ECheatCode.GiveAllScans } });
        Assert.Single(RuntimeManager.PlayedOneShots);
        Assert.Equal(new[] { 1, 2 }, GameManager.Instance.playerCrafting.scannedResources);
    }

    [Fact]
    public void CheatUpgradeActionRaisesEachMachineOneState()
    {
        // Each machine gets its own upgrade and moves one state: the elevator from Broken to
        // Unlocked and active, the terminal from 0 to 1, the gate from Locked to Unlocked.
        foreach (var machine in new MachineInstance[] { world.elevator, world.terminal, world.gate })
            Send(new CheatUpgradeAction { info = new CheatUpgradeInfo { machineId = machine.machineId } });
        Assert.Equal(RepairableElevatorConfig.EState.Unlocked, world.elevator.Config.CurrentState);
        Assert.True(world.elevator.Config.ElevatorActive);
        Assert.Equal(1, world.terminal.Config.CurrentState);
        Assert.Equal(ResourceGateConfig.EState.Unlocked, world.gate.Config.CurrentState);
    }

    [Fact]
    public void CompleteRepairElevatorActionUnlocksAndActivatesTheElevator()
    {
        // Completing the repair both unlocks the elevator and sets ElevatorActive.
        Send(new CompleteRepairElevatorAction { info = new CompleteRepairElevatorInfo { machineId = world.elevator.machineId } });
        Assert.Equal(RepairableElevatorConfig.EState.Unlocked, world.elevator.Config.CurrentState);
        Assert.True(world.elevator.Config.ElevatorActive);
    }

    [Fact]
    public void CompleteResourceGateActionUnlocksTheGate()
    {
        Send(new CompleteResourceGateAction { info = new CompleteResourceGateInfo { machineId = world.gate.machineId } });
        Assert.Equal(ResourceGateConfig.EState.Unlocked, world.gate.Config.CurrentState);
    }

    [Fact]
    public void CraftActionSetsTheSendersCraftingQueueAndTimer()
    {
        var queue = new[] { new QueuedCraftable.ResCount { resID = 1, count = 2 } };
        // The host's own action reaches GameManager's PlayerCrafting, keeping the very same queue
        // array and the timer.
        Send(new CraftAction { info = new CraftInfo { newCraftingQueue = queue, _curTimer = 1.5f } });
        Assert.Same(queue, GameManager.Instance.playerCrafting.craftingQueue);
        Assert.Equal(1.5f, GameManager.Instance.playerCrafting._curTimer);

        // An identity on players[1]'s object makes that player the sender for the direct host call
        // below.
        var remote = new NetworkConnectionToClient { identity = world.players[1].gameObject.AddComponent<NetworkIdentity>() };
        var remoteQueue = new[] { new QueuedCraftable.ResCount { resID = 2, count = 5 } };
        // Calling OnHostReceiveAction directly bypasses NetworkClient; the queue goes to
        // players[1], and the host's own queue and timer stay as they were.
        ClientActionManager.current.OnHostReceiveAction(remote, new CraftAction { info = new CraftInfo { newCraftingQueue = remoteQueue, _curTimer = 4f } });
        Assert.Same(remoteQueue, world.players[1].GetComponent<PlayerCrafting>().craftingQueue);
        Assert.Same(queue, GameManager.Instance.playerCrafting.craftingQueue);
        Assert.Equal(1.5f, GameManager.Instance.playerCrafting._curTimer);
        // On a non-host client, the info sets the local GameManager crafting queue.
        AsRemoteClient(new CraftInfo { newCraftingQueue = remoteQueue }.ProcessOnClient);
        Assert.Same(remoteQueue, GameManager.Instance.playerCrafting.craftingQueue);
    }
}
