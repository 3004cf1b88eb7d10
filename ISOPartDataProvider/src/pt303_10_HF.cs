/*
 * Selects items whose ISO type is 303_10_HF or whose machine type is MILL_HIGH_FEED and copies
 * their property codes into the ptGenericMill fields and the extra fields declared here.
 * GetDefaults fixes the mask numbers and the cutter flag. GetData then reads each value from the
 * item, and several values fall back to a second code or a computed value when the first is not
 * positive.
 */
using System;
using System.Linq;
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	internal class pt303_10_HF : ptGenericMill
	{
		public float NeckDia { get; set; }
		public float UseLength { get; set; }
		public float CRadius { get; set; }
		public float ZConflict { get; set; }
		public float DMConflict { get; set; }
		public float CWidth { get; set; }
		public float ZNose { get; set; }
		public float CMainArc { get; set; }
		public bool AdjZ { get; set; }
		public float ZMin { get; set; }
		public float ZMax { get; set; }
		public float DMMax { get; set; }
		public string U1 { get; set; }

		#region Overrides

		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "303_10_HF" 
			    || item.ClassInfo.MCType == "MILL_HIGH_FEED";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MaskNr = 2;
			MasksSubNr = 291;
			Cutter = true;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);
			NeckDia = item.GetPropertyAsFloat("DN");
			// LH is listed ahead of LU in the candidates handed to FirstNonZero.
			UseLength =
				new[] {
					item.GetPropertyAsFloat("LH"),
					item.GetPropertyAsFloat("LU")
				}.FirstNonZero();
			CRadius = item.GetPropertyAsFloat("RE");
			CMainArc = item.GetPropertyAsFloat("KAPR");
			// When LBX is not positive the conflict length is derived as OAL minus LS, so OAL 120
			// and LS 45 give 75.
			ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
			// DF is used when positive; otherwise the larger of DCON and DCONMS is taken, so DCON
			// 20 and DCONMS 25 give 25.
			DMConflict = item.GetPropertyAsFloat("DF") > 0 ? item.GetPropertyAsFloat("DF") : Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
			CWidth = item.GetPropertyAsFloat("DCN");
			// Only the exact string "1" sets AdjZ; any other value, including an empty string,
			// leaves it false.
			AdjZ = item.GetProperty("ADJBY") == "1";
			ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
			ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
			DMMin = item.GetPropertyAsFloat("PRFRAD2");
			DMMax = item.GetPropertyAsFloat("PRFRAD");
			CenterCut = item.GetProperty("IsCenterCutting") == "1";
			U1 = item.GetProperty("RMPX");
		}
		#endregion
	}
}
