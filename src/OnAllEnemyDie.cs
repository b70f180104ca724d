/*
 * Hook for when no enemies remain; Main has an empty body, so calling it has no effect.
 */
using UnityEngine;

public class OnAllEnemyDie
{
    public static void Main()
    {
    }
}
