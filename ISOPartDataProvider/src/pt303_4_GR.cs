/*
 * Copies items of ISO type 313_5 or machine type MILL_SEM_GROOVING into the ptGenericMill fields,
 * marking them as a wear part with mask sub-number 012. GetData reads the neck, radius, conflict
 * and cutting-length values from property codes.
 */
using System;
using System.Linq;
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	internal class pt303_4_GR : ptGenericMill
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
			return (item.ClassInfo.ISOType == "313_5" ||
					item.ClassInfo.MCType == "MILL_SEM_GROOVING");
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			// MaskNr and Cutter are not set here, so they keep whatever base.GetDefaults assigns.
			MasksSubNr = 012;
			WearPart = 1;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);
			NeckDia = item.GetPropertyAsFloat("DN");
			UseLength = item.GetPropertyAsFloat("LN");
			CRadius = item.GetPropertyAsFloat("RE");
			ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
			// There is no DF check here: the conflict diameter is always the larger of DCON and
			// DCONMS.
			DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
			// CW is listed ahead of APMX in the candidates handed to FirstNonZero.
			CLength = new[] { item.GetPropertyAsFloat("CW"), item.GetPropertyAsFloat("APMX") }.FirstNonZero();
		}
		#endregion
	}
}
