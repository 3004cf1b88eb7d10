/*
 * Fills the milling base fields for items of ISO type 304_12 or machine type
 * MILL_SOLID_CONVEX_PROFILE under mask 4, sub-number 041. GetData reads the diameters, width,
 * radius and lengths from the item's property codes, with single fallbacks.
 */
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	internal class pt304_12 : MCMillingBaseExt
	{
		public float CRadius { get; set; }

		#region Overrides
		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "304_12" || item.ClassInfo.MCType == "MILL_SOLID_CONVEX_PROFILE";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MaskNr = 4;
			MasksSubNr = 041;
			Cutter = true;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);
			DMC = item.GetPropertyAsFloat("DC");
			// CW is used when positive, otherwise CWN.
			CLength = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWN");
			CRadius = item.GetPropertyAsFloat("PRFRAD");
			NeckDia = item.GetPropertyAsFloat("DHUB");
			Length = item.GetPropertyAsFloat("OAL");
			// LPR is used when positive, otherwise the full OAL.
			ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL");
			// KeyWord joins the raw DC and PRFRAD strings, for example "20 / R4".
			KeyWord = item.GetProperty("DC") + " / R" + item.GetProperty("PRFRAD");
		}
		#endregion
	}
}
