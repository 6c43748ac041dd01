// Stand-in for LemonUI: processing a visible menu writes its items to standard output, reads the
// player's pick (an item's title) from standard input and activates that item.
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

        internal void Process()
        {
            if (!Visible) return;
            Console.WriteLine($"{title} - {subtitle}");
            items.ForEach(item => Console.WriteLine($"{item.Title}: {item.Description}"));
            var pick = Console.ReadLine();
            items.Find(item => item.Title == pick)?.Activate();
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
