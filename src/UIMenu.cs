/*
 * Base menu component whose hooks do nothing by default, except OnClose, which deactivates the
 * object.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class UIMenu : MonoBehaviour
{
    public CanvasGroup canvasGroup;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void Start()
    {
        // Only an unassigned canvasGroup is looked up on the same object; if that object has none,
        // it stays null.
        if (!canvasGroup)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void SoftRefresh() { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void ProcessInput() { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void OnOpen() { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void OnClose(bool closeCarouselUI = true)
    {
        gameObject.SetActive(false);
    }
}
