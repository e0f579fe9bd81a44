using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Gui.Controller.Conv
{
    /// <summary>
    /// The conversions of a project.
    /// </summary>
    [Serializable]
    public class ConversionsCtrl : Ctrl
    {
        private readonly Project project;
        private readonly List<ConversionCtrl> convs;

        public ConversionsCtrl(ProjectCtrl parent, Project project)
            : base(parent)
        {
            Model = this.project = project;
            convs = project.Conversions.Select(c => new ConversionCtrl(this, c)).ToList();
        }

        public IEnumerable<ConversionCtrl> Convs => convs;

        /// <summary>
        /// The conversion of the loggers that have none of their own.
        /// </summary>
        public ConversionCtrl DefaultConv => convs.FirstOrDefault(c => c.Model == project.DefaultConversion);

        /// <summary>
        /// The conversions: Value the controller, Display its name.
        /// </summary>
        public DataTable ConversionsTable
        {
            get
            {
                DataTable table = new DataTable { Locale = CultureInfo.InvariantCulture };
                table.Columns.Add(new DataColumn("Value", typeof(ConversionCtrl)));
                table.Columns.Add(new DataColumn("Display", typeof(string)));
                foreach (ConversionCtrl conv in convs)
                {
                    table.Rows.Add(conv, conv.Name);
                }
                return table;
            }
        }

        /// <summary>
        /// Creates a conversion in the project, named <paramref name="name"/> or, if a conversion
        /// has that name already, with the lowest free number appended.
        /// </summary>
        public ConversionCtrl CreateConversion(string name)
        {
            Conversion model = new Conversion { Name = GetNewName(name, convs) };
            project.Conversions.Add(model);
            ConversionCtrl conv = new ConversionCtrl(this, model);
            convs.Add(conv);
            SetModified();
            return conv;
        }

        internal void SetDefault(ConversionCtrl conv)
        {
            project.DefaultConversion = (Conversion)conv.Model;
            SetModified();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                convs.Clear();
        }
    }
}
