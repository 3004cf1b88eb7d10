/*
 * Fills the milling base fields for items of ISO type 304_7 or machine type MILL_SOLID_THREAD
 * under mask 4, sub-number 045, as a name-giving cutter. GetData reads diameters and lengths,
 * derives the influence length through a chain of fallbacks and builds a keyword from DC and TP.
 */
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	internal class pt304_7 : MCMillingBaseExt
	{
		public float DMConflict { get; set; }
		public float CWidth { get; set; }
		public bool CenterCut { get; set; }

		#region Overrides
		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "304_7" || item.ClassInfo.MCType == "MILL_SOLID_THREAD";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();

			MaskNr = 4;
			MasksSubNr = 045;
			Cutter = true;
			NameGiving = true;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);
			DMC = item.GetPropertyAsFloat("DC");
			// CW is used when positive, otherwise APMX.
			CLength = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("APMX");
			NeckDia = item.GetPropertyAsFloat("DN");
			UseLength = item.GetPropertyAsFloat("LU");
			// The conflict diameter comes straight from DHUB and the conflict length from LBX,
			// with no fallbacks.
			DMConflict = item.GetPropertyAsFloat("DHUB");
			ZConflict = item.GetPropertyAsFloat("LBX");
			Length = item.GetPropertyAsFloat("OAL");
			// When OAL is nonzero and equals LPR, the influence length is OAL minus LS. Otherwise
			// it is LPR if positive, else OAL, and LTA is used only if the result is still zero.
			if (item.GetPropertyAsFloat("OAL") != 0f &&
				item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
			{
				ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
			}
			else
			{
				ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL");
			}
			if (ZInfluence == 0)
			{
				ZInfluence = item.GetPropertyAsFloat("LTA");
			}
			CWidth = item.GetPropertyAsFloat("DCN");
			DMMin = item.GetPropertyAsFloat("TP");
			// KeyWord joins the raw DC and TP strings, for example "8x1.25".
			KeyWord = item.GetProperty("DC") + "x" + item.GetProperty("TP");
			CenterCut = item.GetProperty("IsCenterCutting") == "1";
		}
		#endregion
	}
}
