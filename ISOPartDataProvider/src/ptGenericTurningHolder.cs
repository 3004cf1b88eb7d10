 /*
  * Base part for turning-cutter drill holders. It declares the shared geometry fields, sets mask
  * number 15 after the base defaults, and reads use length, Z influence and X influence from the
  * item. None of the other fields are set here.
  */
 using GalviDex.ISOPartDataProxy;

 namespace ISOPartDataProvider
 {
    /// <summary>
    /// The basic part for drill holders of the type TURNING_CUTTER like ISO 304/Turning drills
    /// </summary>
    class ptGenericTurningHolder : ISOPartDataBase
    {
        public float DMC { get; set; }
        public float CLength { get; set; }
        public float Length { get; set; }
        public float ZInfluence { get; set; }
        public float XInfluence { get; set; }
        public float NeckDia { get; set; }
        public float UseLength { get; set; }
        public float ZConflict { get; set; }
        public float DMConflict { get; set; }
        public float ZNose { get; set; }
        public float CFreeArc { get; set; }
        public float CMainArc { get; set; }
        public float CArc { get; set; }
        public float DMNose { get; set; }
        public short ArcInfluence { get; set; }
        public bool NameGiving { get; set; }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 15;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            UseLength = item.GetPropertyAsFloat("LH");
            ZInfluence = item.GetPropertyAsFloat("LF");
            // A left-hand holder negates WF: WF 25 gives -25 when HAND is L and 25 otherwise.
            XInfluence = item.GetProperty("HAND") == "L" ? (item.GetPropertyAsFloat("WF") * -1) : item.GetPropertyAsFloat("WF");
        }
    }
 }
