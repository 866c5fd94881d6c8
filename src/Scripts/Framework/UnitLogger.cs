/*
 * Sends messages and errors on to Unity's Debug console.
 */
using UnityEngine;

public static class UnitLogger
{
    public static void Log(string s)
    {
        Debug.Log(s);
    }

    public static void Error(string s)
    {
        Debug.LogError(s);
    }
}
