// The start: lays out the first scene, then runs one command a line from standard input (see README)
// until the input ends or the game quits. PlayerPrefs are saved on the way out, as the engine does.
using System;
using UnityEngine;

World.Boot();
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected) Host.log("> " + line);
    Commands.Run(line);
}
PlayerPrefs.Save();
