/*
 * Checks ConfigurationsCtrl of a newly opened project summary: the rules for names and file names,
 * and that a refused name leaves a configuration unchanged. A new configuration must get the
 * interface and output preset of its logger type and a unique name. Both tests open their summary
 * through the shared CompleteControl instance. The second test also reads that instance's
 * ConfigsTable and expects it to hold only this summary's configurations.
 */
using System.Linq;
using System.Resources;

using DE.Velmerix.UniConf.Base.Interfaces;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Model.DataLogger;
using DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Conf;
using DE.Velmerix.UniConf.Gui.Controller.Proj;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.Controller
{
    /// <summary>
    /// The measurement configurations of the project summary.
    /// </summary>
    public class ConfigurationsCtrlTests
    {
        /// <summary>
        /// Expected error texts come from the controller's own resources, so the checks match
        /// whatever culture is current.
        /// </summary>
        private static readonly ResourceManager Res = ConfigurationsCtrl.Res;

        [Fact]
        public void NameChecks()
        {
            ConfigurationsCtrl configs = CompleteControl.GetInstance().OpenSummary(new ProjectSummary()).Configs;
            ConfigurationCtrl config = configs.CreateConfig("Config", eLoggerType.Art1130101);

            // CheckConfigName returns null for an acceptable name and an error text otherwise; the
            // empty name gets its own text.
            Assert.Equal(Res.GetString("ErrNameEmpty"), ConfigurationsCtrl.CheckConfigName("", configs, null));
            // 32 characters is the longest name accepted; 33 is too long.
            Assert.Null(ConfigurationsCtrl.CheckConfigName(new string('a', 32), configs, null));
            Assert.Equal(Res.GetString("ErrNameLong"), ConfigurationsCtrl.CheckConfigName(new string('a', 33), configs, null));
            // A dot is not allowed in a configuration name.
            Assert.Equal(Res.GetString("ErrNameChar"), ConfigurationsCtrl.CheckConfigName("a.b", configs, null));
            // The duplicate check on names is case-sensitive: Config clashes with the existing
            // one, config does not.
            Assert.Equal(Res.GetString("ErrNameDup"), ConfigurationsCtrl.CheckConfigName("Config", configs, null));
            Assert.Null(ConfigurationsCtrl.CheckConfigName("config", configs, null));
            // Passing the configuration itself as the third argument leaves its own name out of
            // the duplicate check, as for a rename.
            Assert.Null(ConfigurationsCtrl.CheckConfigName("Config", configs, config));

            // File names carry the dot and compare ignoring case.
            Assert.Equal(Res.GetString("ErrNameDup"), ConfigurationsCtrl.CheckConfigFilename("config.cfg", configs, null));
            // A different name passes even with an upper-case extension.
            Assert.Null(ConfigurationsCtrl.CheckConfigFilename("Other.CFG", configs, null));

            // A refused name is not taken.
            config.Name = "a;b";
            // Setting Name runs the same check and keeps the previous name when the new one fails.
            Assert.Equal("Config", config.Name);
        }

        [Fact]
        public void CreateConfigTakesThePresetOfTheLoggerType()
        {
            ConfigurationsCtrl configs = CompleteControl.GetInstance().OpenSummary(new ProjectSummary()).Configs;

            // Same requested name for both, with different logger types.
            ConfigurationCtrl uc2 = configs.CreateConfig("Config", eLoggerType.Art1131801);
            ConfigurationCtrl uc3 = configs.CreateConfig("Config", eLoggerType.Art1273300);

            // The second Config is renamed Config2, and its file name follows with .CFG.
            Assert.Equal("Config2", uc3.Name);
            Assert.Equal("Config2.CFG", uc3.FileName);
            // The Art1131801 preset has four CAN interfaces, the first two high-speed, and one C
            // output.
            Assert.Equal(new[] { true, true, false, false }, uc2.Interfaces.CanInterfacesList.Select(c => c.IsHighSpeed));
            Assert.Single(uc2.SignalOutputs.OutputsC);
            // The Art1273300 preset has 9 CAN and 5 Ethernet interfaces and 4 C outputs.
            Assert.Equal(9, uc3.Interfaces.CanInterfacesList.Count());
            Assert.Equal(5, uc3.Interfaces.EthInterfacesList.Count());
            Assert.Equal(4, uc3.SignalOutputs.OutputsC.Count());
            // The summary table lists the configurations by their Display column in creation
            // order.
            Assert.Equal(new[] { "Config", "Config2" }, CompleteControl.GetInstance().ConfigsTable.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Display"]));

            // The GUID of the configuration is the one its file on the logger carries.
            var logger = new UC3L1270404 { Configuration = (RecordingConfiguration)uc3.Model };
            using (var creator = new Rec09Creator())
            {
                // A UC3L1270404 carrying this configuration is accepted by the creator, so the
                // overview describes it.
                Assert.True(creator.CanHandle(logger));
                using (var overview = creator.GetRec09Overview())
                    Assert.Equal(uc3.ConfGuid3, overview.Guid.ToString());
            }
            // ConfGuid differs from ConfGuid3, so the logger's file carries the ConfGuid3 form
            // only.
            Assert.NotEqual(uc3.ConfGuid, uc3.ConfGuid3);
        }
    }
}
