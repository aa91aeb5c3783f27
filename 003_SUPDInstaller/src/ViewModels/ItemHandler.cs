using System.Collections.Generic;

namespace SUPDInstaller.ViewModels
{
    /// <summary>One row of the summary: a setting and its value.</summary>
    public class Item
    {
        public Item(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public string Value { get; }
    }

    /// <summary>The summary's rows, in the order they are added.</summary>
    public class ItemHandler
    {
        public List<Item> Items { get; } = new List<Item>();

        public void Add(Item item)
        {
            Items.Add(item);
        }
    }
}
