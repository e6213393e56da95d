// The example host: does the engine's part for the game's scripts, on the engine stand-in in stubs/.
// It loads the menu, then reads a player's actions from standard input, one a line, and prints the screen after each.
using UnityEngine;

Engine.Scenes = Scenes.All;
Application.LoadLevel(0);
Engine.Frame(Player.FrameTime);
Player.Show();
for (string line; !Engine.Quitting && (line = Console.ReadLine()) != null;)
{
    Console.WriteLine("> " + line);
    Player.Act(line);
    if (Engine.Quitting) Engine.Flush();
    else Player.Show();
}
