using System;
using System.ComponentModel;
using System.Linq;

using DE.Velmerix.UniConf.Gui.Controller.Intf;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.GuiBase.Attributes;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.GuiBase
{
    /// <summary>
    /// Enum descriptions: the tables, hidden members and the selections of the logger type and
    /// the modem RAS type.
    /// </summary>
    public class EnumDescriptionTests
    {
        /// <summary>
        /// Selection methods are found by the name in EnumDescriptionSelectionAttribute, which
        /// property and method share; the method may be private and may omit the mask parameter.
        /// </summary>
        public class Owner
        {
            public bool Block;
            /// <summary>
            /// Only members inside this mask and carrying VelmerixLoggerAttribute are offered,
            /// which yields exactly these two.
            /// </summary>
            public eLoggerType Mask = eLoggerType.Art1130201 | eLoggerType.Art1130301;

            [EnumDescriptionSelection("WithMask")]
            public eLoggerType LoggerType { get; set; }

            [EnumDescriptionSelection("Blocking")]
            public eCanPhysLayer Layer { get; set; }

            [EnumDescriptionSelection("WithMask")]
            private void Select(out bool block, out Type[] att, out object enumMask)
            {
                block = false;
                att = new[] { typeof(VelmerixLoggerAttribute) };
                enumMask = Mask;
            }

            [EnumDescriptionSelection("Blocking")]
            public void Blocking(out bool block, out Type[] att)
            {
                // With Block true all six visible members come back; with false none do.
                block = Block;
                att = new[] { typeof(InvisibleFieldAttribute) };
            }
        }

        /// <summary>
        /// Selection needs only Instance and PropertyDescriptor; the other members are inert.
        /// </summary>
        private class Context : ITypeDescriptorContext
        {
            public Context(object instance, string property)
            {
                Instance = instance;
                PropertyDescriptor = TypeDescriptor.GetProperties(instance)[property];
            }

            public IContainer Container => null;
            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() => true;
            public object GetService(Type serviceType) => null;
        }

        [Fact]
        public void TableHoldsTheVisibleMembersKeyedByValue()
        {
            var table = EnumDescriptionConverter.GetEnumAsDataTable(typeof(eCanPhysLayer));
            // Rows are keyed by enum value; IsoBus is hidden, so Find returns null and only six
            // rows remain.
            Assert.Equal(6, table.Rows.Count);
            Assert.Equal("Low speed", table.Rows.Find(eCanPhysLayer.LowSpeed)[1]);
            Assert.Null(table.Rows.Find(eCanPhysLayer.IsoBus));
        }

        [Fact]
        public void ConverterShowsUndefinedValuesAndReadsDescriptionsBack()
        {
            var converter = new EnumNoInvisibleDescriptionConverter(typeof(eCanPhysLayer));
            // An undefined value shows as its number instead of throwing.
            Assert.Equal("-1", converter.ConvertToString((eCanPhysLayer)(-1)));
            // A hidden member still has a description.
            Assert.Equal("ISOBUS", converter.GetEnumDescription(eCanPhysLayer.IsoBus));
            Assert.Equal(eCanPhysLayer.FlexDataRate, converter.ConvertFromString("CAN FD"));
        }

        [Fact]
        public void SelectionKeepsMarkedMembersInTheMask()
        {
            var converter = new EnumDescriptionConverter(typeof(eLoggerType));
            var values = converter.GetStandardValues(new Context(new Owner(), "LoggerType")).Cast<object>().Select(v => v.ToString());
            Assert.Equal(new[] { "Art1130201", "Art1130301" }, values);
        }

        [Fact]
        public void BlockingSelectionLeavesMarkedMembersOut()
        {
            var converter = new EnumDescriptionConverter(typeof(eCanPhysLayer));
            var owner = new Owner { Block = true };
            Assert.Equal(6, converter.GetStandardValues(new Context(owner, "Layer")).Count);
            owner.Block = false;
            Assert.Empty(converter.GetStandardValues(new Context(owner, "Layer")));
            // A null context has no owner to select with, so all six visible members are offered.
            Assert.Equal(6, converter.GetStandardValues(null).Count);
        }
    }
}
