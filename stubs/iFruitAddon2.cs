// Stand-in for iFruitAddon2: Dial (the host's part) rings a contact by name; the phone's next Update
// answers it if it is active.
using System.Collections.Generic;

namespace iFruitAddon2
{
    public enum ContactIcon { Simeon }

    public class iFruitContact
    {
        internal readonly string Name;
        public iFruitContact(string name) { Name = name; }
        public event System.Action<iFruitContact> Answered;
        public int DialTimeout { get; set; }
        public bool Active { get; set; }
        public ContactIcon Icon { get; set; }
        internal void Answer() => Answered?.Invoke(this);
    }

    public class CustomiFruit
    {
        static string dialled;
        public static void Dial(string name) => dialled = name;
        public List<iFruitContact> Contacts { get; } = new List<iFruitContact>();

        public void Update()
        {
            var contact = Contacts.Find(c => c.Active && c.Name == dialled);
            dialled = null;
            contact?.Answer();
        }

        /// <summary>
        /// Empty here; iFruitAddon2's Close shuts the phone.
        /// </summary>
        public void Close(int delay) { }
    }
}
