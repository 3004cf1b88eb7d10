/*
 * Accepts items of ISO type 303_4_FC, 303_6, 303_5 or 313_5, or of four machine types, but only
 * when the item has no CHW value. GetData chooses one of three mask sub-numbers from OAL and BSR,
 * then reads the shared values. Finally it fills only the fields that belong to the chosen
 * sub-number, so the branches at the end depend on the choice made at the start.
 */
using System;
using System.Linq;
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	internal class pt303_4_FC : ptGenericMill
	{
		public float NeckDia { get; set; }
		public float UseLength { get; set; }
		public float CRadius { get; set; }
		public float ZConflict { get; set; }
		public float DMConflict { get; set; }
		public float CWidth { get; set; }
		public float ZNose { get; set; }

		#region Overrides

		public override bool IsMatchingType(IToolItem item)
		{
			// The ORs are grouped, so the empty-CHW condition applies to every listed type.
			// throwIfGetDataFails is passed through to the property read.
			return (item.ClassInfo.ISOType == "303_4_FC" ||
					item.ClassInfo.ISOType == "303_6" ||
					item.ClassInfo.ISOType == "303_5" ||
					item.ClassInfo.ISOType == "313_5" ||
					item.ClassInfo.MCType == "MILL_SEM_FACE" ||
					item.ClassInfo.MCType == "MILL_SEM_CENTER_CUT" ||
					item.ClassInfo.MCType == "MILL_SEM_NON_CENTER_CUT" ||
					item.ClassInfo.MCType == "MILL_SEM_BURR") &&
					string.IsNullOrEmpty(item.GetProperty<string>("CHW", throwIfGetDataFails));
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MaskNr = 2;
			MasksSubNr = 012;
			Cutter = true;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);
			// The two checks run in order, so a positive BSR gives 183 even when OAL is zero. OAL
			// 0 with no BSR gives 026, and otherwise the 012 set by GetDefaults remains.
			if (item.GetPropertyAsFloat("OAL") == 0)
			{
				MasksSubNr = 026;
			}
			if (item.GetPropertyAsFloat("BSR") > 0)
			{
				MasksSubNr = 183;
			}
			NeckDia = item.GetPropertyAsFloat("DN");
			UseLength = 
				new[] { 
					item.GetPropertyAsFloat("LH"), 
					item.GetPropertyAsFloat("LU") 
				}.FirstNonZero();
			CRadius = item.GetPropertyAsFloat("RE");
			ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
			DMConflict = item.GetPropertyAsFloat("DF") > 0 ? item.GetPropertyAsFloat("DF") : Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
			// CenterCut is cleared only when DCN is nonzero; a zero DCN leaves the value it
			// already had. KeyWord reads as DC, then "-R ", then RE, for example "10-R 0.5".
			if (MasksSubNr == 012)
			{
				CWidth = item.GetPropertyAsFloat("DCN");
				if (CWidth != 0)
				{
					CenterCut = false;
				}
				KeyWord = item.GetProperty("DC") + "-R " + item.GetProperty("RE");
			}
			if (MasksSubNr == 183)
			{
				// For 183 the BSR value replaces the RE radius read above. ZNose takes RE when it
				// is positive, else PRFRAD.
				CRadius = item.GetPropertyAsFloat("BSR");
				ZNose = item.GetPropertyAsFloat("RE") > 0 ? item.GetPropertyAsFloat("RE") : item.GetPropertyAsFloat("PRFRAD");
			}
			// Sub-number 026 clears the use length and both conflict values computed above.
			if (MasksSubNr == 026)
			{
				UseLength = 0;
				DMConflict = 0;
				ZConflict = 0;
			}
		}
		#endregion
	}
}
