using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Display;

namespace DE.Velmerix.UniConf.Gui.View.Display
{
    /// <summary>
    /// The live measurement values of a connected logger, read again every second through
    /// <see cref="LoggerDisplayDataCtrl"/>.
    /// </summary>
    public class ListCurrentData : DetailsForm
    {
        /// <summary>
        /// The keys passed to AddRow are keys into this resource, not display text.
        /// </summary>
        private static readonly ResourceManager Res = new ResourceManager(typeof(ListCurrentData));

        private readonly LoggerDisplayDataCtrl data;

        private IContainer components;
        private ListView lvData;
        private ColumnHeader chName;
        private ColumnHeader chValue;
        private ListViewGroup grpConnection;
        private ListViewGroup grpMeasurement;
        private ListViewGroup grpDevice;
        private ListViewGroup grpStatus;
        private ListViewGroup grpRecording;
        private Timer tmRefresh;

        public ListCurrentData(CompleteControl control, ExplorerPane pane, LoggerDisplayDataCtrl data)
        {
            this.data = data;
            InitializeComponent();
            // TitleFormat gets the serial number as its only argument.
            Text = string.Format(CultureInfo.CurrentCulture, Res.GetString("TitleFormat"), data.SerialNum);
            FillList();
            // The list is filled once before the timer starts, so the window has data before the
            // first one-second tick.
            tmRefresh.Start();
        }

        private void tmRefresh_Tick(object sender, EventArgs e)
        {
            // A Windows Forms timer ticks on the UI thread, so a slow Refresh holds up the window
            // for as long as it takes.
            data.Refresh();
            FillList();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // the caller disposes the data when the window closes
            tmRefresh.Stop();
            base.OnFormClosed(e);
        }

        private void FillList()
        {
            // Every row is rebuilt on each tick; BeginUpdate and EndUpdate keep that to one
            // redraw, and Clear drops any selection.
            lvData.BeginUpdate();
            lvData.Items.Clear();
            AddRow(grpConnection, "Connection", data.ConnectionStatus.ToString());
            // While disconnected, only the connection row is shown and no other value is read.
            if (data.ConnectionStatus != eConnectionStatus.Disconnected)
            {
                foreach (KeyValuePair<eMeasureStateId, object> state in data.MeasureState)
                {
                    // The label key is "State" followed by the enum member name, so each member
                    // needs such a resource; a missing one gives a null label.
                    AddRow(grpMeasurement, "State" + state.Key, FormatValue(state.Value));
                }
                AddRow(grpDevice, "DeviceType", data.DeviceType.ToString());
                AddRow(grpDevice, "DeviceVariant", data.DeviceVariant.ToString());
                AddRow(grpStatus, "NetworkStatus", data.NetworkStatus.ToString());
                AddRow(grpStatus, "AppliStatus", data.AppliStatus.ToString());
                foreach (ICurrentLoggerRecordingGroupData grp in data.RecordingGroups)
                {
                    // GroupValues takes five arguments including the throughput, and
                    // GroupValuesNoThroughput takes the same ones without it.
                    string value = grp.DataThroughputValid
                        ? string.Format(CultureInfo.CurrentCulture, Res.GetString("GroupValues"), grp.DataSize, grp.PretriggerSize,
                            grp.DataThrougput, FormatValue(grp.DataLost), FormatValue(grp.TriggerActive))
                        : string.Format(CultureInfo.CurrentCulture, Res.GetString("GroupValuesNoThroughput"), grp.DataSize, grp.PretriggerSize,
                            FormatValue(grp.DataLost), FormatValue(grp.TriggerActive));
                    lvData.Items.Add(new ListViewItem(new[]
                    {
                        string.Format(CultureInfo.CurrentCulture, Res.GetString("GroupName"), grp.GrpNumber), value
                    }, grpRecording));
                }
            }
            lvData.EndUpdate();
        }

        private void AddRow(ListViewGroup group, string labelKey, string value)
        {
            lvData.Items.Add(new ListViewItem(new[] { Res.GetString(labelKey), value }, group));
        }

        private static string FormatValue(object value)
        {
            // Booleans show as the localized Yes or No. Other values use the current culture, and
            // null gives an empty string.
            if (value is bool b)
            {
                return Res.GetString(b ? "Yes" : "No");
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ListCurrentData));
            lvData = new ListView();
            chName = new ColumnHeader();
            chValue = new ColumnHeader();
            grpConnection = new ListViewGroup();
            grpMeasurement = new ListViewGroup();
            grpDevice = new ListViewGroup();
            grpStatus = new ListViewGroup();
            grpRecording = new ListViewGroup();
            tmRefresh = new Timer(components);
            SuspendLayout();
            //
            // lvData
            //
            lvData.Columns.AddRange(new[] { chName, chValue });
            lvData.Dock = DockStyle.Fill;
            lvData.FullRowSelect = true;
            lvData.Groups.AddRange(new[] { grpConnection, grpMeasurement, grpDevice, grpStatus, grpRecording });
            lvData.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            lvData.Name = "lvData";
            lvData.UseCompatibleStateImageBehavior = false;
            lvData.View = System.Windows.Forms.View.Details;
            resources.ApplyResources(lvData, "lvData");
            resources.ApplyResources(chName, "chName");
            chName.Width = 200;
            resources.ApplyResources(chValue, "chValue");
            chValue.Width = 530;
            resources.ApplyResources(grpConnection, "grpConnection");
            resources.ApplyResources(grpMeasurement, "grpMeasurement");
            resources.ApplyResources(grpDevice, "grpDevice");
            resources.ApplyResources(grpStatus, "grpStatus");
            resources.ApplyResources(grpRecording, "grpRecording");
            //
            // tmRefresh
            //
            tmRefresh.Interval = 1000;
            tmRefresh.Tick += new EventHandler(tmRefresh_Tick);
            //
            // ListCurrentData
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(760, 560);
            Controls.Add(lvData);
            Name = "ListCurrentData";
            ResumeLayout(false);
        }
    }
}
