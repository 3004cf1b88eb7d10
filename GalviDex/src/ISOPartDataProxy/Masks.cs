namespace GalviDex.ISOPartDataProxy
{
    /// <summary>
    /// Tool template masks and sub-masks. The program's template numbers are not in these files: a
    /// member takes the number its name ends with after an underscore where it has one, else a
    /// distinct value.
    /// </summary>
    public enum Masks
    {
        MillingToolDIN8272503 = 3,
        MillingToolDIN8272503_19 = 19,
        MillingToolDIN8272503_19_1 = 1,
        MillingToolDIN8272503_19_2 = 2,
        MillingToolDIN8272505_2 = 2,
        MillingToolDIN8272505_2501 = 2501,
        MillingToolDIN8272505_2501_1 = 1,
        MillingToolDIN8272506 = 6,
        MillingToolDIN8272506_35 = 35,
        MillingToolDIN8272506_37 = 37,
        MillingToolDIN8272506_43 = 43,
        MillingToolDIN8272506_44 = 44,
        Reamer = 11,
        Reamer311_5 = 5,
        Reamer311_6 = 6,
    }
}
