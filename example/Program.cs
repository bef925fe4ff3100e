// The engine host's part: builds scene 0, then runs one typed command a line (see README) and
// prints what the player would see after each.
using System;
using UnityEngine;

Scene0.Start();
Console.WriteLine(Scene0.Status());
for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(Scene0.Run(line) ?? Scene0.Status());
}
if (Application.hasQuit)
{
    Console.WriteLine("The game has quit.");
}
