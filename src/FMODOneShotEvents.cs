/*
 * Holds FMOD event references for one-shot sounds. Each Awake makes its component the static
 * Instance.
 */
using System.Runtime.CompilerServices;
using FMODUnity;
using UnityEngine;

public class FMODOneShotEvents : MonoBehaviour
{
    public static FMODOneShotEvents Instance;

    public EventReference fmod_ShockerCheat = new EventReference { Path = "event:/Cheats/Shocker" };

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Instance = this;
    }
}
