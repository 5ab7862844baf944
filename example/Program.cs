// The start: does the host's part of the game - builds the scene, runs the frames, passes on the taps
// named on the command line (paths of buttons or objects, as Game/View/Shop/Lottery/OpenPackage) as
// the player's, and prints the screen. The log goes to standard output as it comes.
using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

Scene.Build();
Engine.Run(1f);
foreach (var path in args)
{
    var go = Engine.Find(path);
    if (go == null)
    {
        Console.Error.WriteLine("No object " + path);
        return 1;
    }
    Debug.Log("Tap: " + path);
    if (go.GetComponent<Button>() != null)
        Engine.Press(go);
    else
        Engine.Click(go);
    Engine.Run(1f);
}
Console.Write(Engine.Screen());
return 0;
