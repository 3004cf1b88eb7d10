 /*
  * Common base for the stepped solid drills. It adds a free arc, a nose diameter, ZNose and a
  * Standard flag, which the subclasses fill.
  */
 using GalviDex.ISOPartDataProxy;

 namespace ISOPartDataProvider
 {
    class ptDrill_Solid_Step : ptGenericDrill
    {
        public float CFreeArc { get; set; }
        public float DMNose { get; set; }
        public float ZNose { get; set; }
        public bool Standard { get; set; }
    }
 }
