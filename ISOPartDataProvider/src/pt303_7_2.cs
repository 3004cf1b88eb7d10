/*
 * Fills the milling base fields for items of ISO type 303_7 or machine type MILL_SEM_VGROOVE.
 * GetDefaults starts with mask sub-number 018. GetData switches to 014 when RE or PRFRAD is
 * positive and to 015 when DN is zero, then reads all shared values. At the end it fills the
 * radius, free angle, center-cut flag and keyword according to the chosen sub-number.
 */
using System;
using System.Linq;
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	internal class pt303_7_2 : MCMillingBaseExt
	{
		public float CMainArc { get; set; }
		public float DMConflict { get; set; }
		public float DMNose { get; set; }
		public float CWidth { get; set; }
		public float CRadius { get; set; }
		public float CFreeArc { get; set; }
		public bool CenterCut { get; set; }

		#region Overrides
		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "303_7" || item.ClassInfo.MCType == "MILL_SEM_VGROOVE";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MaskNr = 2;
			MasksSubNr = 018;
			Cutter = true;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);
			// The DN check runs second, so it overrides the radius check. RE 0.5 with DN 0 ends at
			// 015, RE 0.5 with DN 8 ends at 014, and no radius with DN 8 stays at 018.
			if (item.GetPropertyAsFloat("RE") > 0 ||
				item.GetPropertyAsFloat("PRFRAD") > 0)
			{
				MasksSubNr = 014;
			}
			if (item.GetPropertyAsFloat("DN") == 0)
			{
				MasksSubNr = 015;
			}
			DMC = item.GetPropertyAsFloat("DC");
			Length = item.GetPropertyAsFloat("OAL");
			CLength = item.GetPropertyAsFloat("APMX");
			CMainArc = item.GetPropertyAsFloat("KAPR");
			// When DN is not positive, BD is used, so DN 0 both selects sub-number 015 and makes
			// BD the neck diameter.
			NeckDia = item.GetPropertyAsFloat("DN") > 0 ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("BD");
			UseLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("LH");
			// This is a three-step fallback: DF, then the larger of DCON and DCONMS, then DMM.
			// Each later step runs only while the value is exactly zero.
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
			// When OAL is nonzero and equals LPR, the influence length is OAL minus LS; otherwise
			// it is LPR if positive, else LTA.
			if (item.GetPropertyAsFloat("OAL") != 0 &&
				item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
			{
				ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
			}
			else
			{
				ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");
			}
			// The candidates are tried in the order DCX, DC_2, then DC2, and DC2 is read only when
			// the result is still exactly zero.
			DMNose = item.GetPropertyAsFloat("DCX") > 0 ? item.GetPropertyAsFloat("DCX") : item.GetPropertyAsFloat("DC_2");
			if (DMNose == 0)
			{
				DMNose = item.GetPropertyAsFloat("DC2");
			}
			CWidth = item.GetPropertyAsFloat("DCN");
			// ZEFP wins when positive; otherwise NOF is used, whatever its value.
			Teeth =
				item.GetPropertyAsShort("ZEFP") > 0 ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
			// By default CenterCut is true only when DCN is zero; for sub-numbers 014 and 015 the
			// item's IsCenterCutting flag replaces this.
			CenterCut = CWidth == 0;
			if (MasksSubNr == 018)
			{
				// KeyWord reads as DC2, then KAPR, then a degree sign, for example "12 90°".
				KeyWord = item.GetProperty("DC2") + " " + item.GetProperty("KAPR") + "°";
			}
			if (MasksSubNr == 014 ||
				MasksSubNr == 015)
			{
				CRadius = item.GetPropertyAsFloat("RE") > 0 ? item.GetPropertyAsFloat("RE") : item.GetPropertyAsFloat("PRFRAD");
				CFreeArc = item.GetPropertyAsFloat("PRFA");
				CenterCut = item.GetProperty("IsCenterCutting") == "1";
				KeyWord = item.GetProperty("DC2");
			}
		}
		#endregion
	}
}
