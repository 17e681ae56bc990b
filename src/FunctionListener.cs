/*
 * Plain data: an integer position plus the names of an open and a close function.
 */
using UnityEngine;

public class FunctionListener
{
    public Vector3Int OpenData;
    public string OpenFunction;
    public string CloseFunction;
}
