// Plays the engine's part: loads the game's world, starts a host whose local client connects, then acts as a player would.
using System;
using FMODUnity;
using Mirror;
using UnityEngine;

// Builds the scene, starts the host and connects its local client before any action is sent.
// Placement order gives the machines ids 1 (elevator), 2 (terminal), 3 (gate) and 4 (conveyor).
var world = World.Start();
// connections[0] is the host's own local client, so both flags describe one link, seen from each
// end.
Console.WriteLine($"Host started; client authenticated on the host: {NetworkServer.connections[0].isAuthenticated}, on the client: {NetworkClient.connection.isAuthenticated}");

// The action goes through NetworkClient to ClientActionManager's host handler. The handler
// broadcasts the action's info to clients only when ProcessOnHost returns true.
ClientActionManager.current.SendNetworkAction(new ActivateMachineAction { info = new ActivateMachineInfo { machineId = world.terminal.machineId } });
Console.WriteLine($"ActivateMachineAction: production terminal activated: {world.terminal.activated}");

// A local function, so every step below shares one send path.
void Send(NetworkAction action) => ClientActionManager.current.SendNetworkAction(action);

// Names the elevator and the gate, but the printed flag is PowerManager's single power state.
Send(new ActivatePowerAction { info = new ActivatePowerInfo { machineIDs = new[] { world.elevator.machineId, world.gate.machineId } } });
Console.WriteLine($"ActivatePowerAction: power on: {world.power.powerOn}");

// Two locations ask for two assemblers. Recipe id 10 is the one recipe World put into
// GameplayData.Recipes.
var build = new BuildWithRecipeInfo { recipe = world.recipe.uniqueId, BuildLocations = new[] { new Vector3(1, 0, 0), new Vector3(2, 0, 0) } };
Send(new BuildWithRecipeAction { info = build });
// The ids are read back from this same info object, which MachineManager.Build fills in as it
// places each machine.
Console.WriteLine($"BuildWithRecipeAction: assemblers {string.Join(", ", build.machineIDs)} built, set to recipe {((AssemblerInstance)world.machines.GetMachine(build.machineIDs[0])).recipe.uniqueId}");

var slots = world.players[0].GetComponent<NetworkedPlayer>().networkInventory.mainSlots;
var conveyors = new ConveyorBuildInfo { networkedPlayer = world.players[0].GetComponent<NetworkedPlayer>(), BuildLocations = new[] { new Vector3(3, 0, 0) } };
// The cost is 4 of resource id 1. The player starts with 5 iron in slot 0 and 3 in slot 7, 8 in
// all, so the printout shows which stacks paid.
Send(new ConveyorBuildAction { resourceCostID = world.iron.uniqueId, resourceCostAmount = 4, info = conveyors });
Console.WriteLine($"ConveyorBuildAction: conveyor {conveyors.machineIDs[0]} built for 4 iron; iron left in slot 0: {slots.GetSlot(0).Quantity}, in slot 7: {slots.GetSlot(7).Quantity}");

// Conveyor id 4 matches no nexus instance id (the only nexus is 100), so this ref's index is -1.
// "Iron" is the one filter name World unlocked.
ChangeFilterAction.SendSetFilterNetworkAction(new GenericMachineInstanceRef(world.conveyor.machineId, MachineTypeEnum.Conveyor), world.iron.uniqueId);
Console.WriteLine($"ChangeFilterAction: conveyor {world.conveyor.machineId} filters {world.conveyor.GetComponent<ConveyorConfigurable>().filterResource.resourceName}");

// World.Start cleared the one-shot list, so the count covers only sounds asked for since then.
Send(new CheatAction { info = new CheatInfo { cheatCode = CheatInfo.ECheatCode.GiveAllScans } });
Console.WriteLine($"CheatAction: sound asked for {RuntimeManager.PlayedOneShots.Count} time(s); resources scanned: {GameManager.Instance.playerCrafting.scannedResources.Count}");

Send(new CheatUpgradeAction { info = new CheatUpgradeInfo { machineId = world.terminal.machineId } });
Console.WriteLine($"CheatUpgradeAction: production terminal state {world.terminal.Config.CurrentState}");

Send(new CompleteRepairElevatorAction { info = new CompleteRepairElevatorInfo { machineId = world.elevator.machineId } });
Console.WriteLine($"CompleteRepairElevatorAction: elevator {world.elevator.Config.CurrentState}, active: {world.elevator.Config.ElevatorActive}");

Send(new CompleteResourceGateAction { info = new CompleteResourceGateInfo { machineId = world.gate.machineId } });
Console.WriteLine($"CompleteResourceGateAction: gate {world.gate.Config.CurrentState}");

// The printout reads the local player's PlayerCrafting, which World.Start made GameManager's
// playerCrafting.
Send(new CraftAction { info = new CraftInfo { newCraftingQueue = new[] { new QueuedCraftable.ResCount { resID = world.iron.uniqueId, count = 2 } }, _curTimer = 1.5f } });
Console.WriteLine($"CraftAction: local crafting queue holds {GameManager.Instance.playerCrafting.craftingQueue[0].count} x resource {GameManager.Instance.playerCrafting.craftingQueue[0].resID}, timer {GameManager.Instance.playerCrafting._curTimer}");

var screen = world.disconnectScreen;
// Set on the host before the link drops. HostClientTransition.OnReconnectState overwrites it with
// whatever code a reconnecting client sends, which the retry printout shows.
HostClientTransition.Instance.ReconnectionCode = "RECONNECT-7F3A";
// Triggers GameManager.OnClientDisconnected. World.Start reset ReturningToMainMenuFromRunningGame
// to false, so the disconnect screen is opened.
NetworkClient.Disconnect();
Console.WriteLine($"Connection lost: disconnect screen open: {world.ui.openMenus.Contains(screen)}, retry shown: {screen.retryButton.gameObject.activeSelf}");
screen.retryButton.onClick.Invoke();
Console.WriteLine($"Retry: client reconnected and authenticated: {NetworkClient.connection.isAuthenticated}; host got code {HostClientTransition.Instance.ReconnectionCode}; reconnecting shown: {screen.showWhenReconnecting.activeSelf}");
// Steps a quarter second per frame while a client connection exists. World gave the screen a
// one-second TimeoutSeconds.
while (NetworkClient.connection != null)
{
    EngineLoop.Frame(0.25f);
    Console.WriteLine($"Countdown: {screen.reconnectCountdown.text}");
}
// A null ClientDataManager code prints as "cleared".
Console.WriteLine($"Countdown over: reconnecting shown: {screen.showWhenReconnecting.activeSelf}, code: {ClientDataManager.ReconnectionCode ?? "cleared"}, client connected: {NetworkClient.connection != null}");
screen.mainMenuButton.onClick.Invoke();
Console.WriteLine($"Main menu: open menus: {world.ui.openMenus.Count}, returning to main menu: {GameInitializer.ReturningToMainMenuFromRunningGame}");

// The data's own checks read these values: 15 PointsToWin, 10 PointsGainedFromNexus and 3
// PointsStolenShooting. At 0.25 s per frame, the 0.5 s countdown ends on its second frame.
var loot = new MultiplayerGameLoot { DisplayName = "Loot Nexus", ReadyStateDuration = 5f, StartGameCountdown = 0.5f, PointsToWin = 15, PointsGainedFromNexus = 10, TimeToLootNexus = 1f, TimeToRespawnNexusLoot = 2f, PointsStolenShooting = 3 };
var game = world.multiplayer;
var players = GameManager.Instance.GameState.Players;
Console.WriteLine($"Loot Nexus game created: {game.CreateGame(loot, out _)}");
// Both of the two players are marked ready. The ready set ignores a repeated index.
game.SetPlayerReady(0);
game.SetPlayerReady(1);
// Moves Red onto the only nexus, at (20, 0, 0), whose TempData trigger extent is 2.
players[0].bounds.center = world.gameplay.allNexuses[0].instance.WorldPosition;
// Runs at most 100 frames of 0.25 s, which is 25 seconds, and stops early once the state is Ended.
for (var frame = 0; frame < 100 && game.State != MultiplayerGameManager.EState.Ended; frame++)
{
    EngineLoop.Frame(0.25f);
    if (frame == 10)
    {
        // Blue (index 1) hits Red (index 0). OnShotHitPlayer ignores the hit unless the game is
        // already Running by frame 10.
        game.OnShotHitPlayer(new ShootInfo { shooterIndex = 1, targetIndex = 0 });
        Console.WriteLine($"Blue shoots Red: Red has {players[0].teamData.PointsLootNexus} points, Blue {players[1].teamData.PointsLootNexus}");
    }
}
Console.WriteLine($"Loot Nexus over: {game.Result}, winning team {game.WinningTeam}; Red {players[0].teamData.PointsLootNexus} points, Blue {players[1].teamData.PointsLootNexus}");
