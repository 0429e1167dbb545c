using System;
using System.IO;
using Example;

// Muscle King on the Unity stand-in: reads commands from standard input, one a line.
string save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MuscleKing");
for (int i = 0; i + 1 < args.Length; i++)
    if (args[i] == "--save") save = args[i + 1];

Host.Boot(save);
string line;
while ((line = Console.ReadLine()) != null && Host.Run(line)) { }
Host.Quit();
