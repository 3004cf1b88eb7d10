/*
 * Fills the milling base fields for items of ISO type 303_13 or machine type MILL_SEM_THREAD.
 * GetDefaults sets the mask numbers and the cutter and name-giving flags. GetData copies the base
 * data first and then overwrites diameters, lengths, conflict values, keyword and tooth count from
 * the item's property codes, each with ordered fallbacks.
 */
using System;
using System.Linq;
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	internal class pt303_13 : MCMillingBaseExt
	{
		public float DMConflict { get; set; }
		public float CWidth { get; set; }
		public bool CenterCut { get; set; }

		#region Overrides
		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "303_13"
				|| item.ClassInfo.MCType == "MILL_SEM_THREAD";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MaskNr = 2;
			MasksSubNr = 025;
			Cutter = true;
			NameGiving = true;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);
			DMC = item.GetPropertyAsFloat("DC");
			NeckDia = item.GetPropertyAsFloat("DN");
			UseLength = item.GetPropertyAsFloat("LU");
			// APMX is used when positive, otherwise THL.
			CLength = item.GetPropertyAsFloat("APMX") > 0 ? item.GetPropertyAsFloat("APMX") : item.GetPropertyAsFloat("THL");
			Length = item.GetPropertyAsFloat("OAL");
			// When OAL is nonzero and exactly equals LPR, the influence length is OAL minus LS, so
			// OAL 80, LPR 80 and LS 36 give 44. Otherwise it is LPR if positive, else LTA.
			if (item.GetPropertyAsFloat("OAL") != 0f &&
				item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
			{
				ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
			}
			else
			{
				ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");
			}
			// This is a three-step fallback: DF, then the larger of DCON and DCONMS, then DMM.
			// Each later step runs only while the value is still exactly zero, so a negative DF is
			// kept.
			DMConflict = item.GetPropertyAsFloat("DF");
			if (DMConflict == 0)
			{
				DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
			}
			if (DMConflict == 0)
			{
				DMConflict = item.GetPropertyAsFloat("DMM");
			}
			ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
			CWidth = item.GetPropertyAsFloat("DCN");
			// KeyWord takes the raw DC string, not the parsed float, so it keeps the item's own
			// formatting.
			KeyWord = item.GetProperty("DC");
			CArc = item.GetPropertyAsFloat("PNA");
			DMMin = item.GetPropertyAsFloat("TP");
			// NOF is chosen whenever its string is non-empty, even if that string parses to zero;
			// ZEFP is read only when NOF is null or empty.
			Teeth = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
			CenterCut = item.GetProperty("IsCenterCutting") == "1";
		}
		#endregion
	}
}
