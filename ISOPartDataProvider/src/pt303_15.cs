/*
 * Fills the milling base fields for items of ISO type 303_15 or machine type
 * MILL_SEM_THREAD_DRILL. GetDefaults marks the item as a center-cutting, name-giving cutter with
 * fixed mask numbers. GetData replaces the base data with values read from the item's property
 * codes, and several values have a single fallback code.
 */
using System;
using System.Linq;
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	internal class pt303_15 : MCMillingBaseExt
	{
		public float CFreeArc { get; set; }
		public float CRadius { get; set; }
		public float DMConflict { get; set; }
		public float CMainArc { get; set; }
		public float ZNose { get; set; }
		public float DMNose { get; set; }
		public float DMMax { get; set; }
		public bool CenterCut { get; set; }

		#region Overrides
		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "303_15" || item.ClassInfo.MCType == "MILL_SEM_THREAD_DRILL";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MaskNr = 2;
			MasksSubNr = 227;
			// GetData here never assigns CenterCut, so the value set in this method is the one it
			// keeps.
			CenterCut = true;
			NameGiving = true;
			Cutter = true;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);
			DMC = item.GetPropertyAsFloat("DC");
			CLength = item.GetPropertyAsFloat("APMX");
			CMainArc = item.GetPropertyAsFloat("KAPR");
			CArc = item.GetPropertyAsFloat("PNA");
			NeckDia = item.GetPropertyAsFloat("DN");
			UseLength = item.GetPropertyAsFloat("LU");
			DMConflict = item.GetPropertyAsFloat("DF") > 0 ? item.GetPropertyAsFloat("DF") : Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
			// Unlike the other types in this set, LBX is taken as is, with no OAL minus LS
			// fallback when it is zero.
			ZConflict = item.GetPropertyAsFloat("LBX");
			Length = item.GetPropertyAsFloat("OAL");
			// When OAL is nonzero and equals LPR, the influence length is OAL minus LS. Otherwise
			// LPR is used even when it is zero, since there is no LTA fallback.
			if (item.GetPropertyAsFloat("OAL") != 0 &&
				item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
			{
				ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
			}
			else
			{
				ZInfluence = item.GetPropertyAsFloat("LPR");
			}
			ZNose = item.GetPropertyAsFloat("LH");
			CFreeArc = item.GetPropertyAsFloat("PRFA");
			DMNose = item.GetPropertyAsFloat("DC2");
			// TPN and TPX are used when positive, and each falls back to TP. An item that gives
			// only TP 1.5 therefore gets both DMMin and DMMax as 1.5.
			DMMin = item.GetPropertyAsFloat("TPN") > 0 ? item.GetPropertyAsFloat("TPN") : item.GetPropertyAsFloat("TP");
			DMMax = item.GetPropertyAsFloat("TPX") > 0 ? item.GetPropertyAsFloat("TPX") : item.GetPropertyAsFloat("TP");
			// NOF wins whenever its string is non-empty; ZEFP is read only when NOF is null or
			// empty.
			Teeth = String.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
		}
		#endregion
	}
}
