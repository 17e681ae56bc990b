using UnityEngine;

/// <summary>A machine's object, its instance data and its named values.</summary>
public class MachineInstanceRef<T>
{
    public GameObject machine;
    public T instance;
    public TempData TempData = new TempData();
}
