/*
 * Disconnect menu that offers a retry when HostClientTransition holds a reconnection code. Retry
 * restarts the client, sends the saved reconnect state and runs a countdown coroutine. When
 * TimeoutSeconds elapses, the coroutine disconnects and forgets the code. Opening the menu shows
 * the retry controls only when a code exists, and closing it clears the code and the saved state.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using Mirror;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DisconnectScreen : UIMenu
{
    [SerializeField] public float TimeoutSeconds;
    [SerializeField] public Button retryButton;
    [SerializeField] public Button mainMenuButton;
    [SerializeField] public GameObject showWhenReconnecting;
    [SerializeField] public TextMeshProUGUI reconnectCountdown;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Start()
    {
        base.Start();

        retryButton.onClick.AddListener(Reconnect);
        mainMenuButton.onClick.AddListener(BackToMainMenu);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Reconnect()
    {
        if (HostClientTransition.Instance.ReconnectionCode != null)
        {
            // A null, empty or whitespace code makes Retry do nothing.
            if (!string.IsNullOrWhiteSpace(HostClientTransition.Instance.ReconnectionCode))
            {
                // Start reconnection
                ClientDataManager.ReconnectionCode = HostClientTransition.Instance.ReconnectionCode;
                FizzyFacepunch.NetworkClient_Override.Instance.StartClient();
                showWhenReconnecting.SetActive(true);
                // Stopping earlier coroutines first means repeated retries restart the countdown
                // instead of running several countdowns at once.
                StopAllCoroutines();
                StartCoroutine(ReconnectTimeout());
                if (HostClientTransition.Instance.ReconnectionStateData != null)
                {
                    // Sends the stored reconnect state, or a freshly constructed
                    // IDisconnectReconnectSave when none was kept.
                    NetworkClient.Send(new NetMessageTransmitReconnectState(ClientDataManager.ReconnectionCode, HostClientTransition.Instance.ReconnectionStateData));
                }
                else
                {
                    NetworkClient.Send(new NetMessageTransmitReconnectState(ClientDataManager.ReconnectionCode, new IDisconnectReconnectSave()));
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SoftRefresh()
    {

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void ProcessInput() 
    {
        if (retryButton)
        {
            // While the menu is interactable, the retry button is selected on every input pass,
            // which keeps keyboard and controller focus on it.
            if (canvasGroup.interactable) Navigation.SelectLikeKeyboard(retryButton.gameObject);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator ReconnectTimeout()
    {
        // Counts down by frame time; with TimeoutSeconds 10 at 60 fps it runs about 600 frames.
        float fTimeout = TimeoutSeconds;
        while (fTimeout > 0.0f)
        {
            // The custom format drops leading zeros: 7.5 shows as 7.5000 and 0.25 as .2500.
            reconnectCountdown.text = $"{UiConstants.Colors.ControlScheme.LightBlue}{fTimeout:####.0000}</color>";
            fTimeout -= Time.deltaTime;
            yield return null;
        }
        // On expiry the countdown is pinned to zero, the reconnect UI is hidden, the code is
        // cleared and the client is disconnected.
        reconnectCountdown.text = $"{UiConstants.Colors.ControlScheme.LightBlue}0.0000</color>";
        showWhenReconnecting.SetActive(false);
        ClientDataManager.ReconnectionCode = null;  
        FizzyFacepunch.NetworkClient_Override.Instance.Disconnect();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnOpen() 
    {
        // Without a transition instance, or with a blank code, the reconnect indicator, countdown
        // and retry button are all hidden.
        if (HostClientTransition.Instance != null)
        {
            if (!string.IsNullOrWhiteSpace(HostClientTransition.Instance.ReconnectionCode))
            {
                showWhenReconnecting.SetActive(true);
                reconnectCountdown.gameObject.SetActive(true);
                retryButton.gameObject.SetActive(true);
            }
            else
            {
                showWhenReconnecting.SetActive(false);
                reconnectCountdown.gameObject.SetActive(false);
                retryButton.gameObject.SetActive(false);
            }
        }
        else 
        {
            showWhenReconnecting.SetActive(false);
            reconnectCountdown.gameObject.SetActive(false);
            retryButton.gameObject.SetActive(false);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnClose(bool closeCarouselUI = true)
    {
        if (HostClientTransition.Instance != null)
        {
            if (!string.IsNullOrWhiteSpace(HostClientTransition.Instance.ReconnectionCode))
            {
                // Clearing both on close means that reopening the menu later hides retry until a
                // new code is stored.
                HostClientTransition.Instance.ReconnectionCode = null;
                HostClientTransition.Instance.ReconnectionStateData = null;
            }
        }
        base.OnClose(closeCarouselUI);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BackToMainMenu()
    {
        UIManager.Instance.CloseAllMenus(true);

        // With a running GameManager, the return sets the ReturningToMainMenuFromRunningGame flag
        // and stops the network client; otherwise IntroManager handles it directly.
        if (GameManager.Instance)
        {
            GameInitializer.ReturningToMainMenuFromRunningGame = true;
            GameManager.Instance.NetworkManager.StopClient ();
        } else {
            IntroManager.Instance.OnReturnToMainMenu();
        }
    }
}
