/*
 * Checks the ApiLevels texts and tables for three firmware families. Level -1 reads as unknown, 0
 * as default, a level with no firmware as not available, and known levels as version strings. Each
 * table has a value column and a display column, can start with a default row and is keyed by
 * level. Its highest level must match the family's Max constant.
 */
using System.Data;

using DE.Velmerix.UniConf.Gui.Controller.Constants;
using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.Controller
{
    /// <summary>
    /// API levels: firmware version texts and the combo-box tables bound by Value and Display.
    /// </summary>
    public class ApiLevelsTests
    {
        [Fact]
        public void VersionTextsForUnknownDefaultMissingAndKnownLevels()
        {
            Assert.Equal("unknown", ApiLevels.UC2P_FwVers(-1));
            Assert.Equal("default", ApiLevels.UC3_FwVers(0));
            // Level 7 has no firmware for the UC2PSsl family, while 11 does.
            Assert.Equal("not available", ApiLevels.UC2PSsl_FwVers(7));
            Assert.Equal("V4.80", ApiLevels.UC2P_FwVers(15));
            Assert.Equal("V4.12", ApiLevels.UC2PSsl_FwVers(11));
            Assert.Equal("V3.3.0", ApiLevels.UC3_FwVers(13));
        }

        [Fact]
        public void TablesStartWithTheDefaultRowAndAreKeyedByLevel()
        {
            DataTable table = ApiLevels.UC2PSsl_FwVersTable(true);
            Assert.Equal(ApiLevels.ValueMember, table.Columns[0].ColumnName);
            Assert.Equal(ApiLevels.DisplayMember, table.Columns[1].ColumnName);
            // With true the table starts with the row 0/default, giving 7 rows against the 6 of
            // the table without it.
            Assert.Equal(7, table.Rows.Count);
            Assert.Equal(0, table.Rows[0][ApiLevels.ValueMember]);
            Assert.Equal("default", table.Rows[0][ApiLevels.DisplayMember]);
            // Rows.Find by level works only because the value column is the table's primary key.
            Assert.Equal("V3.71", table.Rows.Find(10)[ApiLevels.DisplayMember]);
            Assert.Equal(6, ApiLevels.UC2PSsl_FwVersTable(false).Rows.Count);
        }

        [Fact]
        public void MaxLevelIsTheHighestLevelOfEachTable()
        {
            // The tables without the default row are used, since row 0 could never be the maximum
            // anyway.
            Assert.Equal(ApiLevels.UC2P_Max, MaxLevel(ApiLevels.UC2P_FwVersTable(false)));
            Assert.Equal(ApiLevels.UC2PSsl_Max, MaxLevel(ApiLevels.UC2PSsl_FwVersTable(false)));
            Assert.Equal(ApiLevels.UC3_Max, MaxLevel(ApiLevels.UC3_FwVersTable(false)));
        }

        private static int MaxLevel(DataTable table)
        {
            // Compute evaluates MAX over the value column with no row filter, and the cast to int
            // matches how levels are stored.
            return (int)table.Compute("MAX(" + ApiLevels.ValueMember + ")", null);
        }
    }
}
