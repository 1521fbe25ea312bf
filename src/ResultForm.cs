using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CoreMixMethod
{
    public partial class ResultForm : Form
    {
        private TreeView treeView;
        private HashSet<string> visitedNodes;

        public ResultForm(Item rootItem, Dictionary<string, Item> itemDictionary)
        {
            InitializeComponent();

            // Create the TreeView
            treeView = new TreeView
            {
                Dock = DockStyle.Fill
            };
            this.Controls.Add(treeView);

            // Set the font for nodes
            treeView.Font = new System.Drawing.Font(treeView.Font.FontFamily, 10, System.Drawing.FontStyle.Bold);

            visitedNodes = new HashSet<string>(); // Initialize the HashSet here

            // Display the root item
            DisplayTree(rootItem, itemDictionary);
        }

        private void DisplayTree(Item rootItem, Dictionary<string, Item> itemDictionary)
        {
            // Add the root item to the TreeView
            TreeNode rootNode = new TreeNode(rootItem.Name + " " + rootItem.DropAvailability);
            rootNode.NodeFont = treeView.Font;
            treeView.Nodes.Add(rootNode);

            // Add child nodes for ingredients
            AddChildren(rootNode, rootItem, itemDictionary);
        }

        private void AddChildren(TreeNode parentNode, Item parentItem, Dictionary<string, Item> itemDictionary)
        {
            // Visited is keyed by name across the whole form, so an item that appears twice is
            // expanded only under its first node, and cycles in the recipes cannot recurse
            // forever.
            if (visitedNodes.Contains(parentItem.Name)) // This line checks if the current parentItem has been visited before
            {
                return; // If it has, the function stops from recursing further and returns control back to the calling function
            }

            visitedNodes.Add(parentItem.Name); // This line marks the current parentItem as visited

            // An empty or "-" ingredient means no ingredient and gets no node.
            if (!string.IsNullOrEmpty(parentItem.Ingredient1) && parentItem.Ingredient1 != "-")
            {
                // The dictionary is keyed by bare names, so a count like "(2)" is stripped before
                // lookup while the label keeps the full text.
                Item ingredient1Item = itemDictionary.TryGetValue(GetNameFromIngredient(parentItem.Ingredient1), out var item) ? item : null;
                TreeNode ingredient1Node = new TreeNode(parentItem.Ingredient1 + " " + (ingredient1Item?.DropAvailability ?? ""))
                {
                    NodeFont = treeView.Font // Set the node font size to match the treeView font
                };
                parentNode.Nodes.Add(ingredient1Node);

                // An ingredient with no recipe entry stays a leaf with an empty drop label.
                if (ingredient1Item != null)
                {
                    AddChildren(ingredient1Node, ingredient1Item, itemDictionary);
                }
            }

            if (!string.IsNullOrEmpty(parentItem.Ingredient2) && parentItem.Ingredient2 != "-")
            {
                Item ingredient2Item = itemDictionary.TryGetValue(GetNameFromIngredient(parentItem.Ingredient2), out var item) ? item : null;
                TreeNode ingredient2Node = new TreeNode(parentItem.Ingredient2 + " " + (ingredient2Item?.DropAvailability ?? ""))
                {
                    NodeFont = treeView.Font // Set the node font size to match the treeView font
                };
                parentNode.Nodes.Add(ingredient2Node);

                if (ingredient2Item != null)
                {
                    AddChildren(ingredient2Node, ingredient2Item, itemDictionary);
                }
            }
        }


        private string GetNameFromIngredient(string ingredient)
        {
            // Removes every parenthesised digit group, e.g. "Iron Ore (3)" becomes "Iron Ore".
            return System.Text.RegularExpressions.Regex.Replace(ingredient, @"\(\d+\)", "").Trim();
        }
    }
}
