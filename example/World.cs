// What the game's scene would hold, made as the engine would when it loads the game, then a started
// host whose local client connects. The example and the tests build their world with it.
using FMODUnity;
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class World
{
    public NetworkManager network;
    public MachineManager machines;
    public PowerManager power;
    public UIManager ui;
    public GameplayData gameplay;
    public MultiplayerGameManager multiplayer;
    public ResourceInfo iron, copper;
    public SchematicsRecipeData recipe;
    public PlayerController[] players;
    public RepairableElevatorInstance elevator;
    public ProductionTerminalInstance terminal;
    public ResourceGateInstance gate;
    public ConveyorInstance conveyor;
    public DisconnectScreen disconnectScreen;

    public static World Start()
    {
        // Starts from a new scene. The three resets below clear static values that a scene change
        // does not touch, so repeated calls begin alike.
        EngineLoop.NewScene();
        RuntimeManager.PlayedOneShots.Clear();
        ConveyorConfigData.unlockedFilters.Clear();
        GameInitializer.ReturningToMainMenuFromRunningGame = false;
        var world = new World();
        // One object carries every manager. Each Awake sets a static instance that later lines
        // rely on, such as GameManager.Instance inside AddPlayer.
        var game = new GameObject();
        world.network = game.AddComponent<NetworkManager>();
        // The authenticator must be set before StartHost.
        world.network.authenticator = game.AddComponent<FakeNetworkAuthenticator>();
        game.AddComponent<GameManager>().NetworkManager = world.network;
        game.AddComponent<ClientActionManager>();
        game.AddComponent<FMODOneShotEvents>();
        game.AddComponent<HostClientTransition>();
        world.machines = game.AddComponent<MachineManager>();
        world.power = game.AddComponent<PowerManager>();
        world.ui = game.AddComponent<UIManager>();
        world.multiplayer = game.AddComponent<MultiplayerGameManager>();
        world.gameplay = game.AddComponent<GameplayData>();

        // Iron is resource id 1 and copper is id 2.
        world.iron = new ResourceInfo { uniqueId = 1, resourceName = "Iron" };
        world.copper = new ResourceInfo { uniqueId = 2, resourceName = "Copper" };
        game.AddComponent<FilterManager>().resourceDatabase.resources.AddRange(new[] { world.iron, world.copper });
        // The filter is unlocked by resource name, so it must equal iron's resourceName. Copper
        // stays locked.
        ConveyorConfigData.unlockedFilters.Add("Iron");
        // Recipe id 10 yields iron and lists copper under SchematicResources.
        world.recipe = new SchematicsRecipeData { uniqueId = 10 };
        world.recipe.RecipeResults.Add(new SchematicsRecipeData.ResourceAmount { result = world.iron });
        world.recipe.SchematicResources.Add(new SchematicsRecipeData.ResourceAmount { result = world.copper });
        world.gameplay.Recipes.Add(world.recipe);

        // The order fixes the indexes: Red is player 0 and Blue is player 1, and ShootInfo and
        // readiness use these indexes.
        world.players = new[] { world.AddPlayer(EMultiplayerTeam.Red), world.AddPlayer(EMultiplayerTeam.Blue) };
        PlayerController.LocalInstance = world.players[0];
        GameManager.Instance.playerCrafting = world.players[0].GetComponent<PlayerCrafting>();
        // The local player holds 8 iron, split 5 in slot 0 and 3 in slot 7.
        world.players[0].GetComponent<NetworkedPlayer>().networkInventory.mainSlots.SetSlot(0, world.iron.uniqueId, 5);
        world.players[0].GetComponent<NetworkedPlayer>().networkInventory.mainSlots.SetSlot(7, world.iron.uniqueId, 3);

        // nextMachineId starts at 1, so these four machines get ids 1 to 4 in this order.
        world.elevator = world.machines.Place<RepairableElevatorInstance>(new Vector3(0, 0, 5));
        world.terminal = world.machines.Place<ProductionTerminalInstance>(new Vector3(0, 0, 10));
        world.gate = world.machines.Place<ResourceGateInstance>(new Vector3(0, 0, 15));
        world.conveyor = world.machines.Place<ConveyorInstance>(new Vector3(5, 0, 0));
        // This extra component is not registered through Place, so GetMachine(4) still returns the
        // ConveyorInstance.
        world.conveyor.gameObject.AddComponent<AssemblerInstance>();
        // Nexus instance id 100 lies outside the machine ids handed out here, and its loot starts
        // full at 10.
        world.gameplay.allNexuses.Add(new MachineInstanceRef<NexusInstance>
        {
            machine = new GameObject(),
            instance = new NexusInstance { InstanceId = 100, LootAmount = 10, CurrentLootAmount = 10, WorldPosition = new Vector3(20, 0, 0) },
            TempData = new TempData { ["PlayerAreaTriggerExtents"] = 2f },
        });

        var screen = new GameObject();
        screen.AddComponent<CanvasGroup>();
        // UIManager.disconnectScreen is what GameManager.OnClientDisconnected opens.
        world.disconnectScreen = world.ui.disconnectScreen = screen.AddComponent<DisconnectScreen>();
        world.disconnectScreen.TimeoutSeconds = 1f;
        world.disconnectScreen.retryButton = new GameObject().AddComponent<Button>();
        world.disconnectScreen.mainMenuButton = new GameObject().AddComponent<Button>();
        world.disconnectScreen.showWhenReconnecting = new GameObject();
        world.disconnectScreen.reconnectCountdown = new GameObject().AddComponent<TextMeshProUGUI>();

        // connections[0] is the host's local client connection, and the local player object
        // becomes its identity. OnHostReceiveResources reads that identity.
        world.network.StartHost();
        NetworkServer.AddPlayerForConnection(NetworkServer.connections[0], world.players[0].gameObject);
        // A zero-length frame lets the connection and authentication finish before World.Start
        // returns.
        EngineLoop.Frame(0f);
        return world;
    }

    PlayerController AddPlayer(EMultiplayerTeam team)
    {
        var players = GameManager.Instance.GameState.Players;
        var player = new GameObject().AddComponent<PlayerController>();
        // The id comes from the current player count, so it matches the player's index in Players.
        player.playerID = PlayerID.FromPlayerIndex(players.Count);
        player.gameObject.AddComponent<NetworkedPlayer>();
        player.gameObject.AddComponent<PlayerCrafting>();
        players.Add(new MultiplayerGameState.PlayerState
        {
            team = team,
            teamData = new PlayerData { teamID = (int)team, NID = (uint)players.Count + 1, PlayerController = player },
        });
        return player;
    }
}
