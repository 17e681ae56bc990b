/*
 * Popup component that stores its text and popup kind; CreateFromController3D attaches one to the
 * controller's object and logs the player's packed id, the anchor position and the text.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class TextPopup : MonoBehaviour
{
    public enum EPopupType
    {
        Event,
    }

    public string text;
    public EPopupType popupType;

    /// <summary>Shows the text to the player of that controller.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static TextPopup CreateFromController3D(PlayerController controller, (Vector3 position, int index) anchor, string text, EPopupType popupType, bool stayOnScreen)
    {
        // Each call adds a new component, so popups on one controller accumulate.
        var popup = controller.gameObject.AddComponent<TextPopup>();
        popup.text = text;
        popup.popupType = popupType;
        Debug.Log($"Popup for player {controller.playerID.PackedValue} at {anchor.position}: {text}");
        return popup;
    }
}
