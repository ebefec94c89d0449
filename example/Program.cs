/*
 * Registers scenes, loads StartScene, then runs each input line and reprints the screen.
 */
using System;

Scenes.Register();
Host.Load("StartScene");
Console.Write(Host.Screen());
for (string line; (line = Console.ReadLine()) != null;)
{
    string said = Host.Run(line);
    if (said != null) Console.WriteLine(said);
    Console.Write(Host.Screen());
}
