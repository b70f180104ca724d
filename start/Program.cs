// The start: plays the part of the Unity player. It loads MainScene (behind the expiry check: no
// boot scene is built) and then runs one player command a line from standard input until it ends or the game quits.
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        StandIn.Reset();
        MainScene.Register();
        StandIn.LoadScene("MainScene");
        var player = new Player(Console.Out);
        string line;
        while (!StandIn.QuitRequested && (line = Console.ReadLine()) != null)
            player.Run(line);
    }
}
