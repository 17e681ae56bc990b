/*
 * Tracks the open menus in openMenus, and Awake sets the static Instance to this component.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public DisconnectScreen disconnectScreen;
    public readonly List<UIMenu> openMenus = new List<UIMenu>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Instance = this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OpenMenu(UIMenu menu)
    {
        // A menu already listed is skipped, so repeated opens do not rerun OnOpen until
        // CloseAllMenus clears the list.
        if (openMenus.Contains(menu))
        {
            return;
        }
        openMenus.Add(menu);
        menu.gameObject.SetActive(true);
        menu.OnOpen();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CloseAllMenus(bool closeCarouselUI)
    {
        // Loops over a copy so that an OnClose which edits openMenus cannot break the enumeration.
        foreach (var menu in openMenus.ToArray())
        {
            menu.OnClose(closeCarouselUI);
        }
        openMenus.Clear();
    }
}
