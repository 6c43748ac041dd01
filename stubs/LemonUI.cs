// Stand-in for LemonUI: a visible menu prints its items and reads the player's pick from standard
// input: an item's title activates it, any other line backs out.
using System;
using System.Collections.Generic;
using LemonUI.Menus;

namespace LemonUI
{
    public class ObjectPool
    {
        readonly List<NativeMenu> menus = new List<NativeMenu>();
        public void Add(NativeMenu menu) => menus.Add(menu);
        public void Process() => menus.ForEach(menu => menu.Process());
    }
}

namespace LemonUI.Menus
{
    public class NativeMenu
    {
        readonly string title, subtitle;
        readonly List<NativeItem> items = new List<NativeItem>();
        public NativeMenu(string title, string subtitle) { this.title = title; this.subtitle = subtitle; }
        public bool Visible { get; set; }
        public void Add(NativeItem item) => items.Add(item);
        public void Remove(NativeItem item) => items.Remove(item);
        public void Clear() => items.Clear();

        internal void Process()
        {
            if (!Visible) return;
            Console.WriteLine($"{title} - {subtitle}");
            items.ForEach(item => Console.WriteLine($"{item.Title}: {item.Description}"));
            // This stub blocks on standard input on every tick while the menu is visible, unlike
            // LemonUI, which draws the menu and polls controls without waiting.
            var pick = Console.ReadLine();
            if (items.Find(item => item.Title == pick) is NativeItem picked) picked.Activate(); else Visible = false;
        }
    }

    public class NativeItem
    {
        internal readonly string Title, Description;
        public NativeItem(string title, string description) { Title = title; Description = description; }
        public event EventHandler Activated;
        internal void Activate() => Activated?.Invoke(this, EventArgs.Empty);
    }
}
