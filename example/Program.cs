using System;

// Starts the game and reads commands, one a line, until "quit", the end of input or the game quits.
GameHost.Start(null);
Console.Write(GameHost.Do("show"));
string line;
while (!GameHost.Quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (line.Trim().Length > 0) Console.Write(GameHost.Do(line));
}
GameHost.End();
