/*
 * Owns the resource database that World fills with iron and copper. Awake sets the static
 * Instance.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class FilterManager : MonoBehaviour
{
    public static FilterManager Instance;

    public ResourceDatabase resourceDatabase = new ResourceDatabase();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Instance = this;
    }
}
