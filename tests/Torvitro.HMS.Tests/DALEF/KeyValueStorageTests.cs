/*
 * Tests that KeyValueStorageRepository restores an object's properties from entries keyed by
 * prefix, type name and property name. A nullable int and a comma-separated int list are both
 * filled in.
 */
using Torvitro.HMS.DAL.EF.Repositories;
using Torvitro.HMS.Entities;
using Xunit;

namespace Torvitro.HMS.Tests.DALEF
{
    public class KeyValueStorageTests
    {
        /// <summary>
        /// Restored from keys "UIPanel.Width" and "UIPanel.Columns", i.e. the "UI" prefix, the type
        /// name and the property name.
        /// </summary>
        public class Panel
        {
            public int? Width { get; set; }

            public int[] Columns { get; set; }
        }

        [Fact]
        public void A_stored_object_restores_its_nullable_number_and_int_list()
        {
            // "300" fills the nullable Width, and "2,5" becomes the two-element Columns array.
            var context = new ListTorvitroContext().With(
                new KeyValueStorage { Key = "UIPanel.Width", Value = "300" },
                new KeyValueStorage { Key = "UIPanel.Columns", Value = "2,5" });

            var panel = new KeyValueStorageRepository(context, null, null, null).RestoreObject("UI", new Panel());

            Assert.Equal(300, panel.Width);
            Assert.Equal(new[] { 2, 5 }, panel.Columns);
        }
    }
}
