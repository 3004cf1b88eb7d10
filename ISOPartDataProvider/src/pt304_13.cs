/*
 * Fills the milling base fields for items of ISO type 304_13 or machine type
 * MILL_SOLID_CORNER_ROUNDING under mask 4, sub-number 042, as a name-giving cutter. GetData reads
 * diameters and lengths, stores the profile radius negated and clears the use length and conflict
 * values.
 */
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	internal class pt304_13 : MCMillingBaseExt
	{
		public float DMConflict { get; set; }
		public float CWidth { get; set; }
		public float CRadius { get; set; }
		public float DMNose { get; set; }
		public bool CenterCut { get; set; }

		#region Overrides
		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "304_13" || item.ClassInfo.MCType == "MILL_SOLID_CORNER_ROUNDING";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MaskNr = 4;
			MasksSubNr = 042;
			Cutter = true;
			NameGiving = true;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);

			DMC = item.GetPropertyAsFloat("DC");
			CLength = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("APMX");
			// The radius is stored with a negative sign, so PRFRAD 3 becomes -3. KeyWord below
			// still shows the unsigned raw string.
			CRadius = -item.GetPropertyAsFloat("PRFRAD");
			NeckDia = item.GetPropertyAsFloat("DHUB");
			// These three values are reset to zero regardless of what base.GetData supplied.
			UseLength = 0;
			DMConflict = 0;
			ZConflict = 0;
			Length = item.GetPropertyAsFloat("OAL");
			// When OAL is nonzero and equals LPR, the influence length is OAL minus LS. Otherwise
			// it is LPR if positive, else OAL, and if the result is still zero, LTA is used.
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
			DMNose = item.GetPropertyAsFloat("DC_2");
			KeyWord = item.GetProperty("DC") + " / R" + item.GetProperty("PRFRAD");
			CenterCut = item.GetProperty("IsCenterCutting") == "1";
		}
		#endregion
	}
}
