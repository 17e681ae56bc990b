/*
 * Carries a cheat code and key. On each client it plays the cheat sound, then dispatches on the
 * code.
 */
using System.Runtime.CompilerServices;
using FMODUnity;
using UnityEngine;

[System.Serializable]
public class CheatInfo : NetworkActionInfo
{
    [System.Serializable]
    public enum ECheatCode
    {
        None,
        DiscoverAndUnlockAllTech,
        GiveAllScans,
    }

    public KeyCode keyPressed;
    public ECheatCode cheatCode;

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override void ProcessOnClient()
    {
        // The sound plays for every code, None included.
        RuntimeManager.PlayOneShot( FMODOneShotEvents.Instance.fmod_ShockerCheat );
        switch (cheatCode)
        {
            case ECheatCode.DiscoverAndUnlockAllTech:
                break;
            case ECheatCode.GiveAllScans:
                // Grants every info scan through GameManager's playerCrafting component.
                GameManager.Instance.playerCrafting.GiveEveryInfoScanCheat();
                break;
        }
    }

#region DEBUG
    [MethodImpl (MethodImplOptions.NoInlining)]
    public override string ToString()
    {
        return $"CheatInfo: Code [{cheatCode}]";
    }
#endregion
}
