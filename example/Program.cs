// Plays the engine's part: loads the game's world, starts a host whose local client connects, then acts as a player would.
using System;
using Mirror;

var world = World.Start();
Console.WriteLine($"Host started; client authenticated on the host: {NetworkServer.connections[0].isAuthenticated}, on the client: {NetworkClient.connection.isAuthenticated}");

ClientActionManager.current.SendNetworkAction(new ActivateMachineAction { info = new ActivateMachineInfo { machineId = world.terminal.machineId } });
Console.WriteLine($"ActivateMachineAction: production terminal activated: {world.terminal.activated}");
