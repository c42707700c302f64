// The start: starts the time-server stand-in, builds the scene that the Unity editor would hold,
// activates it and hands over to the player's typed commands on standard input.
using System;
using UnityEngine;

using (TimeServer timeServer = new TimeServer())
{
    GameScene.Build(timeServer.Url);
    Simulation.Activate();
    Player.Run(Console.In, Console.Out);
}
