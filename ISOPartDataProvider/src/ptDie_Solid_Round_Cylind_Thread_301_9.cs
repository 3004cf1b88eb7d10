/*
 * Maps thread-die tool items, matched by ISO type "301_9" or by MCType, onto accessory data with
 * sub-mask 230. GetData reads TD, TP and TPI into length, radius and main arc, reads NOF as the
 * tooth count, and builds a keyword from TP or TPI.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class ptDie_Solid_Round_Cylind_Thread_301_9 : ptAccessoryBase
    {
        public float CLength { get; set; }
        public float CRadius { get; set; }
        public float CMainArc { get; set; }
        public Int16 Teeth { get; set; }
        public string KeyWord { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "301_9" || item.ClassInfo.MCType == "DIE_SOLID_ROUND_CYLIND_THREAD";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 230;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            CLength = item.GetPropertyAsFloat("TD");    // Length
            CRadius = item.GetPropertyAsFloat("TP");    // Radius
            CMainArc = item.GetPropertyAsFloat("TPI");  // MainArc
            Teeth = item.GetPropertyAsShort("NOF");       // Zähne
            // TP is checked first, so when TP and TPI are both positive the keyword uses TP. The
            // raw property text is appended, so a TP of 1.5 gives "TP 1.5". When neither is
            // positive the keyword is an empty string.
            KeyWord = (item.GetPropertyAsFloat("TP") > 0 ? "TP " + item.GetProperty("TP") :
                (item.GetPropertyAsFloat("TPI") > 0 ? "TPI " + item.GetProperty("TPI") : "")); // Schlüsselwort
        }
    }
}
