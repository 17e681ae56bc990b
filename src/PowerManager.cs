/*
 * Singleton component: Awake sets Instance to the latest instance, and UIActivateAllPower only
 * sets powerOn to true.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class PowerManager : MonoBehaviour
{
    public static PowerManager Instance;

    public bool powerOn;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Instance = this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UIActivateAllPower()
    {
        powerOn = true;
    }
}
