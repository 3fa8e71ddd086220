/*
 * Tests that TreeNode.CreateTree turns JSON into named nodes under "Root". Object keys come out in
 * sorted order, an object is summarised as "{}" and an array by its count, array items are named
 * by index, and scalars keep their text.
 */
using System.Linq;
using Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.ObjectInTree;
using Xunit;

namespace Torvitro.HMS.Tests.BLContracts
{
    public class TreeNodeTests
    {
        [Fact]
        public void Json_becomes_a_tree_with_keys_in_order_and_containers_summarised()
        {
            // Key "b" comes before "a" in the JSON but after it in the tree; its array of two
            // items shows as "[2]".
            var root = TreeNode.CreateTree("{\"b\":[7,{\"c\":true}],\"a\":{\"x\":null}}");

            Assert.Equal("Root", root.Name);
            Assert.Equal(new[] { "a={}", "b=[2]" }, root.Children.Select(n => n.Name + "=" + n.Value));
            Assert.Equal("x=null", root.Children[0].Children.Single().Name + "=" + root.Children[0].Children.Single().Value);

            var items = root.Children[1].Children;
            Assert.Equal(new[] { "[0]", "[1]" }, items.Select(n => n.Name));
            Assert.Empty(items[0].Children);
            Assert.Equal("7", items[0].Value);
            // A JSON true is rendered as "True".
            Assert.Equal("c=True", items[1].Children.Single().Name + "=" + items[1].Children.Single().Value);
        }
    }
}
