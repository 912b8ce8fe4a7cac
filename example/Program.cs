// Starts the game from its menu and reads typed lines until the input ends, printing the screen after each.
// A number given as the argument seeds the random numbers, so that a session plays the same each time.
using System;

if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
Host.Start();
Console.Write(Host.Show());
for (string line; (line = Console.ReadLine()) != null;) {
    if (Host.Do(line) is string error) Console.WriteLine(error);
    Console.Write(Host.Show());
}
