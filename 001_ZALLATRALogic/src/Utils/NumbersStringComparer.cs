using System;
using System.Collections.Generic;

namespace ZALLATRA.Logic.Utils
{
    /// <summary>
    /// Natural-order comparer for any object's ToString(). Digit runs compare by numeric value, so
    /// "a2" sorts before "a10". Letters compare case-insensitively.
    /// </summary>
    public class NumbersStringComparer : IComparer<object>
    {
        private readonly bool _zeroesFirst;

        /// <summary>
        ///     Constructor of a numbers-string comparer.
        /// </summary>
        /// <param name="zeroesFirst">Bool - indicates the need to take into account the number of zeros at the beginning of numbers.</param>
        public NumbersStringComparer(bool zeroesFirst = true)
        {
            _zeroesFirst = zeroesFirst;
        }

        /// <summary>
        ///     Overridden Compare method.
        /// </summary>
        /// <param name="obj1">First object to compare.</param>
        /// <param name="obj2">Second object to compare.</param>
        /// <returns>int - comparison result.</returns>
        public int Compare(object obj1, object obj2)
        {
            // Null sorts before any value, and an empty string sorts before any non-empty one.
            if (obj1 == null && obj2 == null)
                return 0;
            if (obj1 == null)
                return -1;
            if (obj2 == null)
                return 1;
            var s1 = obj1.ToString();
            var s2 = obj2.ToString();
            if (s1.Length <= 0 && s2.Length <= 0)
                return 0;
            if (s1.Length <= 0)
                return -1;
            if (s2.Length <= 0)
                return 1;
            // Here isLetter means letter or digit. A string starting with punctuation sorts before
            // one starting with a letter or digit.
            var isLetter = char.IsLetterOrDigit(s1[0]);
            var isLetter2 = char.IsLetterOrDigit(s2[0]);
            //if at beginning letter and not letter
            if (isLetter && !isLetter2)
                return 1;
            //if not letter and letter
            if (!isLetter && isLetter2)
                return -1;
            //set i - pointer of first string
            var i1 = 0;
            int i2;
            //main loop starts by pointer of first string
            for (i2 = 0;;)
            {
                //set current char
                var c1 = s1[i1];
                var c2 = s2[i2];
                // From here on, isLetter and isLetter2 hold whether the character is a digit.
                isLetter = char.IsDigit(c1);
                isLetter2 = char.IsDigit(c2);
                if (!isLetter && !isLetter2)
                {
                    var c1IsLetter = char.IsLetter(c1);
                    var c2IsLetter = char.IsLetter(c2);
                    if (c1IsLetter && c2IsLetter)
                    {
                        // Both letters are upper-cased so that "a" and "A" compare equal.
                        var intermediateRes = String.CompareOrdinal(char.ToUpper(c1).ToString(), char.ToUpper(c2).ToString());
                        if (intermediateRes != 0)
                            return Math.Sign(intermediateRes);
                    }
                    else if (!c1IsLetter && !c2IsLetter)
                    {
                        // Two symbols compare by character code. A symbol sorts before a letter.
                        var intermediateRes = c1.CompareTo(c2);
                        if (intermediateRes != 0)
                            return Math.Sign(intermediateRes);
                    }
                    else
                    {
                        //if not letter and letter
                        if (!c1IsLetter)
                            return -1;
                        //if letter and not letter
                        return 1;
                    }
                }
                else if (isLetter && isLetter2)
                {
                    // Moves i1 and i2 to the last digit of each run, so the increments below step
                    // past the whole number. The two pointers can therefore drift apart.
                    var intermediateRes = CompareNum(s1, ref i1, s2, ref i2, _zeroesFirst);
                    if (intermediateRes != 0)
                        return Math.Sign(intermediateRes);
                }
                else
                {
                    // At the same position, a digit sorts before a letter or symbol.
                    if (isLetter)
                        return -1;
                    return 1;
                }
                //next chars
                i1++;
                i2++;
                // If one string runs out first while the shared part is equal, the shorter one
                // sorts first.
                if (i1 >= s1.Length && i2 >= s2.Length)
                    return 0;
                if (i1 >= s1.Length)
                    return -1;
                if (i2 >= s2.Length)
                    return 1;
            }
        }

        /// <summary>
        ///     Compares of two numbers in each of the strings.
        /// </summary>
        /// <param name="s1">First comparable string.</param>
        /// <param name="i1">First pointer of string.</param>
        /// <param name="s2">Second comparable string.</param>
        /// <param name="i2">Second pointer of string.</param>
        /// <param name="zeroesFirst">Bool - indicates the need to take into account the number of zeros at the beginning of numbers.</param>
        /// <returns>int - comparison result.</returns>
        private static int CompareNum(string s1, ref int i1, string s2, ref int i2, bool zeroesFirst)
        {
            //First scan for ends of numerical values
            ScanNumEnd(s1, i1, out var endpointS1, out var nzStartS1);
            ScanNumEnd(s2, i2, out var endpointS2, out var nzStartS2);
            var i1Preserved = i1;
            // Leaves each pointer on the last digit of its run, as Compare expects.
            i1 = endpointS1 - 1;
            var i2Preserved = i2;
            i2 = endpointS2 - 1;
            //If need to check leading zeros
            if (zeroesFirst)
            {
                //First count of zeros at the beginning of numbers
                var countNzero = nzStartS1 - i1Preserved;
                var countNzero2 = nzStartS2 - i2Preserved;
                if (countNzero > countNzero2)
                    return -1;
                if (countNzero < countNzero2)
                    return 1;
            }

            //Calculate length of the number (without leading zeros)
            var len = endpointS1 - nzStartS1;
            var len2 = endpointS2 - nzStartS2;
            if (len < len2)
                return -1;
            if (len > len2)
                return 1;
            //If lengths are equal then compare each char
            var ptr = nzStartS1;
            var ptr2 = nzStartS2;
            while (ptr <= i1)
            {
                var charComparison = s1[ptr].CompareTo(s2[ptr2]);
                // May return any non-zero magnitude. Compare applies Math.Sign to it.
                if (charComparison != 0)
                    return charComparison;
                ptr++;
                ptr2++;
            }
            //If all nums are equal
            //Calculating count of zeros for different situations
            var countNzeroes = endpointS1 - i1Preserved;
            var countNzeroes2 = endpointS2 - i2Preserved;
            if (countNzeroes == countNzeroes2)
                return 0;
            if (countNzeroes > countNzeroes2)
                return -1;
            return 1;
        }

        /// <summary>
        ///     Calculates number ends, begins and right borders.
        /// </summary>
        /// <param name="s">Source string.</param>
        /// <param name="start">Begin position for calculating.</param>
        /// <param name="end">End of number.</param>
        /// <param name="nzStart">Begin of number without leading zeros.</param>
        private static void ScanNumEnd(string s, int start, out int end, out int nzStart)
        {
            nzStart = start;
            end = start;
            var countZeros = true;
            // Precondition: start must index a digit inside s. The break stops the scan at the
            // string's end. end finishes one past the last digit. nzStart is the first non-zero
            // digit, or equals end when the run is all zeros.
            while (char.IsDigit(s, end))
            {
                if (countZeros && s[end].Equals('0'))
                    nzStart++;
                else
                    countZeros = false;
                end++;
                if (end >= s.Length)
                    break;
            }
        }
    }
}
