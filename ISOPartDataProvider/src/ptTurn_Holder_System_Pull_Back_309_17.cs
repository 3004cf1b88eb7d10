/*
 * Fills turning-holder fields for ISO type 309_17 or the TURN_HOLDER_SYSTEM_PULL_BACK MC type with
 * sub number 131, taking NeckDia and UseLength from BDRED and LDRED and the lengths and corner
 * angle from L, OAL and EPSR.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class ptTurn_Holder_System_Pull_Back_309_17 : ptGenericTurningHolder
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "309_17" ||
                   item.ClassInfo.MCType == "TURN_HOLDER_SYSTEM_PULL_BACK";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 131;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            NeckDia = item.GetPropertyAsFloat("BDRED");
            UseLength = item.GetPropertyAsFloat("LDRED");
            CLength = item.GetPropertyAsFloat("L");
            Length = item.GetPropertyAsFloat("OAL");
            CArc = item.GetPropertyAsFloat("EPSR");
        }
    }
}
