/*
 * On game over, only switches the stage camera off.
 */
using UnityEngine;

public class OnGameOver
{
    public static void Main()
    {
        StageCamera.SetEnable(false);
    }
}
