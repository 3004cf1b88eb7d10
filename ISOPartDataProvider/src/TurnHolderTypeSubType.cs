namespace ISOPartDataProvider
{
    /// <summary>
    /// Sub-masks of the turning holder templates. The program's template numbers are not in these
    /// files and no name ends with one, so each takes a distinct value above the literal sub-mask
    /// numbers the classes use.
    /// </summary>
    internal enum TurnHolderTypeSubType
    {
        CIBNDIN = 1001,
        CIBNDIN_OAL_Not_OK = 1002,
        CIBNDIN_OAL_OK = 1003,
        ESBBDINC = 1004,
        ESICR = 1005,
        ESICRL = 1006,
        ESSNR = 1007,
        ES_INTNRCD = 1008,
        ES_INTNRCE = 1009,
        ES_INTNRCF = 1010,
        ES_INTNRCL = 1011,
        ES_INTNRCR = 1012,
        ES_INTZKDCD = 1013,
        ES_INTZKDCE = 1014,
        ES_INTZKDCF = 1015,
        ES_INTZKDCL = 1016,
        FMOD_INTNRCB = 1017,
        FMOD_INTNRCD = 1018,
        FMOD_INTNRCE = 1019,
        FMOD_INTNRCL = 1020,
        FMOD_INTNRCY = 1021,
        FMOD_INTZKDCB = 1022,
        FMOD_INTZKDCD = 1023,
        FMOD_INTZKDCE = 1024,
        FMOD_INTZKDCL = 1025,
    }
}
