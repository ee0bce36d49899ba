// The start: the opening as its scene would run it on the engine stand-in. The logo scene's object
// gets logoScreen; frames run; what happens is printed.
using System;
using UnityEngine;

Host.Reset();
Console.WriteLine("scene 11: the logo screen");
new GameObject("logoScreen").AddComponent<logoScreen>();
Host.Step();
var theme = GameObject.Find("bgmMainMenu");
Console.WriteLine($"t={Time.time:F2}s  theme object: {(theme != null ? theme.name : "none")}, playing: {theme != null && theme.audio.isPlaying}");
while (Application.loadedLevel == 0 && Time.time < 20) Host.Step();
Console.WriteLine($"t={Time.time:F2}s  scene {Application.loadedLevel} loaded; theme kept: {GameObject.Find("bgmMainMenu") != null}; logo object left: {GameObject.Find("logoScreen") != null}");
