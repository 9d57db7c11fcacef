// Starts the game: builds the scene and plays it from standard input, one state line after each input line.
using System;
using UnityEngine;

GameScene scene = GameScene.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    if (line == "" || line.StartsWith("#"))
    {
        continue;
    }
    try
    {
        scene.Play(line);
    }
    catch (FormatException e)
    {
        Console.Error.WriteLine(e.Message + "; line skipped: " + line);
        continue;
    }
    if (Application.quitCalled)
    {
        Console.WriteLine("quit: Application.Quit was called");
        break;
    }
    Console.WriteLine(scene.State());
}
