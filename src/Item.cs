/*
 * Holds one recipe entry with a name, two ingredient strings and drop availability, all fixed at
 * construction; the result form looks ingredients up as items by name, recursively.
 */
using System.Collections.Generic;

namespace CoreMixMethod
{
    public class Item
    {
        public string Name { get; }
        /// <summary>
        /// Empty or "-" means no ingredient; any "(digits)" suffix is removed before the name
        /// lookup.
        /// </summary>
        public string Ingredient1 { get; }
        public string Ingredient2 { get; }
        public string DropAvailability { get; }
        public List<Item> Children { get; }

        public Item(string name, string ingredient1, string ingredient2, string dropAvailability)
        {
            Name = name;
            Ingredient1 = ingredient1;
            Ingredient2 = ingredient2;
            DropAvailability = dropAvailability;
            Children = new List<Item>();
        }
    }
}
