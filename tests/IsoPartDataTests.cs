/*
 * Tests that turn tool items into template data: each item is built from "key=value" property
 * strings, passed to PartDataFinder.GetPartData together with the assembly that holds
 * ISOPartDataGeneric, and the test checks which template class is returned and what values that
 * class fills in. Item builds the ToolItem and Part asserts the exact class before casting to it.
 * The last test calls MatchCodeMapping directly to check the match codes that the templates rely
 * on.
 */
using System.Collections.Generic;
using System.Linq;
using GalviDex.ISOPartDataProxy;
using ISOPartDataProvider;
using Xunit;

namespace GalviDex.Tests
{
    public class IsoPartDataTests
    {
        /// <summary>
        /// Splits each property at '=' and keeps only the first two parts, so a value containing
        /// '=' is cut short. A string without '=' fails on p[1], and a repeated key makes
        /// ToDictionary throw. The third dictionary is left empty here; the holder test further
        /// down fills it by hand.
        /// </summary>
        private static IToolItem Item(string isoType, string mcType, params string[] properties)
        {
            var values = properties.Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);
            return new ToolItem(new ToolClassInfo(isoType, mcType), values, new Dictionary<string, string>());
        }

        /// <summary>
        /// Assert.IsType requires the exact class, so a subclass of T fails. The cast goes through
        /// object so that it compiles for any class T, whatever static type GetPartData returns.
        /// </summary>
        private static T Part<T>(IToolItem item) where T : class
        {
            var partData = PartDataFinder.GetPartData(typeof(ISOPartDataGeneric).Assembly, item);
            Assert.IsType<T>(partData);
            return (T)(object)partData;
        }

        [Fact]
        public void AToolItemIsMatchedToItsTemplateClassWhichFillsTheTemplateData()
        {
            // Traced from the asserts: DMC and Length take DC 8.5 and OAL 91, KeyWord joins DC and
            // SIG as "8.5 / 140°", MatchSize1 takes DCON 10, and with HAND=L Sense reads 3.
            var drill = Part<pt302_8>(Item("302_8", "DRILL_SOLID", "DC=8.5", "OAL=91", "LU=43", "SIG=140", "DCON=10", "CCTMS=ZYL", "CCMS=ZYL01G1000", "HAND=L"));
            Assert.Equal(6, drill.MaskNr);
            Assert.Equal(8.5f, drill.DMC);
            Assert.Equal(91f, drill.Length);
            Assert.Equal("8.5 / 140°", drill.KeyWord);
            Assert.Equal(0x10048, drill.MatchM1);
            Assert.Equal(10f, drill.MatchSize1);
            Assert.Equal(3, drill.Sense);
            Assert.Equal("pt302_8", drill.O7);
        }

        [Fact]
        public void AnItemNoClassNamesFallsBackToTheLooseTemplate()
        {
            // Neither the ISO type nor the MC type matches any class here, so the finder returns
            // the loose template rather than failing.
            var loose = PartDataFinder.GetPartData(typeof(ISOPartDataGeneric).Assembly, Item("999_1", "SOMETHING_ELSE", "CCTMS=ZYL"));
            Assert.Equal(typeof(ISOPartDataLoose), loose.GetType());
            Assert.Equal(2, loose.InheritanceLevel);
        }

        [Fact]
        public void TheFinderTakesClassesWithTheirOwnTestDecimalIntegersScrewTypesAndPartHandlerNames()
        {
            // The ISO type is empty here, so the class is found by its MC type alone.
            Assert.Equal("ptGenericDrill", Part<ptGenericDrill>(Item("", "DRILL_SOLID_CHAMFER", "DC=10", "OAL=103", "LU=50")).O7);
            // These classes are reached through their ISO type alone, and each one sets its own
            // sub-mask number.
            Assert.Equal((short?)66, Part<ptDrill_Solid_Step_302_66>(Item("302_6", "", "NOS=2", "DC=8", "DC_2=10", "DN=6.5")).MasksSubNr);
            Assert.Equal((short?)245, Part<ptScrew_5_5_2_7>(Item("5_5.2.7", "", "DCONWS=12")).MasksSubNr);
            Assert.Equal(36f, Part<pt307_11>(Item("", "MILL_INDEX_COUNTERSINK_SPECIAL", "DC=40", "NOF=4")).NeckDia);
        }

        [Fact]
        public void SolidEndMillSubMasksFollowNeckAndDiameter()
        {
            // The sub-mask depends on how DN compares with DC. DN 9 with DC 10 gives 13, DN 8 with
            // an LU gives 17, and no DN at all gives 263.
            Assert.Equal((short?)13, Part<pt303_10>(Item("303_10", "", "DC=10", "DN=9", "CCTMS=ZYL")).MasksSubNr);
            var necked = Part<pt303_10>(Item("303_10", "", "DC=10", "DN=8", "LU=30", "CCTMS=ZYL"));
            Assert.Equal((short?)17, necked.MasksSubNr);
            Assert.Equal(10f, necked.UseLength);
            var noNeck = Part<pt303_10>(Item("303_10", "", "DC=10", "DF=12", "CCTMS=ZYL"));
            Assert.Equal((short?)263, noNeck.MasksSubNr);
            Assert.Equal(0f, noNeck.DMConflict);
            Assert.Equal(5f, noNeck.CRadius);
        }

        [Fact]
        public void RhombicInsertsTakeTheirClassFromTheCornerAngleAndTheirSubMaskFromIFS()
        {
            // The asserts tie both the class and the sub-mask to the input: EPSR=80 selects this
            // class and IFS=3 gives sub-mask 102.
            var insert = Part<pt201_513_C_AND_D_100>(Item("201_5.1.3_C", "INSERT_RHOMBIC", "EPSR=80", "IFS=3"));
            Assert.Equal((short?)102, insert.MasksSubNr);
            Assert.Null(insert.MatchC1);
            Assert.Equal(1, insert.MatchMMode1);
            // The same ISO and MC type with EPSR=35 must land on a different class, which shows
            // that the corner angle takes part in the choice.
            Assert.IsNotType<pt201_513_C_AND_D_100>(PartDataFinder.GetPartData(typeof(ISOPartDataGeneric).Assembly, Item("201_5.1.3_C", "INSERT_RHOMBIC", "EPSR=35")));
        }

        [Fact]
        public void ThreadInsertHandChoosesTheTemplateAndPitchesConvertFromThreadsPerInch()
        {
            // TPIN and TPIX are given in threads per inch, and each becomes a pitch of 25.4 /
            // count: TPIX 16 gives the minimum of 1.5875 and TPIN 8 gives the maximum of 3.175.
            // With HAND=L the template uses sub-mask 272, and XInfluence is WF negated, -5.
            var left = Part<pt310_13_ith>(Item("310_13_ITH", "", "HAND=L", "TPIN=8", "TPIX=16", "WF=5", "CCTMS=ZYL"));
            Assert.Equal((short?)272, left.MasksSubNr);
            // The last argument compares to 4 decimal places, which absorbs float rounding in the
            // division.
            Assert.Equal(25.4f / 16, left.DMMin, 4);
            Assert.Equal(25.4f / 8, left.DMMax, 4);
            Assert.Equal(-5f, left.XInfluence);

            // With HAND=R the template uses sub-mask 244, takes TPN and TP as pitches directly and
            // keeps WF positive. KeyWord shows TP as "2".
            var right = Part<pt310_13_ith>(Item("310_13_ITH", "", "HAND=R", "TPN=1.5", "TP=2", "WF=5", "CCTMS=ZYL"));
            Assert.Equal((short?)244, right.MasksSubNr);
            Assert.Equal(1.5f, right.DMMin);
            Assert.Equal(2f, right.DMMax);
            Assert.Equal(5f, right.XInfluence);
            Assert.Equal("2", right.KeyWord);

            // A different template applies the same threads-per-inch conversion.
            var laydown = Part<pt202_7_2_AND_3>(Item("202_7.2", "", "HAND=R", "TPIN=8", "TPIX=16"));
            Assert.Equal(25.4f / 16, laydown.DMMin, 4);
            Assert.Equal(25.4f / 8, laydown.DMMax, 4);
        }

        [Fact]
        public void RightHandGrooveInsertsTakeANegativeOffsetAndHoldersKeepFractionsAndNeckDiameters()
        {
            Assert.Equal(-1.5f, Part<pt2_F_2>(Item("2.F.2", "", "HAND=R", "PDX=1.5", "CW=4")).XInfluence);
            Assert.Equal(12.7f, Part<ptTurn_Holder_Internal_Boring_Bar_Threading_309_7>(Item("309_7", "", "DMIN=12.7", "CCTMS=ZYL")).DMMin);
            // The third dictionary is filled here with MasksSubNr and MaskNr entries. NeckDia is
            // still taken from the property DN.
            var dinC = new ToolItem(new ToolClassInfo("309_5.6", ""), new Dictionary<string, string> { { "DN", "25" } },
                new Dictionary<string, string> { { "MasksSubNr", "1004" }, { "MaskNr", "5" } });
            Assert.Equal(25f, Part<ptTurn_Holder_External_Boring_Bar_309_56>(dinC).NeckDia);
        }

        [Fact]
        public void DrillsFallBackFromDcToDcnAndTrimBladeLengths()
        {
            // DC is absent, so DMC falls back to DCN 20, and KeyWord shows the range DCN-DCX as
            // "20-22".
            var withDcn = Part<pt306_14>(Item("306_14", "", "DCN=20", "DCX=22", "OAL=120", "LPR=100", "LATTH=90", "LU=60", "CCTMS=ZYL"));
            Assert.Equal(20f, withDcn.DMC);
            Assert.Equal("20-22", withDcn.KeyWord);
            Assert.Equal(110f, withDcn.Length);
            Assert.Equal(50f, withDcn.CLength);
            Assert.Equal(90f, withDcn.ZInfluence);
            // When DC is present it wins over DCN: 25, not 20.
            Assert.Equal(25f, Part<pt306_14>(Item("306_14", "", "DC=25", "DCN=20", "CCTMS=ZYL")).DMC);
            Assert.Equal(18f, Part<pt306_5m46>(Item("306_5", "", "DC=20", "DCN=18", "DCX=24")).DMMin);
            // These drill templates leave CLength at 0 even though the item carries diameters.
            Assert.Equal(0f, Part<pt306_9>(Item("306_9", "", "DC=12", "DCN=10")).CLength);
            Assert.Equal(0f, Part<ptDrill_Solid_Spot_302_10>(Item("302_10", "", "DC=10")).CLength);
            Assert.Equal(0f, Part<pt302_9_t>(Item("302_9", "", "DC=4", "DC_2=10")).CLength);
        }

        [Fact]
        public void MatchCodesComeFromTheTenCharacterCodeBeforeTheSeparateValues()
        {
            // The full ten-character code ZYL10G2000 and the five-character ZYL10 lead to
            // different ids, so the long code is read first whenever it is given.
            Assert.Equal(0x10049, MatchCodeMapping.GetWTId("SKG", "30", "0400", "ZYL10G2000", null, null, 0));
            Assert.Equal(0x10371, MatchCodeMapping.GetWTId("SKG", "30", "0400", "ZYL10", null, null, 0));
            Assert.Equal((short?)3, MatchCodeMapping.GetMatchMode("ZYL", "ZYL01G1000", null, "1200"));
            Assert.Equal((short?)2, MatchCodeMapping.GetMatchMode("BKA", null));
            Assert.Equal((short?)1, MatchCodeMapping.GetMatchMode("HSK", null));
            // The asserted results equal 0.5 × 25.4 for "R" with "5000" and 0.75 × 25.4 for "S"
            // with "0750", while "G" with "1600" gives 16 directly.
            Assert.Equal(12.7f, MatchCodeMapping.MatchSizeCodeMinToFloat("R", "5000"), 4);
            Assert.Equal(19.05f, MatchCodeMapping.MatchSizeCodeMinToFloat("S", "0750"), 4);
            Assert.Equal(16f, MatchCodeMapping.MatchSizeCodeMinToFloat("G", "1600"));
            Assert.Equal(19.05f, (float)MatchCodeMapping.GetMatchSize("VKT", "VKT01N1212", null, 0, 0, 7, 0, null), 4);
            Assert.Equal(8f, (float)MatchCodeMapping.GetMatchSize("ZYL", null, "0800", 6, 8, 0, 0, "X"));
        }
    }
}
