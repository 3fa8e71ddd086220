/*
 * Turns a JSON document into a tree of named nodes. Object members become children named by their
 * key, in key order, array elements become children named by index, and each node holds a short
 * text summary of its value. CreateTree parses the text with JavaScriptSerializer into a
 * dictionary and passes it to the recursive BuildTree under a node named Root, whose Value stays
 * null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.ObjectInTree
{
    public class TreeNode
    {
        public string Name { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// Children starts as an empty list, so leaves have no children rather than null.
        /// </summary>
        public List<TreeNode> Children { get; set; } = new List<TreeNode>();

        public static TreeNode CreateTree(string json)
        {
            var jsonSerializer = new JavaScriptSerializer();
            var jsonObject = jsonSerializer.Deserialize<Dictionary<string, object>>(json);

            var root = new TreeNode { Name = "Root" };
            BuildTree(jsonObject, root);

            return root;
        }

        private static void BuildTree(object item, TreeNode node)
        {
            switch (item)
            {
                // A key/value pair adds one child and then fills it by recursing into the value;
                // scalar values add nothing more.
                case KeyValuePair<string, object> keyValuePair:
                {
                    var childNode = new TreeNode { Name = keyValuePair.Key, Value = GetValueAsString(keyValuePair.Value) };
                    node.Children.Add(childNode);
                    BuildTree(keyValuePair.Value, childNode);
                    break;
                }
                case ArrayList arrayList:
                {
                    var index = 0;
                    foreach (var element in arrayList)
                    {
                        // Array elements are named "[0]", "[1]" and so on, and carry a summary
                        // of their value; their contents, if any, become children.
                        var childNode = new TreeNode { Name = $"[{index}]", Value = GetValueAsString(element) };
                        node.Children.Add(childNode);
                        BuildTree(element, childNode);
                        index++;
                    }

                    break;
                }
                // Only dictionaries expand here, with keys sorted; scalars and other types end the
                // recursion. Example: {"b":1,"a":[true]} gives a (Value "[1]") with child [0]
                // (Value "True"), then b (Value "1").
                default:
                {
                    if (item is Dictionary<string, object> dictionary)
                        foreach (var pair in dictionary.OrderBy(p => p.Key))
                            BuildTree(pair, node);
                    break;
                }
            }
        }

        private static string GetValueAsString(object value)
        {
            if (value == null)
                return "null";

            var valueType = value.GetType();

            if (valueType.IsArray)
                return $"[]";

            if (value is ArrayList array)
                return $"[{array.Count}]";

            // This check comes after the ArrayList case, so a nested dictionary, being generic,
            // shows "{}", while strings and numbers fall through to ToString.
            if (valueType.IsGenericType)
                return "{}";

            return value.ToString();
        }
    }
}
