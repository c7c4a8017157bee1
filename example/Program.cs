// Plays Unity's part: starts the game in its Home scene, then runs one command a line from standard input.
using System;
using UnityEngine;

Engine.OnLog = Console.WriteLine;
Console.WriteLine(Example.Game.Start());
string line;
while ((line = Console.ReadLine()) != null)
{
    var state = Example.Game.Run(line);
    if (state != null) Console.WriteLine(state);
}
