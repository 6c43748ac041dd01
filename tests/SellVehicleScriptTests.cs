/*
 * Runs SellVehicleScript one Tick at a time with the player's answers on standard input, returning
 * what that tick printed. xUnit makes a new test class, and so a new script, for each test, but
 * Game.Player is static: the constructor resets the money, while position and vehicle carry over
 * between tests.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using GTA;
using GTA.Math;
using iFruitAddon2;
using SimpleSellVehicle;
using Xunit;

// Standard input stands for the player.
public class SellVehicleScriptTests
{
    readonly SellVehicleScript script = new SellVehicleScript();
    readonly Ped player = Game.Player.Character;

    public SellVehicleScriptTests() => Game.Player.Money = 0;

    string Tick(string input)
    {
        var output = new StringWriter();
        // Once this reader runs out, ReadLine gives null, so a visible menu's pick matches no item
        // and hides the menu, and GetUserInput gets an empty string.
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        script.RaiseTick();
        return output.ToString();
    }

    string CallSimeon(string input)
    {
        CustomiFruit.Dial("Sell to Simeon");
        return Tick(input);
    }

    [Theory]
    [InlineData("a lot")]
    [InlineData("-500")]
    public void APriceThatIsNoNumberOrNegativeCountsAsZero(string price)
    {
        CallSimeon(price + "\n");
        Assert.Equal(0, script.num);
    }

    [Fact]
    public void TakingSimeonsOfferForTheNamedPricePaysAndStartsTheDeal()
    {
        var shown = CallSimeon("25000\nYes\n");
        Assert.Contains("New deal", shown);
        // The offer must lie between half and all of the asked price: 12500 to 25000 for 25000.
        Assert.InRange(script.sellPrice, 12500, 25000);
        Assert.Contains($"~y~${25000:N0}\n~w~Simeons offer: ~g~${script.sellPrice:N0}", shown);
        Assert.Contains("Please bring me the car", shown);
        // After a second identical call the money must still equal a single offer.
        CallSimeon("25000\nYes\n");
        Assert.Equal(script.sellPrice, Game.Player.Money);
        Assert.True(script.isRunning);
    }

    [Fact]
    public void RefusingTheOfferClosesTheMenuWithoutPaying()
    {
        Assert.Contains("Call again", CallSimeon("25000\nNo\n"));
        Assert.Equal(0, Game.Player.Money);
        Assert.False(script.isRunning);
        // "back" matches no item title, so the stub menu hides.
        CallSimeon("100\nback\n");
        Assert.Equal(2, Regex.Matches(CallSimeon("100\n"), "Your price").Count);
    }

    [Fact]
    public void OnlyACarAtTheMarkerEndsTheDeal()
    {
        CallSimeon("25000\nYes\n");
        player.Position = script.blipCoords;
        // Standing at the marker on foot is not enough to end the deal.
        Tick("");
        Assert.True(script.isRunning);
        player.CurrentVehicle = new Vehicle();
        player.Position = new Vector3();
        Tick("");
        Assert.True(script.isRunning);
        player.Position = script.blipCoords;
        Assert.Contains("Thank you! Call me", Tick(""));
        Assert.False(script.isRunning);
        Assert.Null(player.CurrentVehicle);
    }
}
