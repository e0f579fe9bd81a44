using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DE.Velmerix.UniConf.Gui.View.Attributes
{
    /// <summary>
    /// On a property: names the list its <see cref="ComboboxDataEditor"/> offers. On a method of
    /// the owner (public or not) that returns a <see cref="DataTable"/> with the columns "Value"
    /// and "Display": provides that list.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public class ComboboxDataProviderAttribute : Attribute
    {
        public ComboboxDataProviderAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// Drop-down list of the rows of the owner's <see cref="ComboboxDataProviderAttribute"/>
    /// method: shows "Display", sets "Value" (DBNull as null).
    /// </summary>
    public class ComboboxDataEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            DataTable table = Table(context);
            if (service == null || table == null)
                return value;
            using (ListBox list = new ListBox { BorderStyle = BorderStyle.None, IntegralHeight = true })
            {
                foreach (DataRow row in table.Rows)
                {
                    list.Items.Add(row["Display"]);
                    if (Equals(ValueOf(row), value))
                        list.SelectedIndex = list.Items.Count - 1;
                }
                list.Height = Math.Min(table.Rows.Count, 12) * list.ItemHeight + 4;
                list.MouseUp += (s, e) => service.CloseDropDown();
                list.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Enter)
                        service.CloseDropDown();
                };
                service.DropDownControl(list);
                return list.SelectedIndex >= 0 ? ValueOf(table.Rows[list.SelectedIndex]) : value;
            }
        }

        /// <summary>
        /// The rows offered: those of the provider method that the property names.
        /// </summary>
        protected virtual DataTable Table(ITypeDescriptorContext context)
        {
            return GetTable(context);
        }

        private static object ValueOf(DataRow row)
        {
            return row["Value"] == DBNull.Value ? null : row["Value"];
        }

        /// <summary>
        /// The list of the provider method that the property names, or null.
        /// </summary>
        public static DataTable GetTable(ITypeDescriptorContext context)
        {
            string name = (context?.PropertyDescriptor?.Attributes[typeof(ComboboxDataProviderAttribute)] as ComboboxDataProviderAttribute)?.Name;
            object owner = context?.Instance;
            if (name == null || owner == null)
                return null;
            MethodInfo method = owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.GetCustomAttributes<ComboboxDataProviderAttribute>().Any(a => a.Name == name));
            return method?.Invoke(owner, null) as DataTable;
        }
    }

    /// <summary>
    /// A null value of the property shows the owner's resource text of this key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NullValueDisplayAttribute : Attribute
    {
        public NullValueDisplayAttribute(string resKey)
        {
            ResKey = resKey;
        }

        public string ResKey { get; }
    }

    /// <summary>
    /// The property grid leaves the nested rows of this class collapsed when it shows it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NoExpandAllGridItemsAttribute : Attribute
    {
    }
}
