/*
 * Holds a conveyor's filter resource. Setting it replaces the previous value, and null is allowed.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class ConveyorConfigurable : MonoBehaviour
{
    public ResourceInfo filterResource;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetFilterResource(ResourceInfo resource)
    {
        filterResource = resource;
    }
}
