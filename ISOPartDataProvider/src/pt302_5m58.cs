/*
 * Handles 302_5 and 302_5_DH drills whose DCON and DCONMS both differ from DC, with sub-mask 58.
 * It overwrites the base drill lengths and neck diameter with fallback chains. The conflict values
 * from the base are replaced only when better data exists.
 */
using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class pt302_5m58 : ptGenericDrill
    {
        public override bool IsMatchingType(IToolItem item)
        {
            // The comparison is on raw strings, so "10" and "10.0" count as different and the item
            // lands here rather than in pt302_5m57.
            return (item.ClassInfo.ISOType == "302_5" || item.ClassInfo.ISOType == "302_5_DH") &&
                item.GetProperty("DCON") != item.GetProperty("DC") && item.GetProperty("DCONMS") != item.GetProperty("DC");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 58;
            this.WearPart = 0;
        }

        /// <remarks>
        /// These tools might stay incomplete, due to geometrical definition.
        /// </remarks>
        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Tries LU first, then LU_1, and uses LCF when neither is positive.
            this.CLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") :
                item.GetPropertyAsFloat("LU_1") > 0 ? item.GetPropertyAsFloat("LU_1") : item.GetPropertyAsFloat("LCF");
            this.UseLength = item.GetPropertyAsFloat("LN") > 0 ? item.GetPropertyAsFloat("LN") : item.GetPropertyAsFloat("LCF");
            this.NeckDia = item.GetPropertyAsFloat("DN") > 0 ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("DC");

            // The base set DMConflict to the larger of DCON and DCONMS; DCONMS_1 is used only when
            // both of those gave 0.
            if (this.DMConflict == 0)
                this.DMConflict = item.GetPropertyAsFloat("DCONMS_1");

            // Without a positive LBX, the base value of OAL minus LS stays.
            if (item.GetPropertyAsFloat("LBX") > 0)
                this.ZConflict = item.GetPropertyAsFloat("LBX");
        }
    }
}
