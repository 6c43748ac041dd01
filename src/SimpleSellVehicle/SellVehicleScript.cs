/*
 * Lets the player sell the car they are driving through a phone contact. Answering the contact
 * asks the player for a price, calcPrice draws a random offer, and a two-item menu accepts or
 * rejects it. Accepting pays the offer at once and calls createBlip, which sets isRunning and a
 * routed blip. OnTick then draws a marker every frame until the player arrives in a vehicle. On
 * arrival it deletes the vehicle, removes the blip and clears isRunning, which is the shared flag
 * that blocks a new deal while one is open.
 */
using System;
using GTA;
using GTA.Native;
using System.Drawing;
using GTA.Math;
using iFruitAddon2;
using LemonUI.Menus;
using LemonUI;

namespace SimpleSellVehicle
{
    public class SellVehicleScript : Script
    {
        /// <summary>
        /// Phone wrapper that holds the contact; OnTick must call Update on it every frame for the
        /// contact to work.
        /// </summary>
        private iFruitAddon2.CustomiFruit _iFruit;
        private Blip blip;
        public string numString;
        public string priceString;
        public int num;
        public int halfNum;
        public int sellPrice;
        private readonly ObjectPool _menuPool = new ObjectPool();
        private readonly NativeMenu _mainMenu = new NativeMenu("Simeons offer", "Deal Options:");
        public Vector3 blipCoords = new Vector3(x:-52.2f, y: -1110.45f, z: 25);
        public bool isRunning = false;
        /// <summary>
        /// Arrival means being closer than 2 units, which is much tighter than the 5-unit marker,
        /// so the player must reach its centre.
        /// </summary>
        private bool IsCoordNearCoords(Vector3 coords)
        {
            return coords.DistanceTo(blipCoords) < 2;
        }
        private Random rnd = new Random();

        public SellVehicleScript()
        {
            _iFruit = new CustomiFruit();
            var contact = new iFruitContact("Sell to Simeon");
            contact.Answered += this.ContactAnswered;
            contact.DialTimeout = 4000;
            contact.Active = true;
            contact.Icon = ContactIcon.Simeon;
            _iFruit.Contacts.Add(contact);

            _menuPool.Add(_mainMenu);
            Tick += OnTick;
        }

        private void OnTick(object sender, EventArgs e)
        {
            // The phone and the menu pool are both processed every frame so that calls and menu
            // input are handled.
            _iFruit.Update();
            _menuPool.Process();
            if(isRunning == true)
            {
                World.DrawMarker(MarkerType.VerticalCylinder, blipCoords, new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(5, 5, 2.2f), Color.FromArgb(255, 255, 0));
                // Only counts while the player sits in a vehicle; arriving on foot does nothing.
                if (IsCoordNearCoords(Game.Player.Character.Position) && Game.Player.Character.CurrentVehicle != null)
                {
                    Game.FadeScreenOut(2500);
                    // Pauses this script so the fade finishes before the vehicle is taken away.
                    Wait(2500);
                    Vehicle veh = Game.Player.Character.CurrentVehicle;
                    Game.Player.Character.Task.LeaveVehicle();
                    veh.Delete();
                    TextNotification("CHAR_SIMEON", "~b~Simeon", "Current deal", "Thank you! Call me when you have another car for sale!");
                    blip.ShowRoute = false;
                    blip.Remove();
                    // Clearing the flag stops the marker and lets the contact start a new deal.
                    isRunning = false;
                    Game.FadeScreenIn(2500);
                    Wait(10);
                }
            }
        }
        private void ContactAnswered(iFruitContact contact)
        {
            // Only one deal can be open at a time.
            if (isRunning) return;
            num = 0;
            TextNotification("CHAR_SIMEON", "~b~Simeon", "New deal", "Yes i want to buy! Tell me your price...");
            _iFruit.Close(5000);
            Script.Wait(2500);
            // Input that is not a number, or is negative, becomes 0, which makes the offer 0.
            if (!int.TryParse(Game.GetUserInput(12), out num) || num < 0) num = 0;
            calcPrice();
            var buyItemYes = new NativeItem("Yes", "~y~INFO:\n~w~-------------------\nYour price: ~y~$" + numString + "\n~w~Simeons offer: ~g~$" + priceString);
            var buyItemNo = new NativeItem("No", "~y~INFO:\n~w~-------------------\nYour price: ~y~$" + numString + "\n~w~Simeons offer: ~g~$" + priceString);
            // Clearing the menu drops items left over from an earlier call that was never
            // answered.
            _mainMenu.Clear();
            _mainMenu.Add(buyItemYes);
            _mainMenu.Add(buyItemNo);

            buyItemYes.Activated += (sender, e) =>
            {
                // The money is paid on acceptance, before the car is delivered.
                Game.Player.Money += sellPrice;
                TextNotification("CHAR_SIMEON", "~b~Simeon", "Current deal", "Thank you! Please bring me the car!");
                _mainMenu.Visible = false;
                _mainMenu.Remove(buyItemYes);
                _mainMenu.Remove(buyItemNo);
                createBlip();
            };
            buyItemNo.Activated += (sender, e) =>
            {
                TextNotification("CHAR_SIMEON", "~b~Simeon", "Current deal", "Ok. Call again if you have a new offer!");
                _mainMenu.Visible = false;
                _mainMenu.Remove(buyItemYes);
                _mainMenu.Remove(buyItemNo);
            };
            // This toggles visibility, so the freshly built menu opens when it was closed.
            _mainMenu.Visible = !_mainMenu.Visible;
        }

        private void calcPrice()
        {
            halfNum = num / 2;
            sellPrice = 0;
            for(int i = 0; i < 1; i++)
            {
                // The upper bound is exclusive. For example, num 1000 gives halfNum 500 and an
                // offer from 500 to 999, while num 0 or 1 gives 0.
                sellPrice = rnd.Next(halfNum, num);
            }
            // N0 formats with group separators and no decimals, so 1000 shows as 1,000 in an
            // English-style culture.
            numString = num.ToString("N0");
            priceString = sellPrice.ToString("N0");
        }

        private void createBlip()
        {
            blip = World.CreateBlip(blipCoords);
            blip.ShowRoute = true;
            isRunning = true;
        }


        /// <summary>
        /// Static, so it can be called without an instance. The message goes to one native call on
        /// its own, and the avatar is passed twice, with title and author, to the last call.
        /// </summary>
        public static void TextNotification(string avatar, string author, string title, string message)
        {
            Function.Call((Hash)0x67C540AA08E4A6F5, -1, "CONFIRM_BEEP", "HUD_MINI_GAME_SOUNDSET");
            Function.Call((Hash)0x202709F4C58A0424, "STRING");
            Function.Call((Hash)0x6C188BE134E074AA, message);
            Function.Call((Hash)0x1CCD9A37359072CF, avatar, avatar, true, 0, title, author);

        }
    }
}
