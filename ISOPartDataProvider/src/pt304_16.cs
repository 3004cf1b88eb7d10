/*
 * Fills the milling base fields for items of ISO type 304_16 or machine type
 * MILL_SOLID_SAWING_BLADE under mask 4, sub-number 184. GetData reads diameters, widths and
 * lengths, falling back to LF, DHUB or BCD when the first code is not positive.
 */
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	internal class pt304_16 : MCMillingBaseExt
	{
		public float CRadius { get; set; }
		public float CWidth { get; set; }
		public float ZNose { get; set; }

		#region Overrides
		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "304_16" || item.ClassInfo.MCType == "MILL_SOLID_SAWING_BLADE";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MaskNr = 4;
			MasksSubNr = 184;
			Cutter = true;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);
			DMC = item.GetPropertyAsFloat("DC");
			// The candidates are tried in the order CW, CWN, then LF, and LF is read only while
			// the result is exactly zero.
			CLength = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWN");
			if (CLength == 0)
			{
				CLength = item.GetPropertyAsFloat("LF");
			}
			// DHUB is used when positive, otherwise BCD.
			NeckDia = item.GetPropertyAsFloat("DHUB") > 0 ? item.GetPropertyAsFloat("DHUB") : item.GetPropertyAsFloat("BCD");
			Length = item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LF");
			ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LF");
			ZNose = item.GetPropertyAsFloat("AZ");
			// The candidates are tried in the order DCN, DHUB, then BCD, and BCD is the last
			// resort when the value is still zero.
			CWidth = item.GetPropertyAsFloat("DCN") > 0 ? item.GetPropertyAsFloat("DCN") : item.GetPropertyAsFloat("DHUB");
			if (CWidth == 0)
			{
				CWidth = item.GetPropertyAsFloat("BCD");
			}
			// KeyWord joins DC with CW, or with LF when the CW string is empty, for example
			// "63x1.6".
			KeyWord = item.GetProperty("DC") + "x" + (item.GetProperty("CW") != "" ? item.GetProperty("CW") : item.GetProperty("LF"));
		}
		#endregion
	}
}
