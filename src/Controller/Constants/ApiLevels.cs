/*
 * Maps API levels of three device families (UC2P, UC2P with SSL, UC3) to firmware version strings,
 * either one level at a time or as a DataTable of all known levels. Each family has a private
 * dictionary from level to version and a public maximum level. Lookups return resource texts for
 * negative levels, for level 0 and for levels with no entry.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Text;

namespace DE.Velmerix.UniConf.Gui.Controller.Constants
{
	public static class ApiLevels
	{
#region UniCAN 2P API-Level

		/// <summary>
		/// Resources are looked up by this class's type. They supply the UNKNOWN, DEFAULT and
		/// NOTAVAILABLE texts used below.
		/// </summary>
		private static readonly ResourceManager res = new ResourceManager(typeof(ApiLevels));

		public static int UC2P_Max => __UC2P_Max;
		public const  string DisplayMember = "Display";
		public const  string ValueMember = "Value";

		private static readonly Dictionary<int, string> __UC2P_FwVers = new Dictionary<int, string>()
		{
			[1]  = "V3.01",
			[2]  = "V3.05",
			[3]  = "V3.10",
			[4]  = "V3.11",
			[5]  = "V3.15",
			[6]  = "V3.17",
			[7]  = "V3.26",
			[8]  = "V3.51",
			[9]  = "V3.65",
			[10] = "V3.71",
			[11] = "V4.11",
			[12] = "V4.20",
			[13] = "V4.40",
			[14] = "V4.42",
			[15] = "V4.80",
		};

		/// <summary>
		/// Not derived from the dictionary; it equals that dictionary's highest key, 15, so both
		/// have to change together.
		/// </summary>
		private const int __UC2P_Max = 15;

#endregion

#region UniCAN 2P SSL API-Level

		public static int UC2PSsl_Max => __UC2PSsl_Max;

		/// <summary>
		/// Levels here are sparse: 1–5 and 7 have no entry. So UC2PSsl_FwVers(7) returns the
		/// NOTAVAILABLE text, while level 6 has its own version.
		/// </summary>
		private static readonly Dictionary<int, string> __UC2PSsl_FwVers = new Dictionary<int, string>()
		{
			[6]  = "V3.22",
			[8]  = "V3.51",
			[9]  = "V3.65",
			[10] = "V3.71",
			[11] = "V4.12",
			[12] = "V4.20",
		};

		private const int __UC2PSsl_Max = 12;

#endregion

#region UniCAN 3 API-Level

		public static int UC3_Max => __UC3_Max;

		private static readonly Dictionary<int, string> __UC3_FwVers = new Dictionary<int, string>()
		{
			[1]  = "V1.00",
			[2]  = "V1.21",
			[3]  = "V1.30",
			[4]  = "V1.40",
			[5]  = "V1.50",
			[6]  = "V1.72",
			[7]  = "V1.85",
			[8]  = "V1.90",
			[9]  = "V2.00",
			[10] = "V2.20",
			[11] = "V3.1.0",
			[12] = "V3.2.0",
			[13] = "V3.3.0",
		};

		private const int __UC3_Max = 13;

#endregion

#region FwVers methods

		/// <summary>
		/// Negative levels and 0 are answered before the dictionary lookup, because no dictionary
		/// has key 0. For example, UC2P_FwVers(16) returns the NOTAVAILABLE text.
		/// </summary>
		public static string UC2P_FwVers(int apiLevel)
		{
			if (apiLevel < 0)
			{
				return res.GetString("UNKNOWN");
			}
			else if (apiLevel == 0)
			{
				return res.GetString("DEFAULT");
			}
			else if (!__UC2P_FwVers.ContainsKey(apiLevel))
			{
				return res.GetString("NOTAVAILABLE");
			}
			else
			{
				return __UC2P_FwVers[apiLevel];
			}
		}

		public static string UC2PSsl_FwVers(int apiLevel)
		{
			if (apiLevel < 0)
			{
				return res.GetString("UNKNOWN");
			}
			else if (apiLevel == 0)
			{
				return res.GetString("DEFAULT");
			}
			else if (!__UC2PSsl_FwVers.ContainsKey(apiLevel))
			{
				return res.GetString("NOTAVAILABLE");
			}
			else
			{
				return __UC2PSsl_FwVers[apiLevel];
			}
		}

		public static string UC3_FwVers(int apiLevel)
		{
			if (apiLevel < 0)
			{
				return res.GetString("UNKNOWN");
			}
			else if (apiLevel == 0)
			{
				return res.GetString("DEFAULT");
			}
			else if (!__UC3_FwVers.ContainsKey(apiLevel))
			{
				return res.GetString("NOTAVAILABLE");
			}
			else
			{
				return __UC3_FwVers[apiLevel];
			}
		}

#endregion

#region FwVersTable methods

		/// <summary>
		/// Builds a table with an int Value column as primary key and a string Display column. An
		/// optional first row 0 carries the default text, and the remaining rows follow the
		/// dictionary's enumeration order.
		/// </summary>
		public static DataTable UC2P_FwVersTable(bool withDefault)
		{
			DataTable table = new DataTable("UC2P_FwVersTable")
			{
				Locale = CultureInfo.InvariantCulture
			};
			table.Columns.Add(new DataColumn(ValueMember, typeof(int)));
			table.Columns.Add(new DataColumn(DisplayMember, typeof(string)));
			// The primary key rejects duplicate values; the default row 0 cannot collide because
			// no dictionary uses key 0.
			table.PrimaryKey = new[] { table.Columns[0] };

			if (withDefault)
			{
				table.Rows.Add(0, res.GetString("DEFAULT"));
			}

			foreach (var item in __UC2P_FwVers)
			{
				table.Rows.Add(item.Key, item.Value);
			}

			return table;
		}

		/// <summary>
		/// Same layout as UC2P_FwVersTable; only the source dictionary and the table name differ.
		/// </summary>
		public static DataTable UC2PSsl_FwVersTable(bool withDefault)
		{
			DataTable table = new DataTable("UC2PSsl_FwVersTable")
			{
				Locale = CultureInfo.InvariantCulture
			};
			table.Columns.Add(new DataColumn(ValueMember, typeof(int)));
			table.Columns.Add(new DataColumn(DisplayMember, typeof(string)));
			table.PrimaryKey = new[] { table.Columns[0] };

			if (withDefault)
			{
				table.Rows.Add(0, res.GetString("DEFAULT"));
			}

			foreach (var item in __UC2PSsl_FwVers)
			{
				table.Rows.Add(item.Key, item.Value);
			}

			return table;
		}

		/// <summary>
		/// Same layout again, filled from the UC3 dictionary.
		/// </summary>
		public static DataTable UC3_FwVersTable(bool withDefault)
		{
			DataTable table = new DataTable("UC3_FwVersTable")
			{
				Locale = CultureInfo.InvariantCulture
			};
			table.Columns.Add(new DataColumn(ValueMember, typeof(int)));
			table.Columns.Add(new DataColumn(DisplayMember, typeof(string)));
			table.PrimaryKey = new[] { table.Columns[0] };

			if (withDefault)
			{
				table.Rows.Add(0, res.GetString("DEFAULT"));
			}

			foreach (var item in __UC3_FwVers)
			{
				table.Rows.Add(item.Key, item.Value);
			}

			return table;
		}

#endregion

	}
}
