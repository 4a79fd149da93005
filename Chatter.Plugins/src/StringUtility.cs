using System;

namespace Chatter.Plugins
{
    public static class StringUtility
    {
        /// <summary>
        /// Compare two strings for Match Percentage using Gestalt logic.
        /// </summary>
        /// <param name="firstString">string Base string for comparison</param>
        /// <param name="secondString">String string for comparison</param>
        /// <returns>int value between 0-100</returns>
        public static int StringDistance(this string firstString, string secondString)
        {
            int str1Len, str2Len;
            str1Len = firstString.Length;
            str2Len = secondString.Length;
            // Equal strings return before the division, so two empty strings give 100 rather than
            // dividing by zero.
            if (firstString == secondString)
                return 100;
            // Doubles the matched character count over the combined length, so "abcd" against
            // "abce" gives 200*3/8 = 75.
            return (200 * GestaltSubstr(firstString, 0, str1Len, secondString, 0, str2Len)) / (str1Len + str2Len);
        }

        private static int GestaltSubstr(string String1, int Start1, int End1, string String2, int Start2, int End2)
        {
            if ((End1 <= Start1) || (End2 <= Start2))
                return 0;
            // Single characters never count as a match, which matches the inner loop's need for at
            // least two in a row.
            if ((End1 == Start1 + 1) && (End2 == Start2 + 1))
                return 0;

            int PosI = 0, PosJ = 0, L = 0;
            /* Find longest common substring. */
            for (int I = Start1; I < End1; I++)
            {
                for (int J = Start2; J < End2; J++)
                {
                    if (String1[I] == String2[J])
                    {
                        // L holds K + 1, the run length; K starts at 1, so a run only counts from two
                        // matching characters.
                        for (int K = 1; (I + K < End1) && (J + K < End2) && (String1[I + K] == String2[J + K]); K++)
                        {
                            if (K + 1 > L)
                            {
                                L = K + 1;
                                PosI = I;
                                PosJ = J;
                            }
                        }
                    }
                }
            }
            if (L == 0)
                return 0;
            else
            {
                /* Recurse left & right sides. */
                L += GestaltSubstr(String1, PosI + L, End1, String2, PosJ + L, End2);
                // The right side is scored before the left; each side only searches within its own
                // bounds.
                L += GestaltSubstr(String1, Start1, PosI, String2, Start2, PosJ);
                return L;
            }
        }

    }
}
