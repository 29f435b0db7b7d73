/*
 * Spells a positive money amount out in words for cheques, in Hebrew or in English. Each public
 * method splits the decimal into a whole major part and a two-digit minor part, both truncated
 * rather than rounded. It spells the major part by cutting it into groups of three digits and
 * passing each group to a speller for values under a thousand. The minor part is added as digits
 * with the caller's currency names. The private helpers are lookup tables for units, tens,
 * hundreds and (in Hebrew) thousand counts, and give an empty string for any value outside their
 * cases.
 */
namespace Lanrolin.Core.Helpers
{
    public static class ChequeHelper
    {
        /// <summary>
        /// Builds the Hebrew text by prepending: it starts from the closing suffix, then adds the
        /// minor part, the major currency and the number groups from the lowest upward. A zero or
        /// negative sum returns an empty string. Example: 1234.56 gives maj 1234 and min 56, so str
        /// becomes " + 56 minCur" plus the suffix. majCur goes in front of that, then
        /// Heb_1_1000(234) with no joining letter because 234 is at least 100, and finally
        /// Heb_1000_10000(1) and a space.
        /// </summary>
        public static string SumToWordsHeb(decimal sum, string majCur, string minCur)
        {
            const string only = " בלבד";
            var str = "";

            if (sum <= 0)
            {
                return str;
            }
            else
            {
                str = only + str;
                // Casting a decimal outside the int range throws OverflowException, so the major
                // part must fit in an int.
                var maj = (int)decimal.Truncate(sum);
                // Minor units are truncated, not rounded: 10.999 gives 0.999 × 100 = 99.9, which
                // truncates to 99.
                var min = (int)decimal.Truncate((sum-maj)*100);
                // A zero minor part is left out, so a whole amount reads as the major currency
                // plus the suffix.
                if (min > 0)
                {
                    str = " + " + min + " " + minCur + str;
                }
                str = majCur + str;
                // A major part of exactly 2 gets its own form in front of the currency instead of
                // the Heb_1_10 table entry.
                if (maj == 2)
                {
                    return "שני" + str;
                }
                // Below a thousand the whole major part goes through Heb_1_1000, including 0 for
                // sums under one, where it gives the table's zero word.
                if (maj < 1000)
                {
                    return Heb_1_1000(maj) + str;
                }
                else
                {
                    // The last three digits are spelled first because the string grows by
                    // prepending; a remainder of 0 adds nothing, so 5000 gives only the thousands
                    // word and the currency.
                    if (maj % 1000 != 0)
                    {
                        str = Heb_1_1000(maj % 1000) + str;

                        // A remainder under 100, as in 1005 or 2030, gets the joining letter in
                        // front so that it follows the thousands as a joined part.
                        if (maj % 1000 < 100)
                        {
                            //hundred size
                            str = "ו" + str;
                        }
                    }
                    // Up to 10,999 the count of thousands is 1 to 10, which Heb_1000_10000 covers
                    // with combined forms; for example 7020 gives a count of 7.
                    if (maj < 11000)
                    {
                        return Heb_1000_10000(maj / 1000) + " " + str;
                    }
                    else if (maj < (1000000))
                    {
                        // From 11,000 the count of thousands (11 to 999) is spelled by Heb_1_1000,
                        // whose trailing space separates it from the thousand word.
                        return Heb_1_1000(maj / 1000) + "אלף " + str;
                    }
                    else if (maj < (1000000000))
                    {
                        // t is the thousands group of a value in the millions: 2,500,300 gives
                        // 500,300 / 1000 = 500, which takes the Heb_1_1000 branch, while 2,007,000
                        // gives 7, which takes the Heb_1000_10000 form.
                        var t = ((maj % 1000000) / 1000);
                        if (t != 0)
                        {
                            if (t >= 1 && t <= 10)
                            {
                                str = Heb_1000_10000((maj % 1000000) / 1000) + " " + str;
                            }
                            else
                            {
                                str = Heb_1_1000((maj % 1000000) / 1000) + "אלף " + str;
                            }
                        }

                        str = "מליון " + str;
                        // t is reused for the count of millions: a count of 1 leaves the million
                        // word bare, 2 gets its own prefix, and 3 or more is spelled by
                        // Heb_1_1000.
                        t = maj / 1000000;
                        if (t != 1)
                        {
                            if (t == 2)
                            {
                                str = "שני " + str;
                            }
                            else
                            {
                                str = Heb_1_1000(maj / 1000000) + str;
                            }
                        }
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Builds the English text by appending, then uppercases all of it with the current
        /// culture's rules. A group under 100 that follows thousands gets " and" before it.
        /// Example: 1,005,042.50 gives "one million five thousand and forty two", then the major
        /// currency plus "s", then "+ 50 " with the minor currency plus "s", then "only". A zero or
        /// negative sum returns an empty string, and a sum under one spells "zero".
        /// </summary>
        public static string SumToWordsEng(decimal sum, string majCur, string minCur)
        {
            var str = "";

            if (sum <= 0)
            {
                return str;
            }

            var maj = (int)decimal.Truncate(sum);
            var min = (int)decimal.Truncate((sum - maj) * 100);

            if (maj < 1000)
            {
                str = str + Eng_1_1000(maj);
            }
            else if (maj < 1000000)
            {
                str = str + Eng_1_1000(maj / 1000) + " thousand";
                // A zero remainder adds nothing, so 3000 reads "three thousand".
                if (maj % 1000 > 0)
                {
                    if (maj % 1000 < 100)
                    {
                        str = str + " and";
                    }
                    str = str + " " + Eng_1_1000(maj % 1000);
                }
            }
            else if (maj < 1000000000)
            {
                str = str + Eng_1_1000(maj / 1000000) + " million";
                // A zero thousands group is skipped, so 2,000,015 reads "two million and fifteen".
                if ((maj % 1000000) / 1000 > 0)
                {
                    str = str + " " + Eng_1_1000((maj % 1000000) / 1000) + " thousand";
                }
                if (maj % 1000 > 0)
                {
                    if (maj % 1000 < 100)
                    {
                        str = str + " and";
                    }
                    str = str + " " + Eng_1_1000(maj % 1000);
                }
            }
            // Only a major part of exactly 1 drops the plural "s"; the minor currency below always
            // gets "s", whatever the value of min.
            str = str + " " + majCur + (maj == 1 ? "" : "s") + " ";
            if (min > 0)
            {
                str = str + "+ " + min + " " + minCur + "s ";
            }
            str = str + "only";
            return str.ToUpper();
        }

        /// <summary>
        /// Spells 0 to 999 in Hebrew and always ends with a space, which callers use as the
        /// separator before the next word. The branches test units 0–10, then teens, then tens,
        /// then the hundreds by their remainder: an exact hundred, or a hundred plus 1–9, 10, a
        /// teen, or 20–99. Example: 345 has remainder 45, so it reaches the last case and gives the
        /// hundreds word, the tens word for 4 and the joined unit word for 5. For 340 the joining
        /// letter goes before the tens word instead, because there is no unit.
        /// </summary>
        private static string Heb_1_1000(int sum)
        {
            if (sum < 11)
            {
                return Heb_1_10(sum) + " ";
            }
            if (sum < 20)
            {
                // Teens are the unit word followed by a fixed tens word, so 13 uses Heb_1_10(3).
                return Heb_1_10(sum % 10) + " עשר ";
            }
            if (sum < 100)
            {
                return Heb_10_100(sum / 10) + ((sum % 10) != 0 ? " ו" + Heb_1_10(sum % 10) : "") + " ";
            }
            if (sum % 100 == 0)
            {
                return Heb_100_1000(sum / 100) + " ";
            }
            if (sum % 100 < 10)
            {
                return Heb_100_1000(sum / 100) + " ו" + Heb_1_10(sum % 10) + " ";
            }
            if (sum % 100 == 10)
            {
                return Heb_100_1000(sum / 100) + " ועשר ";
            }
            if (sum % 100 < 20)
            {
                return Heb_100_1000(sum / 100) + " ו" + Heb_1_10(sum % 10) + " עשר ";
            }
            if (sum % 100 < 100)
            {
                return Heb_100_1000(sum / 100) + " " + ((sum % 10) == 0 ? "ו" : "") + Heb_10_100(((sum % 100) / 10)) + ((sum % 10) != 0 ? " ו" + Heb_1_10(sum % 10) : "") + " ";
            }
            return "";
        }

        /// <summary>
        /// Gives the combined word for 1 to 10 thousands, which is used where the count of
        /// thousands is at most 10; any other value gives an empty string.
        /// </summary>
        private static string Heb_1000_10000(int sum)
        {
            switch (sum)
            {
                case 1:
                    return "אלף";
                case 2:
                    return "אלפיים";
                case 3:
                    return "שלושת אלפים";
                case 4:
                    return "ארבעת אלפים";
                case 5:
                    return "חמשת אלפים";
                case 6:
                    return "ששת אלפים";
                case 7:
                    return "שבעת אלפים";
                case 8:
                    return "שמונת אלפים";
                case 9:
                    return "תשעת אלפים";
                case 10:
                    return "עשרת אלפים";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Hundreds word indexed by the hundreds digit that Heb_1_1000 passes as sum / 100; 0 and
        /// values above 10 give an empty string.
        /// </summary>
        private static string Heb_100_1000(int sum)
        {
            switch (sum)
            {
                case 1:
                    return "מאה";
                case 2:
                    return "מאתים";
                case 3:
                    return "שלוש מאות";
                case 4:
                    return "ארבע מאות";
                case 5:
                    return "חמש מאות";
                case 6:
                    return "שש מאות";
                case 7:
                    return "שבע מאות";
                case 8:
                    return "שמונה מאות";
                case 9:
                    return "תשע מאות";
                case 10:
                    return "אלף";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Indexed by the tens digit, not by the value: Heb_1_1000 passes sum / 10 or (sum % 100) /
        /// 10.
        /// </summary>
        private static string Heb_10_100(int sum)
        {
            switch (sum)
            {
                case 1:
                    return "עשרה";
                case 2:
                    return "עשרים";
                case 3:
                    return "שלושים";
                case 4:
                    return "ארבעים";
                case 5:
                    return "חמישים";
                case 6:
                    return "שישים";
                case 7:
                    return "שבעים";
                case 8:
                    return "שמונים";
                case 9:
                    return "תשעים";
                case 10:
                    return "מאה";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Unit words from 0 to 10; the entry for 0 is what a sum under one reaches through
        /// Heb_1_1000.
        /// </summary>
        private static string Heb_1_10(int sum)
        {
            switch (sum)
            {
                case 0:
                    return "אפס";
                case 1:
                    return "אחד";
                case 2:
                    return "שניים";
                case 3:
                    return "שלושה";
                case 4:
                    return "ארבעה";
                case 5:
                    return "חמישה";
                case 6:
                    return "שישה";
                case 7:
                    return "שבעה";
                case 8:
                    return "שמונה";
                case 9:
                    return "תשעה";
                case 10:
                    return "עשרה";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Spells 0 to 999 in English with no trailing space. Values up to 20 are a direct lookup,
        /// 21–99 join the tens and the unit, and hundreds add "and" only when the remainder is
        /// 1–20. So 115 gives "one hundred and fifteen" but 145 gives "one hundred forty five".
        /// (sum / 10) % 10 takes out the tens digit for the Eng_20_100 lookup.
        /// </summary>
        private static string Eng_1_1000(int sum)
        {
            if (sum < 21)
            {
                return Eng_1_20(sum);
            }
            else if (sum < 100)
            {
                return Eng_20_100(sum / 10) + ((sum % 10 > 0) ? " " + Eng_1_20(sum % 10) : "");
            }
            else if (sum < 1000)
            {
                return Eng_1_20(sum / 100) + " hundred"
                     + ((sum % 100 == 0) ? "" : ((sum % 100 <= 20) ? " and " + Eng_1_20(sum % 100) : " " + Eng_20_100((sum/10)%10) + ((sum % 10 > 0) ? " " + Eng_1_20(sum % 10) : "")));
            }
            return "";
        }

        private static string Eng_1_20(int sum)
        {
            switch (sum)
            {
                case 0:
                    return "zero";
                case 1:
                    return "one";
                case 2:
                    return "two";
                case 3:
                    return "three";
                case 4:
                    return "four";
                case 5:
                    return "five";
                case 6:
                    return "six";
                case 7:
                    return "seven";
                case 8:
                    return "eight";
                case 9:
                    return "nine";
                case 10:
                    return "ten";
                case 11:
                    return "eleven";
                case 12:
                    return "twelve";
                case 13:
                    return "thirteen";
                case 14:
                    return "fourteen";
                case 15:
                    return "fifteen";
                case 16:
                    return "sixteen";
                case 17:
                    return "seventeen";
                case 18:
                    return "eighteen";
                case 19:
                    return "nineteen";
                case 20:
                    return "twenty";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Indexed by the tens digit, which Eng_1_1000 passes as sum / 10 or (sum / 10) % 10.
        /// </summary>
        private static string Eng_20_100(int sum)
        {
            switch (sum)
            {
                case 1:
                    return "ten";
                case 2:
                    return "twenty";
                case 3:
                    return "thirty";
                case 4:
                    return "forty";
                case 5:
                    return "fifty";
                case 6:
                    return "sixty";
                case 7:
                    return "seventy";
                case 8:
                    return "eighty";
                case 9:
                    return "ninety";
                case 10:
                    return "hundred";
                default:
                    return "";
            }
        }

    }
}
