using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Constants;
using DE.Velmerix.UniConf.Gui.View.Attributes;
using DE.Velmerix.UniConf.GuiBase.Attributes;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.GuiBase
{
    /// <summary>
    /// The rows the property grid shows for a node: order, names from resources, providers,
    /// null text and the firmware versions of the API level.
    /// </summary>
    public class PropertyGridTests
    {
        /// <summary>
        /// Display names and the null text are looked up as resources of ApiLevels, so "DEFAULT"
        /// shows as "default".
        /// </summary>
        [TypeConverter(typeof(DynamicPropertyConverter))]
        [GlobalizedType(typeof(ApiLevels))]
        public class Node
        {
            public bool ShowSecret;

            [PropertyOrder(30), Category("Common"), DisplayName("Third")]
            public string Third { get; set; } = "c";

            [PropertyOrder(10), Category("Common"), DisplayName("DEFAULT")]
            public string First { get; set; } = "a";

            /// <summary>
            /// The provider is called with the row's attributes so it can hide or lock it.
            /// </summary>
            [PropertyOrder(20), Category("Common"), DisplayName("Secret")]
            [PropertyAttributesProvider("SecretAttributes")]
            public string Secret { get; set; } = "b";

            [PropertyOrder(40), Category("Common"), DisplayName("Config")]
            [NullValueDisplay("NOTAVAILABLE")]
            public object Config { get; set; }

            [PropertyOrder(50), Category("Common"), DisplayName("ApiLevel")]
            [TypeConverter(typeof(UC2P_FwVersConverter))]
            public int ApiLevel { get; set; } = 2;

            [PropertyAttributesProvider("SecretAttributes")]
            public void SecretAttributes(PropertyAttributes attr)
            {
                attr.IsBrowsable = ShowSecret;
                // The provider is attached only to Secret, so here the name check always holds.
                attr.IsReadOnly = attr.Name == "Secret";
            }
        }

        /// <summary>
        /// The label without the zero-width spaces that keep the order in Mono's grid.
        /// </summary>
        private static string Label(string displayName) => displayName.TrimStart('\u200B');

        /// <summary>
        /// Filtering on BrowsableAttribute.Yes drops the rows the provider hid.
        /// </summary>
        private static PropertyDescriptorCollection Rows(Node node)
        {
            return TypeDescriptor.GetConverter(node).GetProperties(null, node, new Attribute[] { BrowsableAttribute.Yes });
        }

        [Fact]
        public void RowsFollowPropertyOrderAndProviderHidesOrLocks()
        {
            var node = new Node();
            // Rows follow PropertyOrder 10, 30, 40, 50, not declaration order; Secret (20) is
            // missing while ShowSecret is false.
            Assert.Equal(new[] { "default", "Third", "Config", "ApiLevel" }, Rows(node).Cast<PropertyDescriptor>().Select(p => Label(p.DisplayName)));

            node.ShowSecret = true;
            // Once shown, Secret takes index 1 by its order 20.
            PropertyDescriptor secret = Rows(node)[1];
            Assert.Equal("Secret", Label(secret.DisplayName));
            Assert.True(secret.IsReadOnly);
            Assert.False(Rows(node)[0].IsReadOnly);
        }

        [Fact]
        public void NullShowsTheResourceTextOfNullValueDisplay()
        {
            // Index 2 is Config (order 40) while Secret is hidden.
            Assert.Equal("not available", Rows(new Node())[2].Converter.ConvertToString(null));
        }

        [Fact]
        public void ApiLevelShowsAndReadsTheFirmwareVersion()
        {
            var converter = new UC2P_FwVersConverter();
            // Level 2 maps to "V3.05" and 0 to "default", in both directions.
            Assert.Equal("V3.05", converter.ConvertToString(2));
            Assert.Equal("default", converter.ConvertToString(0));
            Assert.Equal(2, converter.ConvertFromString("V3.05"));
            Assert.Equal(0, converter.ConvertFromString("default"));
        }

        [Fact]
        public void PropertyGridShowsTheOrderedFilteredRows()
        {
            // Categorized sorting puts rows under category items; they are flattened below.
            using (var form = new Form())
            using (var grid = new PropertyGrid { Dock = DockStyle.Fill, PropertySort = PropertySort.Categorized })
            {
                form.Controls.Add(grid);
                form.Show();
                grid.SelectedObject = new Node();
                // DoEvents lets the grid build its items before they are read.
                Application.DoEvents();
                GridItem root = grid.SelectedGridItem;
                // SelectedGridItem can sit below a category, so walk up to the root.
                while (root.Parent != null)
                    root = root.Parent;
                var labels = root.GridItems.Cast<GridItem>()
                    .SelectMany(c => c.GridItemType == GridItemType.Category ? c.GridItems.Cast<GridItem>() : new[] { c })
                    .Select(i => Label(i.Label)).ToList();
                Assert.Equal(new[] { "default", "Third", "Config", "ApiLevel" }, labels);
            }
        }
    }
}
