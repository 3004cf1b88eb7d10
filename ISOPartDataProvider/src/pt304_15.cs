/*
 * Fills the milling base fields for items of ISO type 304_15 or machine type
 * MILL_SOLID_ANGULAR_PROFILE. GetDefaults sets sub-number 040, and GetData switches to 039 when
 * PRFA is zero. GetData then reads the shared values, falling back to LF and DHUB, and for 039 it
 * adds the main angle and builds a different keyword.
 */
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	internal class pt304_15 : MCMillingBaseExt
	{
		public float CRadius { get; set; }
		public float CWidth { get; set; }
		public float ZNose { get; set; }
		public float DMNose { get; set; }
		public float CFreeArc { get; set; }
		public float CMainArc { get; set; }

		#region Overrides
		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "304_15" || item.ClassInfo.MCType == "MILL_SOLID_ANGULAR_PROFILE";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MaskNr = 4;
			MasksSubNr = 040;
			Cutter = true;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);
			if (item.GetPropertyAsFloat("PRFA") == 0)
			{
				MasksSubNr = 039;
			}
			DMC = item.GetPropertyAsFloat("DC");
			// The candidates are tried in the order CW, CWN, then LF, and LF is read only while
			// the result is still exactly zero.
			CLength = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWN");
			if (CLength == 0)
			{
				CLength = item.GetPropertyAsFloat("LF");
			}
			CRadius = item.GetPropertyAsFloat("RE") > 0 ? item.GetPropertyAsFloat("RE") : item.GetPropertyAsFloat("PRFRAD");
			NeckDia = item.GetPropertyAsFloat("DHUB");
			// OAL and LPR each fall back to LF when they are not positive.
			Length = item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LF");
			ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LF");
			ZNose = item.GetPropertyAsFloat("AZ");
			CFreeArc = item.GetPropertyAsFloat("PRFA");
			DMNose = item.GetPropertyAsFloat("DC_2");
			CWidth = item.GetPropertyAsFloat("DCN") > 0 ? item.GetPropertyAsFloat("DCN") : item.GetPropertyAsFloat("DHUB");
			// RE is shown when its string is not exactly empty, otherwise PRFRAD, for example "16
			// / R2".
			KeyWord = item.GetProperty("DC") + " / R" + (item.GetProperty("RE") != "" ? item.GetProperty("RE") : item.GetProperty("PRFRAD"));
			// Only for 039 is KeyWord replaced, with DC_2 and CW, for example "10x6"; the keyword
			// built on the line above is discarded.
			if (MasksSubNr == 039)
			{
				CMainArc = item.GetPropertyAsFloat("KAPR");
				KeyWord = item.GetProperty("DC_2") + "x" + item.GetProperty("CW");
			}
		}
		#endregion
	}
}
