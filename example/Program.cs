// Starts the game from its menu and reads typed lines until the input ends, printing the screen after each.
using System;

Host.Start();
Console.Write(Host.Show());
for (string line; (line = Console.ReadLine()) != null;) {
    if (Host.Do(line) is string error) Console.WriteLine(error);
    Console.Write(Host.Show());
}
