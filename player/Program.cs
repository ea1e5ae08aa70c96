// Starts the game as the Unity player would: loads the scene, then takes input lines from standard
// input (see Scene.Take) until the input ends or the game quits.
using System;
using System.IO;
using UnityEngine;

var scene = new Scene(Path.Combine(AppContext.BaseDirectory, "Data"));
string line;
while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
    scene.Take(line, Console.Out);
