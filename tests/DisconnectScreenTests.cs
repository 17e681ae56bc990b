/*
 * Tests for the disconnect screen. One test disconnects a client that holds a reconnection code,
 * presses retry and steps the engine loop through the reconnect countdown until the screen hides
 * and the connection drops. The other test presses the main-menu button in two setups: with a
 * running GameManager, and with only an IntroManager present.
 */
using Mirror;
using UnityEngine;
using Xunit;

public class DisconnectScreenTests
{
    /// <summary>
    /// xUnit builds a new class instance for each Fact, so each test gets its own World from
    /// World.Start.
    /// </summary>
    readonly World world = World.Start();

    [Fact]
    public void RetryReconnectsSendsTheStateAndDisconnectsWhenTheCountdownEnds()
    {
        var screen = world.disconnectScreen;
        // With a code stored before the disconnect, the retry button is expected to be shown; the
        // second test opens the screen without one, and retry stays hidden.
        HostClientTransition.Instance.ReconnectionCode = "code";
        NetworkClient.Disconnect();
        Assert.Contains(screen, world.ui.openMenus);
        Assert.True(screen.retryButton.gameObject.activeSelf);
        // The test expects retry to be the selected navigation item only after ProcessInput has
        // run.
        screen.ProcessInput();
        Assert.Same(screen.retryButton.gameObject, Navigation.selected);

        screen.retryButton.onClick.Invoke();
        Assert.True(NetworkClient.connection.isAuthenticated);
        Assert.Equal("code", ClientDataManager.ReconnectionCode);
        Assert.NotNull(HostClientTransition.Instance.ReconnectionStateData);
        Assert.True(screen.showWhenReconnecting.activeSelf);

        // Four frames of 0.25 s add up to 1.0 s, and the countdown still reads ".2500" with the
        // connection alive. The fifth frame, at 1.25 s in total, ends the countdown, so the screen
        // hides and the code and connection are cleared.
        for (var frame = 0; frame < 4; frame++) EngineLoop.Frame(0.25f);
        Assert.Contains(".2500", screen.reconnectCountdown.text);
        Assert.NotNull(NetworkClient.connection);
        EngineLoop.Frame(0.25f);
        Assert.False(screen.showWhenReconnecting.activeSelf);
        Assert.Null(ClientDataManager.ReconnectionCode);
        Assert.Null(NetworkClient.connection);
    }

    [Fact]
    public void MainMenuClosesMenusAndStopsTheClientOrReturnsThroughTheIntro()
    {
        world.ui.OpenMenu(world.disconnectScreen);
        Assert.False(world.disconnectScreen.retryButton.gameObject.activeSelf);
        HostClientTransition.Instance.ReconnectionCode = "code";
        world.disconnectScreen.mainMenuButton.onClick.Invoke();
        Assert.Empty(world.ui.openMenus);
        Assert.Null(HostClientTransition.Instance.ReconnectionCode);
        Assert.True(GameInitializer.ReturningToMainMenuFromRunningGame);
        Assert.Null(NetworkClient.connection);

        // Clearing GameManager.Instance and adding an IntroManager sets up the other path, where
        // the same button is expected to leave the intro in its main menu.
        GameManager.Instance = null;
        var intro = new GameObject().AddComponent<IntroManager>();
        world.disconnectScreen.mainMenuButton.onClick.Invoke();
        Assert.True(intro.inMainMenu);
    }
}
