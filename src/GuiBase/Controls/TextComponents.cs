using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace DE.Velmerix.UniConf.GuiBase.Controls
{
    /// <summary>
    /// A text box that holds a whole number.
    /// </summary>
    public class TextBoxInt : TextBox
    {
        public TextBoxInt(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// The number in the box; 0 while the text is no number.
        /// </summary>
        [DefaultValue(0)]
        public int Value
        {
            get { return int.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out int v) ? v : 0; }
            set { Text = value.ToString(CultureInfo.CurrentCulture); }
        }
    }

    /// <summary>
    /// A text that a form takes from its resources (designer component).
    /// </summary>
    public class TextRes : Component
    {
        public TextRes(IContainer container)
        {
            container.Add(this);
        }

        [Localizable(true)]
        public string Text { get; set; }
    }

    /// <summary>
    /// Texts that a form takes from its resources, one per line of <see cref="Text"/>.
    /// </summary>
    public class TextList : Component
    {
        public TextList(IContainer container)
        {
            container.Add(this);
        }

        [Localizable(true)]
        public string Text { get; set; } = string.Empty;

        public string this[int index] => Text.Replace("\r", string.Empty).Split('\n')[index];
    }

    /// <summary>
    /// A header in a menu: shows a text that cannot be clicked.
    /// </summary>
    public class ToolStripMenuCategory : ToolStripLabel
    {
        public ToolStripMenuCategory(string text) : base(text)
        {
            Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Italic);
            Enabled = false;
        }
    }
}
