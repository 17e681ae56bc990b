/*
 * Tracks whether the main menu is showing. Returning there clears the global returning flag, so a
 * later disconnect opens the disconnect screen again.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class IntroManager : MonoBehaviour
{
    public static IntroManager Instance;

    public bool inMainMenu;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Instance = this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnReturnToMainMenu()
    {
        GameInitializer.ReturningToMainMenuFromRunningGame = false;
        inMainMenu = true;
        Debug.Log("Back at the main menu");
    }
}
