// Plays the host's part: builds the scene, then reads standard input a line at a time.
//   wait S                 runs S seconds of frames
//   Type.method [number]   calls that public method on the scene's first component of that type,
//                          as a button or scrollbar event would
// After each line it prints the text of every active UI Text. It ends at the end of input or at quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scene.Build();
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    if (words[0] == "wait")
        Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
    else
    {
        string[] call = words[0].Split('.');
        Type type = typeof(Level).Assembly.GetTypes().First(t => t.Name == call[0]);
        var method = type.GetMethod(call[1]);
        object[] arguments = method.GetParameters()
            .Select(p => Convert.ChangeType(words[1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(UnityEngine.Object.FindObjectsOfType(type)[0], arguments);
    }
    foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        Console.WriteLine(text.text);
}
