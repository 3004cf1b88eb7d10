/*
 * Turns a packed code string, or its separate parts (MCType, MCForm, MCUnit, MCSize), into fixed
 * integer ids, a match mode and numeric match sizes. Every public method first reads fields from
 * fixed positions of MCCode when it is long enough, and these replace the separate arguments.
 * GetWTId and GetWTId2 then pass the fields to one private lookup. That lookup is a chain of
 * string comparisons ending in hard-coded ids, with an IIC-based table used as a last resort. The
 * size methods turn four-digit size fields into numbers using a unit letter. No fields exist, so
 * calls share no state and can run in any order.
 */
using System;
using System.Linq;

namespace ISOPartDataProvider
{
    /// <summary>
    /// Static and stateless: each method works only on its arguments and local variables. Results
    /// depend on exact, case-sensitive string equality, so callers must pass fields in the same
    /// form as the tables, for example a four-character, zero-padded size such as "0400" rather
    /// than "400".
    /// </summary>
    internal static class MatchCodeMapping
    {
        /// <summary>
        /// Entry point for the primary id. It normalises its inputs, then hands them to the private
        /// overload, which does all the matching. It returns null when no table entry fits. MCDCON
        /// matters only to the SWB branch and IIC only to the fallback table. A result can exist
        /// only when MCType, or the first three characters of MCCode, name a listed type, or when
        /// IIC is long enough for the fallback.
        /// </summary>
        public static int? GetWTId(string MCType, string MCForm, string MCSize, string MCCode, string MCUnit_UST, string MCUnit, float MCDCON, string IIC = null)
        {
            // MCCode layout as read here: characters 0-2 are the type, 3-4 the form, 5 the unit
            // letter and 6-9 the size. Ten characters are enough for all four fields. A shorter or
            // missing MCCode leaves the caller's separate arguments in force. A longer code
            // overrides them completely, even when they were passed too.
            if (!string.IsNullOrEmpty(MCCode) && MCCode.Length >= 10)
            {
                // Worked trace: MCCode "SKG31X0450" gives MCType "SKG", MCForm "31", MCUnit "X"
                // and MCSize "0450". The private overload then returns 0x10372 from the SKG
                // 30-group table. The unit is ignored in that branch.
                MCType = MCCode.Substring(0, 3);
                MCForm = MCCode.Substring(3, 2);
                MCUnit = MCCode.Substring(5, 1);
                MCSize = MCCode.Substring(6, 4);
            }

            // Substring(5, 1) always yields one character, so MCUnit_UST is used only when MCCode
            // was absent or shorter than ten characters and no MCUnit was given. If both are
            // empty, MCUnit stays null or empty, and the FDA branches then fall through to their
            // size-only tables.
            if (string.IsNullOrEmpty(MCUnit))
                MCUnit = MCUnit_UST;

            // MCCode is no longer needed after this point. Only the four extracted fields, MCDCON
            // and IIC travel on.
            return GetWTId(MCType, MCForm, MCSize, MCUnit, MCDCON, IIC);
        }

        /// <summary>
        /// Core lookup, shared by GetWTId and GetWTId2. The outer if/else chain picks at most one
        /// MCType branch. Inside it, MCForm, then MCUnit or MCDCON, then MCSize narrow the choice
        /// down to a literal id. When a type branch matches but nothing inside it does, control
        /// skips the IIC table and reaches the final return null. IIC is consulted only when MCType
        /// matches none of the listed types, including when MCType is null or empty.
        /// </summary>
        private static int? GetWTId(string MCType, string MCForm, string MCSize, string MCUnit, float MCDCON, string IIC)
        {

            // SKG uses four form groups of four codes each. Each group shares one size table, so
            // forms 10, 11, 16 and 17 all return the same id for the same size.
            if (MCType == "SKG")
            {
                if (MCForm == "10" || MCForm == "11" || MCForm == "16" || MCForm == "17")
                {
                    // Sizes compare as exact strings. A size with a different width or padding,
                    // such as "450" instead of "0450", matches nothing and leads to null.
                    switch (MCSize)
                    {
                        case "0300":
                            return 0x10001;
                        case "0400":
                            return 0x10002;
                        case "0450":
                            return 0x101F1;
                        case "0500":
                            return 0x10003;
                        case "0600":
                            return 0x102DD;
                    }
                }

                else if (MCForm == "30" || MCForm == "31" || MCForm == "36" || MCForm == "37")
                {
                    switch (MCSize)
                    {
                        case "0400":
                            return 0x10371;
                        case "0450":
                            return 0x10372;
                        case "0500":
                            return 0x10374;
                        case "0600":
                            return 0x10376;
                    }
                }
                else if (MCForm == "40" || MCForm == "41" || MCForm == "46" || MCForm == "47")
                {
                    switch (MCSize)
                    {
                        case "0400":
                            return 0x101F3;
                        case "0450":
                            return 0x101F4;
                        case "0500":
                            return 0x101F5;
                        case "0600":
                            return 0x102E0;
                    }
                }
                else if (MCForm == "50" || MCForm == "51" || MCForm == "56" || MCForm == "57")
                {
                    switch (MCSize)
                    {
                        case "0300":
                            return 0x101F6;
                        case "0350":
                            return 0x1030B;
                        case "0400":
                            return 0x101F7;
                        case "0450":
                            return 0x101F8;
                        case "0500":
                            return 0x101F9;
                        case "0600":
                            return 0x102DF;
                    }
                }
            }

            else if (MCType == "HSK")
            {
                // Nine sizes from "0250" to "1600", for example "0630" → 0x100BB.
                if (MCForm == "01")
                {
                    switch (MCSize)
                    {
                        case "0250":
                            return 0x100BD;
                        case "0320":
                            return 0x100C8;
                        case "0400":
                            return 0x100CA;
                        case "0500":
                            return 0x100CB;
                        case "0630":
                            return 0x100BB;
                        case "0800":
                            return 0x100CD;
                        case "1000":
                            return 0x100CE;
                        case "1250":
                            return 0x100A4;
                        case "1600":
                            return 0x102D2;
                    }
                }
                else if (MCForm == "03" || MCForm == "04")
                {
                    switch (MCSize)
                    {
                        case "0250":
                            return 0x10BBE;
                        case "0320":
                            return 0x10BBF;
                        case "0400":
                            return 0x10BC0;
                        case "0500":
                            return 0x10BC1;
                        case "0630":
                            return 0x10BC6;
                        case "0800":
                            return 0x1177B;
                        case "1000":
                            return 0x1177C;
                        case "1250":
                            return 0x1177D;
                        case "1600":
                            return 0x1177E;
                    }
                }
                else if (MCForm == "06")
                {
                    switch (MCSize)
                    {
                        case "0630":
                            return 0x12C77;
                        case "1000":
                            return 0x12C78;
                    }
                }
            }

            else if (MCType == "ZYL")
            {
                switch (MCForm)
                {
                    case "01":
                    case "57":
                        return 0x10048;
                    case "11":
                    case "10":
                    case "50":
                    case "55":
                    case "56":
                    case "63":
                        return 0x10049;
                    case "03":
                    case "04":
                        return 0x1004B;
                    case "67":
                    case "65":
                    case "66":
                    case "13":
                    case "53":
                    case "14":
                    case "64":
                        return 0x10128;
                    // 0x102DA is also the unconditional BKA result, so ZYL forms 71, 25, 24 and 22
                    // give the same id as any BKA code.
                    case "71":
                    case "25":
                    case "24":
                    case "22":
                        return 0x102DA;
                    case "21":
                        return 0x10056;
                }
            }

            else if (MCType == "BKA")
            {
                return 0x102DA;
            }

            else if (MCType == "FDA")
            {
                // First FDA group. Forms 03, 13 and 23 are here for GetWTId, and GetWTId2 sends
                // those same forms to the second group instead by renaming the form to
                // "2nd_Match". So one such code can yield two different ids.
                if (MCForm == "01" || MCForm == "11" || MCForm == "21"
                    || MCForm == "03" || MCForm == "13" || MCForm == "23")
                {
                    // "IN" has two characters, so it can only come from an explicit MCUnit or
                    // MCUnit_UST. A unit taken from MCCode is always one character. "S" and "N"
                    // share this table. For example, "S"/"1250" gives 0x117EE.
                    if (MCUnit == "IN" || MCUnit == "S" || MCUnit == "N")
                    {
                        switch (MCSize)
                        {
                            case "0500":
                                return 0x10336;
                            case "0750":
                                return 0x1039A;
                            case "1000":
                                return 0x117ED;
                            case "1250":
                                return 0x117EE;
                            case "1500":
                                return 0x117EF;
                            case "2000":
                                return 0x117F0;
                            case "2500":
                                return 0x117F1;
                        }
                    }
                    else if (MCUnit == "R")
                    {
                        switch (MCSize)
                        {
                            case "5000":
                                return 0x10336;
                            case "7500":
                                return 0x1039A;
                        }
                    }
                    else if (MCUnit == "F")
                    {
                        switch (MCSize)
                        {
                            case "8000":
                                return 0x1001A;
                        }
                    }
                    else if (MCUnit == "G")
                    {
                        switch (MCSize)
                        {
                            case "1000":
                                return 0x1001B;
                            case "1300":
                                return 0x1001C;
                            case "1600":
                                return 0x1001D;
                            case "2200":
                                return 0x1001E;
                            case "2700":
                                return 0x1001F;
                            case "3200":
                                return 0x10020;
                            case "4000":
                                return 0x10021;
                            case "5000":
                                return 0x10022;
                            case "6000":
                                return 0x10203;
                        }
                    }
                    else
                    {
                        switch (MCSize)
                        {
                            case "0080":
                                return 0x1001A;
                            case "0100":
                                return 0x1001B;
                            case "0130":
                                return 0x1001C;
                            case "0160":
                                return 0x1001D;
                            case "0220":
                                return 0x1001E;
                            case "0270":
                                return 0x1001F;
                            case "0320":
                                return 0x10020;
                            case "0400":
                                return 0x10021;
                            case "0500":
                                return 0x10022;
                            case "0600":
                                return 0x10203;
                        }
                    }
                }
                else if (MCForm == "02" || MCForm == "12" || MCForm == "22" ||
                    MCForm == "2nd_Match")
                {
                    // For example, "N"/"2000" gives 0x12F1A and "N"/"2500" gives 0x12F19. Both
                    // sizes are accepted; any size outside the seven listed gives null.
                    if (MCUnit == "IN" || MCUnit == "S" || MCUnit == "N")
                    {
                        switch (MCSize)
                        {
                            case "0500":
                                return 0x12F14;
                            case "0750":
                                return 0x12F15;
                            case "1000":
                                return 0x12F16;
                            case "1250":
                                return 0x12F17;
                            case "1500":
                                return 0x12F18;
                            case "2000":
                                return 0x12F1A;
                            case "2500":
                                return 0x12F19;
                        }
                    }
                    else if (MCUnit == "R")
                    {
                        switch (MCSize)
                        {
                            case "5000":
                                return 0x12F14;
                            case "7500":
                                return 0x12F15;
                        }
                    }
                    else if (MCUnit == "F")
                    {
                        switch (MCSize)
                        {
                            case "8000":
                                return 0x10023;
                        }
                    }
                    else if (MCUnit == "G")
                    {
                        switch (MCSize)
                        {
                            case "1000":
                                return 0x10024;
                            case "1300":
                                return 0x10025;
                            case "1600":
                                return 0x10026;
                            case "2200":
                                return 0x10027;
                            case "2700":
                                return 0x10028;
                            case "3200":
                                return 0x10029;
                            case "4000":
                                return 0x1002A;
                            case "5000":
                                return 0x1002B;
                            case "6000":
                                return 0x10202;
                        }
                    }
                    else
                    {
                        switch (MCSize)
                        {
                            case "0080":
                                return 0x10023;
                            case "0100":
                                return 0x10024;
                            case "0130":
                                return 0x10025;
                            case "0160":
                                return 0x10026;
                            case "0220":
                                return 0x10027;
                            case "0270":
                                return 0x10028;
                            case "0320":
                                return 0x10029;
                            case "0400":
                                return 0x1002A;
                            case "0500":
                                return 0x1002B;
                            case "0600":
                                return 0x10202;
                        }
                    }
                }
            }

            else if (MCType == "HTS")
            {
                if (MCForm == "01" || MCForm == "01")
                {
                    switch (MCSize)
                    {
                        case "0130":
                            return 0x1361B;
                        case "0160":
                            return 0x1361C;
                        case "0220":
                            return 0x1361D;
                        case "0270":
                            return 0x1361E;
                        case "0320":
                            return 0x1361F;
                        case "0400":
                            return 0x13620;
                        case "0500":
                            return 0x13621;
                        case "0600":
                            return 0x13622;
                        case "0700":
                            return 0x13623;
                        case "0800":
                            return 0x13624;
                    }
                }

            }

            else if (MCType == "KMT")
            {
                if (MCForm == "00" || MCForm == "01")
                {
                    switch (MCSize)
                    {
                        case "0320":
                            return 0x1012C;
                        case "0400":
                            return 0x1012D;
                        case "0500":
                            return 0x1012E;
                        case "0630":
                            return 0x1012F;
                        case "0800":
                            return 0x10130;
                        case "1000":
                            return 0x10131;
                    }
                }

            }

            else if (MCType == "SZD")
            {
                if (MCForm == "02")
                {
                    switch (MCSize)
                    {
                        case "0080":
                            return 0x1003F;
                        case "0110":
                            return 0x10040;
                        case "0140":
                            return 0x10BC5;
                        case "0160":
                            return 0x10041;
                        case "0200":
                            return 0x10042;
                        case "0250":
                            return 0x10043;
                        case "0320":
                            return 0x10044;
                        case "0400":
                            return 0x10045;
                        case "0480":
                            return 0x118C6;
                        case "0500":
                            return 0x102C5;
                    }
                }
            }

            else if (MCType == "SZK")
            {
                if (MCForm == "02")
                {
                    switch (MCSize)
                    {
                        case "0080":
                            return 0x1003F;
                        case "0110":
                            return 0x10040;
                        case "0140":
                            return 0x10BC5;
                        case "0160":
                            return 0x10041;
                        case "0200":
                            return 0x10042;
                        case "0250":
                            return 0x10043;
                        case "0320":
                            return 0x10044;
                        case "0400":
                            return 0x10045;
                        case "0480":
                            return 0x118C6;
                        case "0500":
                            return 0x102C5;
                    }
                }
                else if (MCForm == "04")
                {
                    switch (MCSize)
                    {
                        case "0100":
                            return 0x1177F;
                        case "0180":
                            return 0x1036A;
                        case "0200":
                            return 0x10369;
                        case "0300":
                            return 0x10368;
                    }
                }
            }

            else if (MCType == "SZE")
            {
                if (MCForm == "04")
                {
                    switch (MCSize)
                    {
                        case "0100":
                            return 0x1177F;
                        case "0180":
                            return 0x1036A;
                        case "0200":
                            return 0x10369;
                        case "0300":
                            return 0x10368;
                    }
                }
            }

            else if (MCType == "VKT")
            {
                if (MCForm == "01")
                {
                    return 0x1009B;
                }
            }

            else if (MCType == "SWB")
            {
                if (MCForm == "01")
                {
                    // Plain float equality: 19f, 31f and 48f match, but 19.0001f or any other
                    // value falls through to null. GetWTId2 passes 0 here, but that call never
                    // reaches this branch because it only handles FDA.
                    if (MCDCON == 19)
                        return 0x10051;
                    if (MCDCON == 31)
                        return 0x10052;
                    if (MCDCON == 48)
                        return 0x10053;
                }
            }

            else if (MCType == "CCS")
            {
                if (MCForm == "01")
                {
                    switch (MCSize)
                    {
                        case "0320":
                            return 0x1009F;
                        case "0400":
                            return 0x102D3;
                        case "0500":
                            return 0x102D5;
                        case "0630":
                            return 0x102D4;
                        case "0800":
                            return 0x102D6;
                        case "1000":
                            return 0x117D9;
                    }
                }
            }
            else if (MCType == "SPK")
            {
                switch (MCForm)
                {
                    case "01":
                        return 0x101FC;
                    case "02":
                        return 0x10200;
                    case "03":
                        return 0x10201;
                    case "06":
                        return 0x101FC;
                    case "07":
                        return 0x101FF;
                    case "08":
                        return 0x101FD;
                }
            }

            else if ((!string.IsNullOrEmpty(IIC)) && (IIC.Length >= 14))
            {
                // The lookup key is always eight characters: IIC characters 4-9, then character
                // 12, then character 13, or "?" when character 13 is "*". Characters 0-3, 10-11
                // and everything after 13 are ignored. Trace: "xxxxAD1003yy1N" gives "AD10031N" →
                // 0x1005D. "xxxxAP1003yy3*" gives "AP10033?" → 0x118D3.
                if (IIC.Substring(13, 1) == "*")
                    IIC = IIC.Substring(4, 6) + IIC.Substring(12, 1) + "?";
                else
                    IIC = IIC.Substring(4, 6) + IIC.Substring(12, 2);

                // Ordinal, case-sensitive match on the eight-character key. A case label of any
                // other length can never match. C# rejects duplicate case labels, so each key can
                // appear only once. The order of the cases has no effect on the result.
                switch (IIC)
                {
                    // Keys that differ only in the final character are separate entries. For
                    // example, "AD15031N" → 0x1005B, while "AD15032N", which differs in the
                    // seventh character, gives 0x10057.
                    case "AD10031N":
                        return 0x1005D;
                    case "AD15031N":
                        return 0x1005B;
                    case "AD15051N":
                        return 0x1005C;
                    case "AD15032N":
                        return 0x10057;
                    case "AD15052N":
                        return 0x1005A;
                    case "AD08033L":
                        return 0x117D2;
                    case "AD08033R":
                        return 0x117D1;
                    case "AD09023R":
                        return 0x1109A;
                    case "AD09033N":
                        return 0x1182D;
                    // The six-character stem may hold letters. Here IIC characters 4-9 are
                    // "AD10T3", then "3" from character 12 and "R" from character 13.
                    case "AD10T33R":
                        return 0x117D3;
                    case "AD12033N":
                        return 0x10CBB;
                    case "AD12043L":
                        return 0x117D4;
                    case "AD12043R":
                        return 0x117D5;
                    case "AD12T33N":
                        return 0x1182E;
                    case "AD16043N":
                        return 0x10059;
                    case "AD16063L":
                        return 0x117D6;
                    case "AD16063R":
                        return 0x117D0;
                    case "AD18073R":
                        return 0x117D8;
                    case "AD20063R":
                        return 0x127F8;
                    case "AE15033R":
                        return 0x10111;
                    case "AE19033R":
                        return 0x10112;
                    case "AE19T33R":
                        return 0x1027D;
                    case "AP09033L":
                        return 0x117CB;
                    case "AP09033R":
                        return 0x127F4;
                    // "AP10033?" is reached when IIC character 13 is "*" or a literal "?". Such a
                    // code can never match "AP10033R" below, even though the stems agree.
                    case "AP10033?":
                        return 0x118D3;
                    case "AP10033R":
                        return 0x10132;
                    case "AP12043L":
                        return 0x117CD;
                    case "AP12043R":
                        return 0x127F6;
                    case "AP15053R":
                        return 0x10281;
                    case "AP15T33L":
                        return 0x117CC;
                    case "AP15T33R":
                        return 0x127F7;
                    case "AP16043L":
                        return 0x1027E;
                    case "AP16043N":
                        return 0x1182F;
                    case "AP16043R":
                        return 0x10133;
                    case "AP16063L":
                        return 0x117CF;
                    case "AP16063R":
                        return 0x117CE;
                    case "AP20043R":
                        return 0x127F5;
                    // Here the seventh key character is a literal "X", so IIC character 12 must be
                    // "X", and character 13 must be "*" or "?".
                    case "AP1805X?":
                        return 0x118D4;
                    case "BD12033R":
                        return 0x10CB7;
                    case "BD15T33R":
                        return 0x10CBA;
                    case "BO08023R":
                        return 0x10CB1;
                    // The CC entries include L, N and R triples with distinct ids, for example
                    // "CC06023L" → 0x10283, "CC06023N" → 0x100D2 and "CC06023R" → 0x10282. The
                    // final character must be kept in the key for them to stay apart.
                    case "CC04011N":
                        return 0x105E4;
                    case "CC09031N":
                        return 0x105E5;
                    case "CC03013?":
                        return 0x11832;
                    case "CC05033N":
                        return 0x11831;
                    case "CC06023L":
                        return 0x10283;
                    case "CC06023N":
                        return 0x100D2;
                    case "CC06023R":
                        return 0x10282;
                    case "CC06043N":
                        return 0x10284;
                    case "CC07023N":
                        return 0x100D5;
                    case "CC08033N":
                        return 0x100D1;
                    case "CC09033L":
                        return 0x11095;
                    case "CC09033N":
                        return 0x10060;
                    case "CC09T33L":
                        return 0x10286;
                    case "CC09T33N":
                        return 0x10136;
                    case "CC09T33R":
                        return 0x10285;
                    case "CC11033N":
                        return 0x100D6;
                    case "CC11T33N":
                        return 0x117DB;
                    case "CC12043L":
                        return 0x10287;
                    case "CC12043N":
                        return 0x100D4;
                    case "CC12043R":
                        return 0x10288;
                    case "CC15053N":
                        return 0x11841;
                    case "CC16053L":
                        return 0x10289;
                    case "CC16053N":
                        return 0x10204;
                    case "CC16063?":
                        return 0x118CB;
                    case "CC25093N":
                        return 0x105E6;
                    case "CD06023N":
                        return 0x11096;
                    case "CD08033N":
                        return 0x11097;
                    case "CD09033N":
                        return 0x1180E;
                    case "CD09T33N":
                        return 0x11098;
                    case "CD12043N":
                        return 0x11099;
                    case "CN04T31N":
                        return 0x106FC;
                    case "CN09031N":
                        return 0x1013A;
                    case "CN09T31N":
                        return 0x10139;
                    case "CN12031N":
                        return 0x1022D;
                    case "CN12041N":
                        return 0x10205;
                    case "CN16061N":
                        return 0x1022E;
                    case "CN16071N":
                        return 0x10207;
                    case "CN19041N":
                        return 0x1022F;
                    case "CN19061N":
                        return 0x10230;
                    case "CN19071N":
                        return 0x10231;
                    case "CN09032?":
                        return 0x118D7;
                    case "CN09032N":
                        return 0x10062;
                    case "CN09062N":
                        return 0x11C89;
                    case "CN12042L":
                        return 0x103B4;
                    case "CN12042N":
                        return 0x100B1;
                    case "CN12042R":
                        return 0x103B3;
                    case "CN12072N":
                        return 0x103AA;
                    case "CN15062N":
                        return 0x117DA;
                    case "CN16042?":
                        return 0x118D6;
                    case "CN16042N":
                        return 0x10C21;
                    case "CN16062N":
                        return 0x100AD;
                    case "CN16072N":
                        return 0x103BE;
                    case "CN19062?":
                        return 0x118D5;
                    case "CN19062N":
                        return 0x100B2;
                    case "CN25092N":
                        return 0x10208;
                    case "CN25093N":
                        return 0x10232;
                    case "CN32093N":
                        return 0x12C75;
                    case "CO04T13R":
                        return 0x11092;
                    case "CO05033R":
                        return 0x11093;
                    case "CO06033R":
                        return 0x11094;
                    case "CO08033R":
                        return 0x10CB3;
                    case "CO09033R":
                        return 0x10CB4;
                    case "CP12031N":
                        return 0x10233;
                    case "CP12041N":
                        return 0x10209;
                    case "CP19041N":
                        return 0x10234;
                    case "CP04T13N":
                        return 0x10C15;
                    case "CP05023N":
                        return 0x10235;
                    case "CP06023N":
                        return 0x100ED;
                    case "CP06033N":
                        return 0x1013F;
                    case "CP06T33N":
                        return 0x10140;
                    case "CP08023N":
                        return 0x10236;
                    case "CP08033N":
                        return 0x10CBC;
                    case "CP09023N":
                        return 0x10C1D;
                    case "CP09033N":
                        return 0x100EE;
                    case "CP09T33N":
                        return 0x1013E;
                    case "CP12033N":
                        return 0x10C1E;
                    case "CP12043N":
                        return 0x10C11;
                    case "CP16043N":
                        return 0x10C1F;
                    case "CP19043N":
                        return 0x10C20;
                    case "DC15041N":
                        return 0x10237;
                    case "DC07023L":
                        return 0x101C8;
                    case "DC07023N":
                        return 0x10065;
                    case "DC07023R":
                        return 0x101C9;
                    case "DC11033N":
                        return 0x100D7;
                    case "DC11T33L":
                        return 0x1028B;
                    case "DC11T33N":
                        return 0x10143;
                    case "DC11T33R":
                        return 0x1028A;
                    case "DC15043N":
                        return 0x100D8;
                    case "DN12071N":
                        return 0x10C7B;
                    case "DN15041N":
                        return 0x10067;
                    case "DN15061N":
                        return 0x10238;
                    case "DN15071N":
                        return 0x1020A;
                    case "DN19041N":
                        return 0x1023A;
                    case "DN19061N":
                        return 0x10239;
                    case "DN11042N":
                        return 0x102E8;
                    case "DN15042L":
                        return 0x1028D;
                    case "DN15042N":
                        return 0x100B4;
                    case "DN15042R":
                        return 0x1028C;
                    case "DN15062L":
                        return 0x1028E;
                    case "DN15062N":
                        return 0x100B5;
                    case "DN15062R":
                        return 0x1028F;
                    case "DN15072N":
                        return 0x11087;
                    case "DN19042N":
                        return 0x1023C;
                    case "DN19062N":
                        return 0x1023B;
                    case "DP07023N":
                        return 0x1023F;
                    case "DP11T33N":
                        return 0x10240;
                    case "EC09T33N":
                        return 0x10357;
                    case "EC12T33N":
                        return 0x10358;
                    // A stem can carry a letter in position 8 of IIC, as "EC16M6" shows. The key
                    // is then "EC16M6" + "3" + "N".
                    case "EC16M63N":
                        return 0x10359;
                    case "EN13041N":
                        return 0x1023E;
                    case "EN13071N":
                        return 0x1023D;
                    case "EO13031N":
                        return 0x10C8F;
                    case "EP04023N":
                        return 0x10342;
                    case "EP06023N":
                        return 0x10356;
                    case "EP08M33N":
                        return 0x10343;
                    case "EP12043N":
                        return 0x10344;
                    case "HP09043R":
                        return 0x10345;
                    case "KC11031N":
                        return 0x10241;
                    case "KN16041L":
                        return 0x11085;
                    case "KN16041R":
                        return 0x11086;
                    case "KN16043L":
                        return 0x1183F;
                    case "KN16043R":
                        return 0x103C1;
                    case "KN19043N":
                        return 0x10346;
                    case "KN1604X?":
                        return 0x11830;
                    case "KP19051L":
                        return 0x11089;
                    case "KP19051R":
                        return 0x11088;
                    case "LC03033N":
                        return 0x10347;
                    case "LC04033N":
                        return 0x10348;
                    case "LC2015X?":
                        return 0x118D9;
                    case "LD10023R":
                        return 0x1014B;
                    case "LD15033R":
                        return 0x10150;
                    case "LD15T33R":
                        return 0x10151;
                    case "LE08T13R":
                        return 0x10153;
                    case "LN22051L":
                        return 0x105EA;
                    case "LN22051R":
                        return 0x105EB;
                    case "LN30071R":
                        return 0x10605;
                    case "LN19192N":
                        return 0x10CC5;
                    case "LN30192N":
                        return 0x10CC6;
                    case "LN40092N":
                        return 0x1109B;
                    case "LN50122N":
                        return 0x1109C;
                    case "LN13073R":
                        return 0x117E3;
                    case "LN15083R":
                        return 0x117E4;
                    case "LN30103R":
                        return 0x117E5;
                    case "LP06T13N":
                        return 0x10C27;
                    case "LP07T23N":
                        return 0x10C28;
                    case "LP10033N":
                        return 0x10C29;
                    case "LP15043L":
                        return 0x117E6;
                    case "LP15043R":
                        return 0x10155;
                    case "LP20043R":
                        return 0x10156;
                    case "MC09T33N":
                        return 0x10349;
                    case "MD09T33N":
                        return 0x10C99;
                    case "MD12043N":
                        return 0x10C9E;
                    case "MP06033R":
                        return 0x117E7;
                    case "MP07033N":
                        return 0x10113;
                    case "MP09033N":
                        return 0x10114;
                    case "MP09T33N":
                        return 0x1034A;
                    case "MP12043N":
                        return 0x10115;
                    case "OD05042N":
                        return 0x10B38;
                    case "OD05T32N":
                        return 0x11842;
                    case "OF07041L":
                        return 0x105EE;
                    case "OF07041N":
                        return 0x10AF1;
                    case "OF07041R":
                        return 0x105EF;
                    case "OF05043N":
                        return 0x106CB;
                    case "OF05043R":
                        return 0x10AF2;
                    case "OF07043N":
                        return 0x106B9;
                    case "PN09071N":
                        return 0x10242;
                    case "PN11062?":
                        return 0x118CD;
                    case "PO0704X?":
                        return 0x118CE;
                    case "RC06031N":
                        return 0x11840;
                    case "RC09031N":
                        return 0x103C7;
                    case "RC09071N":
                        return 0x103C8;
                    case "RC16041N":
                        return 0x1020B;
                    case "RC20061N":
                        return 0x1020C;
                    case "RC12042N":
                        return 0x11396;
                    case "RC19092N":
                        return 0x10243;
                    case "RC20062N":
                        return 0x10C81;
                    case "RC25072N":
                        return 0x10C82;
                    case "RC25122N":
                        return 0x10244;
                    case "RC25192N":
                        return 0x10245;
                    case "RC31192N":
                        return 0x10246;
                    case "RC32092N":
                        return 0x10C83;
                    case "RC05023N":
                        return 0x1006C;
                    case "RC06023N":
                        return 0x1006D;
                    case "RC08033N":
                        return 0x1006E;
                    case "RC09T33N":
                        return 0x10247;
                    case "RC10033N":
                        return 0x10162;
                    case "RC10T33N":
                        return 0x1006F;
                    case "RC12043N":
                        return 0x10163;
                    case "RC16053N":
                        return 0x10248;
                    case "RC16063N":
                        return 0x10164;
                    case "RC19063N":
                        return 0x1024A;
                    case "RC20063N":
                        return 0x1015C;
                    case "RC25073N":
                        return 0x1015D;
                    case "RC25093N":
                        return 0x1015E;
                    case "RC32093N":
                        return 0x1015F;
                    case "RD16041N":
                        return 0x11084;
                    case "RD05023N":
                        return 0x1178C;
                    case "RD07023N":
                        return 0x1178A;
                    case "RD08023N":
                        return 0x10BFC;
                    case "RD08033N":
                        return 0x1178B;
                    case "RD10033N":
                        return 0x10BFD;
                    case "RD11T33N":
                        return 0x1029A;
                    case "RD12043N":
                        return 0x10BFF;
                    case "RD16053N":
                        return 0x10BFE;
                    case "RD19043N":
                        return 0x1020D;
                    case "RE16051N":
                        return 0x1034F;
                    case "RE20042N":
                        return 0x1011B;
                    case "RE20043N":
                        return 0x10119;
                    case "RG20041N":
                        return 0x1011C;
                    case "RN06041N":
                        return 0x12C30;
                    case "RN09031N":
                        return 0x10173;
                    case "RN09041N":
                        return 0x10C75;
                    case "RN09T31N":
                        return 0x1016C;
                    case "RN12031N":
                        return 0x10175;
                    case "RN12041N":
                        return 0x1016D;
                    case "RN12071N":
                        return 0x1024B;
                    case "RN15071N":
                        return 0x1024C;
                    case "RN19071N":
                        return 0x10C80;
                    case "RN25041N":
                        return 0x12C40;
                    case "RN25061N":
                        return 0x1024F;
                    case "RN25071N":
                        return 0x1024D;
                    case "RN25091N":
                        return 0x1024E;
                    case "RN09032N":
                        return 0x100B6;
                    case "RN09T32N":
                        return 0x10169;
                    case "RN12042N":
                        return 0x1016A;
                    case "RN15062N":
                        return 0x100B8;
                    case "RN19062N":
                        return 0x1020E;
                    case "RN25092N":
                        return 0x100B9;
                    case "RN31092N":
                        return 0x10250;
                    case "RN32092N":
                        return 0x100BA;
                    case "RN38123N":
                        return 0x10170;
                    case "RP09031N":
                        return 0x10251;
                    case "RP12031N":
                        return 0x10252;
                    case "RP12041N":
                        return 0x10253;
                    case "RP19041N":
                        return 0x10254;
                    case "RP06023N":
                        return 0x1029B;
                    case "RP08023N":
                        return 0x11082;
                    case "RP08033N":
                        return 0x1017A;
                    case "RP10033N":
                        return 0x1029C;
                    case "RP10T33N":
                        return 0x1017B;
                    case "RP12043N":
                        return 0x1017C;
                    case "RP16043N":
                        return 0x1029D;
                    case "RP16053N":
                        return 0x11083;
                    case "RP16063N":
                        return 0x1029E;
                    case "RP20063N":
                        return 0x1011D;
                    // Three triples share the stem "SC2509" and differ in characters 12 and 13.
                    // For example, "SC25091L" → 0x1178E and "SC25092L" → 0x11791.
                    case "SC25091L":
                        return 0x1178E;
                    case "SC25091N":
                        return 0x1178D;
                    case "SC25091R":
                        return 0x1178F;
                    case "SC25092L":
                        return 0x11791;
                    case "SC25092N":
                        return 0x11790;
                    case "SC25092R":
                        return 0x11792;
                    case "SC05023N":
                        return 0x10BC2;
                    case "SC06023L":
                        return 0x1306C;
                    case "SC06023N":
                        return 0x10350;
                    case "SC06023R":
                        return 0x1306D;
                    case "SC07033N":
                        return 0x10210;
                    case "SC08T33?":
                        return 0x1182C;
                    case "SC09033N":
                        return 0x100E1;
                    case "SC09T23?":
                        return 0x1182B;
                    case "SC09T33L":
                        return 0x1306A;
                    case "SC09T33N":
                        return 0x10184;
                    case "SC09T33R":
                        return 0x1306B;
                    case "SC12043L":
                        return 0x1306E;
                    case "SC12043N":
                        return 0x100E2;
                    case "SC12043R":
                        return 0x1306F;
                    case "SC12053N":
                        return 0x10181;
                    case "SC12M53N":
                        return 0x1034B;
                    case "SC14043N":
                        return 0x10072;
                    case "SC15053N":
                        return 0x10351;
                    case "SC25093L":
                        return 0x11794;
                    case "SC25093N":
                        return 0x11793;
                    case "SC25093R":
                        return 0x11795;
                    case "SD12031N":
                        return 0x110A3;
                    case "SD12031R":
                        return 0x110A4;
                    case "SD15041N":
                        return 0x110A5;
                    case "SD06023N":
                        return 0x110A2;
                    case "SD09033N":
                        return 0x1018A;
                    case "SD12043N":
                        return 0x102A5;
                    case "SD15043N":
                        return 0x110A6;
                    case "SD15063N":
                        return 0x10C85;
                    case "SE09031N":
                        return 0x10211;
                    case "SE12031L":
                        return 0x10C92;
                    case "SE12031N":
                        return 0x10212;
                    case "SE12031R":
                        return 0x10C93;
                    case "SE12041N":
                        return 0x10C88;
                    case "SE15041N":
                        return 0x10AF5;
                    case "SE09T33N":
                        return 0x11843;
                    case "SN09031N":
                        return 0x100F8;
                    case "SN09T31N":
                        return 0x10191;
                    case "SN12031N":
                        return 0x100FD;
                    case "SN12041N":
                        return 0x100FA;
                    case "SN12071N":
                        return 0x10255;
                    case "SN15041N":
                        return 0x100FB;
                    case "SN15061N":
                        return 0x10256;
                    case "SN15071N":
                        return 0x10218;
                    case "SN19041N":
                        return 0x100FC;
                    case "SN19061N":
                        return 0x10257;
                    case "SN19071N":
                        return 0x10219;
                    case "SN25061N":
                        return 0x100FE;
                    case "SN25071N":
                        return 0x10197;
                    case "SN25091N":
                        return 0x12C31;
                    case "SN06032N":
                        return 0x1025A;
                    case "SN07042N":
                        return 0x10259;
                    case "SN09032L":
                        return 0x102AC;
                    case "SN09032N":
                        return 0x1007E;
                    case "SN09032R":
                        return 0x102AD;
                    case "SN09042N":
                        return 0x1025B;
                    case "SN09T32N":
                        return 0x10194;
                    case "SN11042N":
                        return 0x10258;
                    case "SN12032N":
                        return 0x100BC;
                    case "SN12042L":
                        return 0x10080;
                    case "SN12042N":
                        return 0x101CE;
                    case "SN12042R":
                        return 0x101CD;
                    case "SN14022N":
                        return 0x1025C;
                    case "SN14062N":
                        return 0x1025D;
                    case "SN15042N":
                        return 0x100C4;
                    case "SN15062L":
                        return 0x101CF;
                    case "SN15062N":
                        return 0x1018F;
                    case "SN17062N":
                        return 0x1025E;
                    case "SN19042N":
                        return 0x1025F;
                    case "SN19062N":
                        return 0x100C0;
                    case "SN19112N":
                        return 0x11844;
                    case "SN25072N":
                        return 0x100C7;
                    case "SN25092N":
                        return 0x10190;
                    case "SN31092N":
                        return 0x12C71;
                    case "SN12043N":
                        return 0x102AE;
                    case "SN12053N":
                        return 0x10C00;
                    case "SN12053R":
                        return 0x10C87;
                    case "SN15053N":
                        return 0x10C01;
                    case "SN19063N":
                        return 0x10263;
                    case "SN25093N":
                        return 0x10260;
                    case "SN31093N":
                        return 0x10261;
                    case "SN38113N":
                        return 0x10262;
                    case "SO19041N":
                        return 0x110A7;
                    case "SO25061N":
                        return 0x110A8;
                    case "SO12053?":
                        return 0x118D0;
                    case "SO1105X?":
                        return 0x118CF;
                    case "SO1305X?":
                        return 0x118D1;
                    case "SP09031N":
                        return 0x10081;
                    case "SP09T31N":
                        return 0x1019D;
                    case "SP12031L":
                        return 0x10082;
                    case "SP12031N":
                        return 0x101D1;
                    case "SP12031R":
                        return 0x101D0;
                    case "SP12041N":
                        return 0x1021B;
                    case "SP15041L":
                        return 0x10C94;
                    case "SP15041N":
                        return 0x10121;
                    case "SP15041R":
                        return 0x10C95;
                    case "SP19041N":
                        return 0x1019B;
                    case "SP19061L":
                        return 0x110A0;
                    case "SP19061R":
                        return 0x110A1;
                    case "SP25061N":
                        return 0x1019C;
                    case "SP05023N":
                        return 0x1019F;
                    case "SP06023L":
                        return 0x13063;
                    case "SP06023N":
                        return 0x10265;
                    case "SP06023R":
                        return 0x13064;
                    case "SP07023N":
                        return 0x10264;
                    case "SP07033N":
                        return 0x10266;
                    case "SP08033L":
                        return 0x13061;
                    case "SP08033N":
                        return 0x102B2;
                    case "SP08033R":
                        return 0x13062;
                    case "SP09033N":
                        return 0x100F1;
                    case "SP09T33N":
                        return 0x10220;
                    case "SP10043N":
                        return 0x11845;
                    case "SP12033N":
                        return 0x102B3;
                    case "SP12043N":
                        return 0x101D6;
                    case "SP12T33N":
                        return 0x1034C;
                    case "SP15053N":
                        return 0x10221;
                    case "TB06011N":
                        return 0x10267;
                    // The only key with "?" in its seventh position. It matches only when IIC
                    // character 12 is a literal "?", because the "*" substitution touches
                    // character 13 alone.
                    case "TC1102??":
                        return 0x127E1;
                    case "TC06011N":
                        return 0x10087;
                    case "TC06013N":
                        return 0x10088;
                    case "TC06T13N":
                        return 0x10222;
                    case "TC08023N":
                        return 0x100E3;
                    case "TC09023N":
                        return 0x101AA;
                    case "TC11013N":
                        return 0x1108A;
                    case "TC11023L":
                        return 0x13068;
                    case "TC11023N":
                        return 0x1008A;
                    case "TC11023R":
                        return 0x13069;
                    case "TC11033N":
                        return 0x10C22;
                    case "TC13033N":
                        return 0x100E5;
                    case "TC16033N":
                        return 0x1008B;
                    case "TC16T33N":
                        return 0x101A8;
                    case "TC22043N":
                        return 0x101A9;
                    case "TC22M53N":
                        return 0x1034D;
                    case "TE11031N":
                        return 0x100A3;
                    case "TE16031N":
                        return 0x10125;
                    case "TE16041N":
                        return 0x100A5;
                    case "TE22031N":
                        return 0x10126;
                    case "TN09021N":
                        return 0x100FF;
                    case "TN11031L":
                        return 0x101B2;
                    case "TN11031N":
                        return 0x101D9;
                    case "TN11031R":
                        return 0x101DA;
                    case "TN16031N":
                        return 0x10101;
                    case "TN16041N":
                        return 0x10102;
                    case "TN16071N":
                        return 0x10225;
                    case "TN22041N":
                        return 0x10103;
                    case "TN22071N":
                        return 0x10268;
                    case "TN23071N":
                        return 0x10226;
                    case "TN27061N":
                        return 0x10104;
                    case "TN27071N":
                        return 0x10269;
                    case "TN33061N":
                        return 0x10105;
                    case "TN11032L":
                        return 0x1026A;
                    case "TN11032N":
                        return 0x101AF;
                    case "TN11032R":
                        return 0x101DB;
                    case "TN16032L":
                        return 0x1026B;
                    case "TN16032N":
                        return 0x100C9;
                    case "TN16032R":
                        return 0x1026C;
                    case "TN16042L":
                        return 0x1008F;
                    case "TN16042N":
                        return 0x101DD;
                    case "TN16042R":
                        return 0x101DC;
                    case "TN16062N":
                        return 0x103B5;
                    case "TN22042L":
                        return 0x10090;
                    case "TN22042N":
                        return 0x101DF;
                    case "TN22042R":
                        return 0x101DE;
                    case "TN22062N":
                        return 0x1026D;
                    case "TN22072N":
                        return 0x101B4;
                    case "TN27062N":
                        return 0x100CC;
                    case "TN27092N":
                        return 0x1026E;
                    case "TN33062N":
                        return 0x1026F;
                    case "TN33072N":
                        return 0x10227;
                    case "TN33092N":
                        return 0x100CF;
                    case "TN44112N":
                        return 0x10270;
                    case "TN16043N":
                        return 0x10C89;
                    case "TN22063N":
                        return 0x10C8C;
                    case "TO10022N":
                        return 0x1108B;
                    case "TO10022R":
                        return 0x10CB2;
                    case "TO15032N":
                        return 0x1108C;
                    case "TO15032R":
                        return 0x10C86;
                    case "TP06011N":
                        return 0x10107;
                    case "TP09021N":
                        return 0x10094;
                    case "TP11021N":
                        return 0x10108;
                    case "TP11031L":
                        return 0x10095;
                    case "TP11031N":
                        return 0x101E1;
                    case "TP11031R":
                        return 0x101E0;
                    case "TP16031L":
                        return 0x10092;
                    case "TP16031N":
                        return 0x101E5;
                    case "TP16031R":
                        return 0x101E6;
                    case "TP16041L":
                        return 0x102B9;
                    case "TP16041N":
                        return 0x10106;
                    case "TP16041R":
                        return 0x102BA;
                    case "TP22031L":
                        return 0x1108F;
                    case "TP22031R":
                        return 0x1108E;
                    case "TP22041L":
                        return 0x10C97;
                    case "TP22041N":
                        return 0x101B5;
                    case "TP22041R":
                        return 0x10C98;
                    case "TP22T31L":
                        return 0x11090;
                    case "TP22T31R":
                        return 0x11091;
                    case "TP27041N":
                        return 0x10109;
                    case "TP27061N":
                        return 0x10228;
                    case "TP33061N":
                        return 0x1010A;
                    case "TP10T32N":
                        return 0x1034E;
                    case "TP11022N":
                        return 0x10271;
                    case "TP16062N":
                        return 0x10272;
                    case "TP07023N":
                        return 0x102BB;
                    case "TP09023L":
                        return 0x103C2;
                    case "TP09023N":
                        return 0x10275;
                    case "TP11023L":
                        return 0x103BB;
                    case "TP11023N":
                        return 0x10273;
                    case "TP11033L":
                        return 0x103BC;
                    case "TP11033N":
                        return 0x10CA0;
                    case "TP16033L":
                        return 0x103C4;
                    case "TP16033N":
                        return 0x103C5;
                    case "TP16033R":
                        return 0x103C6;
                    case "TP16043N":
                        return 0x101B6;
                    case "TP16T33N":
                        return 0x10274;
                    case "TP22043N":
                        return 0x10276;
                    case "VB11031N":
                        return 0x10277;
                    case "VB11023N":
                        return 0x10098;
                    case "VB11033N":
                        return 0x10278;
                    case "VB16043N":
                        return 0x10099;
                    case "VC16041N":
                        return 0x10279;
                    case "VC11033L":
                        return 0x103B6;
                    case "VC11033N":
                        return 0x100E7;
                    case "VC11033R":
                        return 0x103B7;
                    case "VC12043N":
                        return 0x118C9;
                    case "VC13033N":
                        return 0x117EA;
                    case "VC16043L":
                        return 0x100E9;
                    case "VC16043N":
                        return 0x101EF;
                    case "VC16043R":
                        return 0x101EE;
                    case "VC22053N":
                        return 0x101B9;
                    case "VN13041L":
                        return 0x117A0;
                    case "VN13041N":
                        return 0x1179F;
                    case "VN13041R":
                        return 0x117A1;
                    case "VN12T32N":
                        return 0x11833;
                    case "VN13042L":
                        return 0x117A3;
                    case "VN13042N":
                        return 0x117A2;
                    case "VN13042R":
                        return 0x117A4;
                    case "VN16042L":
                        return 0x102BD;
                    case "VN16042N":
                        return 0x10229;
                    case "VN16042R":
                        return 0x102BC;
                    case "VN22042N":
                        return 0x1027A;
                    case "VN13043L":
                        return 0x117A6;
                    case "VN13043N":
                        return 0x117A5;
                    case "VN13043R":
                        return 0x117A7;
                    case "VP22053N":
                        return 0x101BB;
                    case "VP22063N":
                        return 0x12C42;
                    case "WB03013N":
                        return 0x10355;
                    case "WB06013L":
                        return 0x103BD;
                    case "WB06013R":
                        return 0x103C0;
                    case "WC02013L":
                        return 0x102BE;
                    case "WC02013N":
                        return 0x1022A;
                    case "WC02013R":
                        return 0x102BF;
                    case "WC02023N":
                        return 0x101BD;
                    case "WC03023N":
                        return 0x101BE;
                    case "WC04013N":
                        return 0x1181F;
                    case "WC04023N":
                        return 0x1027B;
                    case "WC05033N":
                        return 0x101BF;
                    case "WC05T13N":
                        return 0x11820;
                    case "WC06023N":
                        return 0x11821;
                    case "WC06033N":
                        return 0x101C0;
                    case "WC06T33N":
                        return 0x1022B;
                    case "WC07033N":
                        return 0x11822;
                    case "WC07T33N":
                        return 0x101C1;
                    case "WC08043N":
                        return 0x1022C;
                    case "WC09033N":
                        return 0x11823;
                    case "WC10053N":
                        return 0x13067;
                    case "WC10T33N":
                        return 0x11824;
                    case "WC13053N":
                        return 0x11825;
                    case "WC17063N":
                        return 0x11826;
                    case "WN06031R":
                        return 0x102C0;
                    case "WN08061L":
                        return 0x11797;
                    case "WN08061N":
                        return 0x11796;
                    case "WN08061R":
                        return 0x11798;
                    case "WN11061N":
                        return 0x101C2;
                    case "WN06042N":
                        return 0x101C4;
                    case "WN06062N":
                        return 0x103BF;
                    case "WN06T32L":
                        return 0x103B9;
                    case "WN06T32N":
                        return 0x103B8;
                    case "WN06T32R":
                        return 0x103BA;
                    case "WN08042L":
                        return 0x103B1;
                    case "WN08042N":
                        return 0x100D0;
                    case "WN08042R":
                        return 0x103B2;
                    case "WN08062L":
                        return 0x1179A;
                    case "WN08062N":
                        return 0x11799;
                    case "WN08062R":
                        return 0x1179B;
                    case "WN08072N":
                        return 0x1183E;
                    case "WN10062?":
                        return 0x10C23;
                    case "WN13062N":
                        return 0x103C3;
                    case "WN06033N":
                        return 0x11827;
                    case "WN08063L":
                        return 0x1179D;
                    case "WN08063N":
                        return 0x1179C;
                    case "WN08063R":
                        return 0x1179E;
                    case "WP04023L":
                        return 0x102C2;
                    case "WP04023N":
                        return 0x100F4;
                    case "WP04023R":
                        return 0x102C3;
                    case "WP06033N":
                        return 0x102C4;
                    case "WP06T33N":
                        return 0x1027C;
                    case "XD09033N":
                        return 0x10C02;
                    case "XD09033R":
                        return 0x10CB5;
                    case "XD09043?":
                        return 0x118E1;
                    case "XD12053?":
                        return 0x118E2;
                    // A key missing from this switch falls out of it and reaches the return null
                    // below.
                    case "XP16043N":
                        return 0x10BF3;
                }

            }


            // Reached for an unlisted type with no usable IIC, a listed type whose form, unit,
            // size or MCDCON matched no entry, or an IIC key absent from the table.
            return null;
        }

        /// <summary>
        /// Returns 3 for ZYL, BKA or VKT when a maximum size field (MCDCBX) is present, 2 for those
        /// types without one, and 1 for every other type, including null. It never returns null
        /// despite the nullable return type. Only MCType and MCDCBX affect the result.
        /// </summary>
        public static short? GetMatchMode(string MCType, string MCCode, string MCDCBN = null, string MCDCBX = null)
        {
            // Uses the same positions as the id lookup, plus characters 20-23, which
            // GetMatchSizeMax and MatchSizeCodeMaxToFloat also read as the maximum size field.
            if (!string.IsNullOrEmpty(MCCode) && MCCode.Length >= 10)
            {
                MCType = MCCode.Substring(0, 3);
                MCDCBN = MCCode.Substring(6, 4);
                // A code of 10-23 characters leaves the caller's MCDCBX in place. For example, a
                // ten-character ZYL code with MCDCBX "0500" still gives 3, and with MCDCBX null
                // gives 2.
                if (MCCode.Length >= 24)
                    MCDCBX = MCCode.Substring(20, 4);
            }
            // MCDCBX only has to be non-empty, not numeric. A 24-character ZYL code whose
            // characters 20-23 are spaces gives 3.
            if (MCType == "ZYL" || MCType == "BKA" || MCType == "VKT")
            {
                if (!string.IsNullOrEmpty(MCDCBX))
                    return 3;
                else
                    return 2;
            }
            // Every type other than ZYL, BKA and VKT gets mode 1, whatever MCDCBX holds.
            return 1;
        }

        /// <summary>
        /// Gives a second, alternative id for FDA forms 03, 13 and 23 only, and null for everything
        /// else. It reads MCCode at the same positions as GetWTId and uses the same MCUnit_UST
        /// fallback. Example: FDA form "03", unit "N", size "0500" gives 0x10336 from GetWTId and
        /// 0x12F14 from here.
        /// </summary>
        public static int? GetWTId2(string MCType, string MCForm, string MCSize, string MCCode, string MCUnit_UST, string MCUnit)
        {
            // Assigns the fields in a different order from GetWTId but from the same positions.
            // Form, unit and size are always set together from one code.
            if (!string.IsNullOrEmpty(MCCode) && MCCode.Length >= 10)
            {
                MCType = MCCode.Substring(0, 3);
                MCForm = MCCode.Substring(3, 2);
                MCSize = MCCode.Substring(6, 4);
                MCUnit = MCCode.Substring(5, 1);
            }

            if (string.IsNullOrEmpty(MCUnit))
                MCUnit = MCUnit_UST;

            // Every non-FDA type, and FDA forms other than 03, 13 and 23, return null without
            // touching the lookup.
            if (MCType == "FDA")
            {
                if (MCForm == "03" || MCForm == "13" || MCForm == "23")
                {
                    // Renaming the form steers the shared lookup into the second FDA group, which
                    // lists "2nd_Match" alongside 02, 12 and 22. MCDCON 0 and an empty IIC are
                    // passed because the FDA branch reads neither.
                    MCForm = "2nd_Match";
                    return GetWTId(MCType, MCForm, MCSize, MCUnit, 0, "");
                }
            }

            // Here null means there is no second id, not that a lookup failed.
            return null;

        }

        /// <summary>
        /// Computes the minimum match size. For VKT it uses the two-character size prefix with unit
        /// M or N, and falls back to MCH. For ZYL and BKA it decodes the four-digit size with the
        /// unit letter, and falls back to the larger of MCDCON and MCDCON_S. Any other type returns
        /// 0, never null. Parsing errors from MatchSizeCodeMinToFloat are not caught here.
        /// </summary>
        public static float? GetMatchSize(string MCType, string MCCode, string MCSize, float MCDCON, float MCDCON_S, float MCH, float MCDCBN, string MCUnit)
        {

            // MCCode overrides only type, unit and size here; MCDCON, MCDCON_S and MCH always come
            // from the caller.
            if (!string.IsNullOrEmpty(MCCode) && MCCode.Length >= 10)
            {
                MCType = MCCode.Substring(0, 3);
                MCUnit = MCCode.Substring(5, 1);
                MCSize = MCCode.Substring(6, 4);
            }

            // Example: unit "N" with size "1600" gives 25.4, and unit "M" with "2000" gives 20.
            // Unit "M" with "2400" has no M entry, so the result is 0 and MCH is returned.
            // MatchSizeForRectShank has no side effects, so calling it twice yields the same value
            // both times.
            if (MCType == "VKT")
            {
                if (MatchSizeForRectShank(MCUnit, MCSize) != 0)
                    return MatchSizeForRectShank(MCUnit, MCSize);
                else
                    return MCH;
            }

            // Example: unit "G" with size "0600" gives 6. Unit "M" is not decoded, so the result
            // is 0, and with MCDCON 6 and MCDCON_S 8 the method returns 8. A negative decoded
            // value would also take the fallback.
            if (MCType == "ZYL" || MCType == "BKA")
            {
                // For R, F, S, G, T and H units a null or non-numeric MCSize makes float.Parse
                // throw, and the exception leaves this method. Other units return 0 without
                // parsing.
                MCDCBN = MatchSizeCodeMinToFloat(MCUnit, MCSize);
                if (MCDCBN > 0)
                    return MCDCBN;
                else
                    return Math.Max(MCDCON, MCDCON_S);
            }

            // Types other than VKT, ZYL and BKA get 0 rather than null, so callers cannot tell "no
            // size" apart from a decoded zero.
            return 0;
        }

        /// <summary>
        /// Returns the maximum match size from characters 20-23 of MCCode for ZYL, BKA and VKT when
        /// it decodes to a positive number, and 0 otherwise. A caller's MCDCBX is used only when
        /// MCCode is null or shorter than three characters.
        /// </summary>
        public static float? GetMatchSizeMax(string MCType, string MCCode, float MCDCBX)
        {

            // The guard needs only three characters, unlike the ten the other methods require. Any
            // code of 3-23 characters sets MCDCBX to 0, because MatchSizeCodeMaxToFloat returns 0
            // below 24 characters, and the method then returns 0.
            if (!string.IsNullOrEmpty(MCCode) && MCCode.Length >= 3)
            {
                MCType = MCCode.Substring(0, 3);
                MCDCBX = MatchSizeCodeMaxToFloat(MCCode);
            }

            // For example, a 24-character VKT code with unit "F" at position 5 and "0250" at 20-23
            // decodes to 0.25 and is returned. Zero or negative values fall through.
            if (MCType == "ZYL" || MCType == "BKA" || MCType == "VKT")
            {
                if (MCDCBX > 0)
                    return MCDCBX;
            }

            // 0 for other types and for non-positive sizes. Never null.
            return 0;
        }

        /// <summary>
        /// Decodes a four-digit size by unit letter. R, S and T divide by 10000, 1000 and 100 and
        /// then multiply by 25.4. F, G and H divide by 1000, 100 and 10 with no further factor. Any
        /// other unit, null included, gives 0 without parsing. A non-numeric or null MCSize throws
        /// from float.Parse for the listed units.
        /// </summary>
        public static float MatchSizeCodeMinToFloat(string MCUnit, string MCSize)
        {
            switch (MCUnit)
            {
                // Worked: "5000" → 0.5 × 25.4 = 12.7. The product is computed in double and
                // rounded back to float, so it is the nearest float to 12.7, not an exact decimal.
                case "R":
                    return (float)((float.Parse(MCSize) / 10000) * 25.4);
                // Worked: "8000" → 8.0, and "0250" → 0.25.
                case "F":
                    return float.Parse(MCSize) / 1000;
                // Worked: "0500" → 0.5 × 25.4 = 12.7, the same value as R "5000".
                case "S":
                    return (float)((float.Parse(MCSize) / 1000) * 25.4);
                // Worked: "0600" → 6.0, and "1000" → 10.0.
                case "G":
                    return float.Parse(MCSize) / 100;
                // Worked: "0050" → 0.5 × 25.4 = 12.7.
                case "T":
                    return (float)((float.Parse(MCSize) / 100) * 25.4);
                // Worked: "0125" → 12.5.
                case "H":
                    return float.Parse(MCSize) / 10;
            }
            // 0 marks an unrecognised unit. GetMatchSize treats it, like any non-positive value,
            // as a cue to fall back to MCDCON or MCDCON_S.
            return 0;
        }

        /// <summary>
        /// Same unit rules as MatchSizeCodeMinToFloat, but the unit comes from MCCode character 5
        /// and the digits from characters 20-23. MCCode must not be null; GetMatchSizeMax checks
        /// that before calling. Under 24 characters it returns 0 without reading anything.
        /// </summary>
        public static float MatchSizeCodeMaxToFloat(string MCCode)
        {
            // Checking the length first keeps both Substring(5, 1) and Substring(20, 4) within
            // bounds.
            if (MCCode.Length >= 24)
            {
                // Worked: unit "R" with "7500" at 20-23 gives 0.75 × 25.4 = 19.05, and unit "H"
                // with "0320" gives 32. Spaces or other non-digits there make float.Parse throw
                // for these units.
                switch (MCCode.Substring(5, 1))
                {
                    case "R":
                        return (float)((float.Parse(MCCode.Substring(20, 4)) / 10000) * 25.4);
                    case "F":
                        return float.Parse(MCCode.Substring(20, 4)) / 1000;
                    case "S":
                        return (float)((float.Parse(MCCode.Substring(20, 4)) / 1000) * 25.4);
                    case "G":
                        return float.Parse(MCCode.Substring(20, 4)) / 100;
                    case "T":
                        return (float)((float.Parse(MCCode.Substring(20, 4)) / 100) * 25.4);
                    case "H":
                        return float.Parse(MCCode.Substring(20, 4)) / 10;
                    // Units such as "M" or "N" give 0 without parsing characters 20-23.
                    default:
                        return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Maps the first two characters of MCSize to a fixed size for unit "M" or "N"; every other
        /// unit, including null, gives 0. The "M" values equal the two-digit key itself. The "N"
        /// values equal the key times 1.5875, for example "16" → 25.4. Unlisted prefixes give 0,
        /// which GetMatchSize replaces with MCH.
        /// </summary>
        public static float MatchSizeForRectShank(string MCUnit, string MCSize)
        {
            if (MCUnit == "M")
            {
                // MCSize needs at least two characters. A shorter string makes Substring throw,
                // and a null one throws too; both reach this line only when the unit is "M".
                string first2char = MCSize.Substring(0, 2);
                switch (first2char)
                {
                    case "06":
                        return 6.000f;
                    case "08":
                        return 8.000f;
                    case "10":
                        return 10.000f;
                    case "12":
                        return 12.000f;
                    case "16":
                        return 16.000f;
                    case "20":
                        return 20.000f;
                    case "25":
                        return 25.000f;
                    case "32":
                        return 32.000f;
                    case "40":
                        return 40.000f;
                    case "50":
                        return 50.000f;
                    // Prefixes absent from this table, such as "24" or "48", give 0 for "M", even
                    // though "N" accepts them.
                    default:
                        return 0.000f;
                }
            }
            else if (MCUnit == "N")
            {
                // Same length requirement as the "M" branch. Worked: "0600" → 6 × 1.5875 = 9.525,
                // and "4800" → 76.2.
                string first2char = MCSize.Substring(0, 2);
                switch (first2char)
                {
                    case "06":
                        return 9.525f;
                    case "08":
                        return 12.700f;
                    case "10":
                        return 15.875f;
                    case "12":
                        return 19.050f;
                    case "16":
                        return 25.400f;
                    case "20":
                        return 31.750f;
                    case "24":
                        return 38.100f;
                    case "28":
                        return 44.450f;
                    case "32":
                        return 50.800f;
                    case "40":
                        return 63.500f;
                    case "48":
                        return 76.200f;
                    default:
                        return 0.000f;
                }
            }

            // Units other than "M" and "N" never index MCSize, so an empty or null size is
            // harmless here.
            return 0.0f;
        }

    }
}
