using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Transport;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.Controller
{
    /// <summary>
    /// The transport configurations of a project.
    /// </summary>
    public class TransportConfigsCtrlTests
    {
        [Fact]
        public void NewConfigurationsTakeTheDefaultsOfTheProjectType()
        {
            ProjectCtrl project = ProjectCtrlTests.NewProject();
            // No logger exists yet, so nothing is created; a null name is accepted once a logger
            // exists.
            Assert.Null(project.TConfigs.CreateTConfig(null, eProjectType.Local));
            project.CreateLogger("100-CAN2L", eLoggerType.Art1130101);

            TransportConfigCtrl local = project.TConfigs.CreateTConfig("Upload", eProjectType.Local);
            TransportConfigCtrl fleet = project.TConfigs.CreateTConfig("Upload", eProjectType.FleetNetwork);

            // Names stay unique within the project: a second "Upload" becomes "Upload2".
            Assert.Equal("Upload2", fleet.Name);
            // Each project type brings its own defaults: local uses no network and the loopback
            // FTP folder, fleet uses any network with its own end and user.
            Assert.False(local.UseAnyNetwork);
            Assert.Equal("ftp://127.0.0.1/LOGGER/", ((TransportConfiguration)local.Model).Target.Location.AbsoluteUri);
            Assert.True(fleet.UseAnyNetwork);
            var model = (TransportConfiguration)fleet.Model;
            Assert.Equal(21600u, model.DurationEnd);
            Assert.Equal("User", model.Target.UserName);

            // A logger of the SSL family gets the SSL variant.
            project.DeleteLogger(project.GetLogger("100-CAN2L"));
            project.CreateLogger("100-CAN2L", eLoggerType.Art1351501);
            Assert.IsType<TransportConfigSslCtrl>(project.TConfigs.CreateTConfig(null, eProjectType.FleetNetwork));
        }

        [Fact]
        public void DeleteIsRefusedWhileALoggerUsesTheConfiguration()
        {
            ProjectCtrl project = ProjectCtrlTests.NewProject();
            DataLoggerCtrl logger = project.CreateLogger("100-CAN2L", eLoggerType.Art1130101);
            TransportConfigCtrl config = project.TConfigs.CreateTConfig(null, eProjectType.FleetNetwork);
            logger.CurrentTConfig = config;

            // Deleting refuses while a logger uses the configuration; it does not clear the
            // assignment.
            Assert.False(project.TConfigs.DeleteTConfig(config));
            Assert.True(project.IsUsedTransportConfig(config));

            // Clearing the assignment is what allows the delete, which also empties the model's
            // list.
            logger.CurrentTConfig = null;
            Assert.True(project.TConfigs.DeleteTConfig(config));
            Assert.Empty(((Project)project.Model).TransportConfigurations);
        }
    
        [Fact]
        public void ConnectionTypeBringsItsHardwareInterface()
        {
            ProjectCtrl project = ProjectCtrlTests.NewProject();
            project.CreateLogger("100-CAN2L", eLoggerType.Art1130101);
            TransportConfigCtrl config = project.TConfigs.CreateTConfig(null, eProjectType.Local);
            var model = (TransportConfiguration)config.Model;

            // Changing the connection type replaces the hardware interface object and sets
            // UseAnyNetwork to match.
            config.ConnectionType = eConnectionType.WLAN;
            Assert.IsType<Wlan>(model.HardwareInterface);
            Assert.True(config.UseAnyNetwork);
            // A fresh collection for each check, so only this check's incidents are seen.
            var incidents = new DE.Velmerix.UniConf.Gui.Controller.NotificationCollection();
            config.CheckErrors(incidents);
            Assert.Contains(incidents, n => n.Code == 9531);

            config.ConnectionType = eConnectionType.MODEM;
            Assert.IsType<Modem>(model.HardwareInterface);
            Assert.Equal(eConnectionType.MODEM, config.ConnectionType);
            // The all-zero address is no server for a mobile network modem.
            config.HostIP = "0.0.0.0";
            incidents = new DE.Velmerix.UniConf.Gui.Controller.NotificationCollection();
            config.CheckErrors(incidents);
            Assert.Contains(incidents, n => n.Code == 9503);
            // NONE removes the interface entirely and turns off UseAnyNetwork.
            config.ConnectionType = eConnectionType.NONE;
            Assert.Null(model.HardwareInterface);
            Assert.False(config.UseAnyNetwork);
        }
    }
}
