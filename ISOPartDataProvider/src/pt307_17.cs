/*
 * Fills the milling base fields for items of ISO type 307_17 or machine type MILL_INDEX_DIE under
 * mask 2, sub-number 017. GetData reads diameters and lengths from the item's property codes and
 * uses NOF as the tooth count.
 */
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	internal class pt307_17 : MCMillingBaseExt
	{
		public short Following { get; set; }
		public float CRadius { get; set; }

		#region Overrides
		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "307_17" || item.ClassInfo.MCType == "MILL_INDEX_DIE";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MaskNr = 2;
			// Cutter is not set here, so it keeps whatever base.GetDefaults assigns.
			MasksSubNr = 017;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);
			DMC = item.GetPropertyAsFloat("DC");
			NeckDia = item.GetPropertyAsFloat("BD");
			UseLength = item.GetPropertyAsFloat("LH");
			Length = item.GetPropertyAsFloat("OAL");
			// When OAL is nonzero and equals LPR, the influence length is OAL minus LS; otherwise
			// LPR is used even when it is zero.
			if (item.GetPropertyAsFloat("OAL") != 0f &&
				item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
			{
				ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
			}
			else
			{
				ZInfluence = item.GetPropertyAsFloat("LPR");
			}
			CRadius = item.GetPropertyAsFloat("PRFRAD");
			// ZConflict is always OAL minus LS, without checking LBX, so OAL 100 and LS 40 give
			// 60.
			ZConflict = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
			// The same NOF value feeds both Following and Teeth.
			Following = item.GetPropertyAsShort("NOF");
			Teeth = item.GetPropertyAsShort("NOF");
		}
		#endregion
	}
}
