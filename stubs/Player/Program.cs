// The start: boots the game and passes each line of standard input to the player as a command.
using System;

class Program
{
    static void Main()
    {
        var player = new GamePlayer(Console.Out);
        player.Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!player.Execute(line)) break;
        }
    }
}
