// Plays the game: each line typed acts, then raises one Tick.
using System;
using GTA;
using iFruitAddon2;
using SimpleSellVehicle;

class Program
{
    static void Main()
    {
        var script = new SellVehicleScript();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // A line like "call Sell to Simeon" dials the name after the five-character prefix.
            if (line.StartsWith("call ")) CustomiFruit.Dial(line.Substring(5));
            if (line == "drive")
            {
                Game.Player.Character.CurrentVehicle = new Vehicle();
                Game.Player.Character.Position = script.blipCoords;
            }
            // The tick may read further lines itself, as stub menus and GetUserInput also read
            // standard input.
            script.RaiseTick();
            Console.WriteLine($"Money: {Game.Player.Money:N0}, deal running: {script.isRunning}");
        }
    }
}
