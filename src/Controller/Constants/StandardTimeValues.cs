/*
 * Lists the selectable values for channel rasters, condition rise and fall delays, send signal
 * rasters and diagnostic request rasters, each in ascending order.
 */
using DE.Velmerix.UniConf.Base.Model.Protocols.Asam.Xcp;

namespace DE.Velmerix.UniConf.Gui.Controller.Constants
{
	public static class StandardTimeValues
	{
		public static uint[] UC2pChannelRaster = { 
			  100,       200,       500,   
			 1000,      2000,      5000,    
		    10000,     20000,     50000,   
		   100000,    200000,    250000,   
		   500000,   1000000,   2000000,   
		  3000000,   5000000,  10000000,   
		 20000000,  30000000,  60000000,   
		120000000, 180000000, 300000000,     
		600000000,1200000000,1800000000,     
		3600000000                                                        };

		/// <summary>
		/// Starts at 0, unlike the channel raster list, so a zero delay can be chosen.
		/// </summary>
		public static uint[] UC2pConditionRiseDelay = {
				   0,     100,     200,     500,
			    1000,    2000,    5000,   10000,
			   20000,   50000,  100000,  200000,
			  500000, 1000000, 2000000, 3000000,
			 5000000,10000000,20000000,30000000,
			60000000,120000000,180000000,300000000,
			600000000,1200000000,1800000000,3600000000
		};

		/// <summary>
		/// Same as the rise delay list except for one extra last entry, uint.MaxValue.
		/// </summary>
		public static uint[] UC2pConditionFallDelay = {
				   0,     100,     200,     500,
			    1000,    2000,    5000,   10000,
			   20000,   50000,  100000,  200000,
			  500000, 1000000, 2000000, 3000000,
			 5000000,10000000,20000000,30000000,
			60000000,120000000,180000000,300000000,
			600000000,1200000000,1800000000,3600000000,4294967295
		};

		/// <summary>
		/// Tops out at 60000, much lower than UC2pChannelRaster, whose largest entry is 3600000000.
		/// </summary>
		public static uint[] UC2pSendSignalRaster = {
				   1,      2,       5,
				  10,     20,      50,
				 100,    200,     250,
				 500,   1000,    2000,
				3000,   5000,   10000,
				20000,  30000,  60000
		};

		public static uint[] UC2pDiagRequestRaster = {
									 50000,	100000,
									200000,	500000,
								   1000000,  2000000,
								   5000000, 10000000
		};
	}
}
