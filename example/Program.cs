// The start: registers the scenes, loads the splash and passes typed commands on until the input ends.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene("Splash");
Engine.Step(Host.Frame);
string line;
while ((line = Console.ReadLine()) != null) Host.Run(line);
