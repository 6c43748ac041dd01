// Plain stand-in for ScriptHookVDotNet 3, a whole game: what the script calls and the host's part sets.
// The keyboard reads standard input.
using System;
using System.Linq;
using System.Drawing;
using GTA.Math;

namespace GTA
{
    public abstract class Script
    {
        public event EventHandler Tick;
        /// <summary>
        /// Wait returns at once here; ScriptHookVDotNet pauses the script for that many
        /// milliseconds.
        /// </summary>
        public static void Wait(int ms) { }
        public void RaiseTick() => Tick?.Invoke(this, EventArgs.Empty);
    }

    public static class Game
    {
        public static Player Player { get; } = new Player();
        public static void FadeScreenOut(int ms) { }
        public static void FadeScreenIn(int ms) { }

        public static string GetUserInput(int maxLength) =>
            new string((Console.ReadLine() ?? "").Take(maxLength).ToArray());
    }

    public class Player
    {
        public Ped Character { get; } = new Ped();
        public int Money { get; set; }
    }

    public class Ped
    {
        public Vector3 Position { get; set; }
        public Vehicle CurrentVehicle { get; set; }
        public TaskInvoker Task => new TaskInvoker { Ped = this };
    }

    public class TaskInvoker
    {
        internal Ped Ped;
        public void LeaveVehicle() => Ped.CurrentVehicle = null;
    }

    /// <summary>
    /// Delete does nothing here, whereas ScriptHookVDotNet removes the vehicle from the world.
    /// </summary>
    public class Vehicle { public void Delete() { } }

    public class Blip { public bool ShowRoute { get; set; } public void Remove() { } }

    public enum MarkerType { VerticalCylinder }

    public static class World
    {
        public static Blip CreateBlip(Vector3 position) => new Blip();
        public static void DrawMarker(MarkerType type, Vector3 position, Vector3 direction, Vector3 rotation, Vector3 scale, Color color) { }
    }
}

namespace GTA.Native
{
    public enum Hash : ulong { }

    public static class Function
    {
        public static void Call(Hash hash, params object[] arguments) =>
            Console.WriteLine($"0x{(ulong)hash:X16} {string.Join(" ", arguments)}");
    }
}

namespace GTA.Math
{
    public struct Vector3
    {
        public float X, Y, Z;
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        public float DistanceTo(Vector3 to) =>
            (float)System.Math.Sqrt(new[] { X - to.X, Y - to.Y, Z - to.Z }.Sum(d => d * d));
    }
}
