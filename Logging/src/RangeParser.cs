using System;
using System.Linq;
using System.Collections.Generic;
namespace Logging
{
    /// <summary>
    /// Extended string functions
    /// </summary>
    public static class RangeParser
    {
        /// <summary>
        /// Parse index value include special symbols or int values, returns a list of tuple 1 to int.MaxValue range min and max index pairs.
        /// eg. 1,3,lastN,last,... "1-last" "last".
        /// index starts with 1;
        /// lists:  1,2,3,4,5 "1-2",1-5
        /// last:   5(count) 1-last
        /// lastN:  4(count) 2-last,1-lastN
        /// </summary>
        /// <param name="expression">index range</param>
        /// <param name="maxValue">max valid value of the range</param>
        /// <param name="index">return index list</param>
        /// <returns>false on failures</returns>
        public static bool TryParseRanges(string expression, int maxValue, out List<Tuple<int, int>> index)
        {
            index = null;
            if (maxValue < 1)
            {
                return false;
            }
            if (string.IsNullOrWhiteSpace(expression) || expression == "all")
            {
                index = new List<Tuple<int, int>> { new Tuple<int, int>(1, int.MaxValue) };
                return true;
            }
            bool r = false;
            try
            {
                index = new List<Tuple<int, int>>();
                // Lowercased first, so LAST and Last are read as last; empty items such as in
                // "1,,3" are skipped.
                foreach (var k in expression.ToLowerInvariant().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string l = k;
                    //replace last with real value, means maxValue
                    while (true)
                    {
                        int i = l.IndexOf("last");
                        if (i == -1)
                            break;
                        // last followed by a digit is lastN; with maxValue 6, last2 becomes 4.
                        if (l.Length >= i + 5 && char.IsDigit(l[i + 4]))//as lastN
                        {
                            int n = 0, nl = 4;
                            for (int j = i + 4; j < l.Length; j++)//begin lastN value
                            {
                                if (!char.IsDigit(l[j]))
                                    break;
                                // 48 is the code of '0', so this turns a digit character into its
                                // value; a very long run of digits can overflow n.
                                n = n * 10 + l[j] - 48;
                                nl++;
                            }
                            if (n > maxValue)
                                return false;
                            // Only the token at i is swapped; the loop runs until no last is left.
                            l = l.Substring(0, i) + (maxValue - n).ToString() + l.Substring(i + nl);
                        }
                        else
                        {
                            l = l.Replace("last", maxValue.ToString());
                        }
                    }
                    if (l.Contains('-'))//range
                    {
                        string[] ls = l.Split('-');
                        // A part with a missing or non-positive number fails the whole expression;
                        // parts after the second dash are ignored.
                        if (ls.Length < 2 || !int.TryParse(ls[0], out int il0) || il0 <= 0
                            || !int.TryParse(ls[1], out int il1) || il1 <= 0)
                        {
                            return false;
                        }
                        if (il0 > il1)
                            RandomIds.Swap(ref il0, ref il1);
                        index.Add(new Tuple<int, int>(il0, il1));
                    }
                    else
                    {
                        if (!int.TryParse(l, out int i) || i <= 0)
                        {
                            return false;
                        }
                        index.Add(new Tuple<int, int>(i, i));
                    }
                }
                r = true;
            }
            catch
            {
            }
            finally
            {
                // On any failure or exception index is null, never a partly filled list.
                if (!r)
                    index = null;
            }
            return r;
        }

        /// <summary>
        /// Returns the valid index item count base on expression.
        /// e.g. lastN,1-4 the maxValue is 6, real index would be 3,4,5,6, the count is 4.
        /// </summary>
        /// <param name="expression">dos expression e.g. *,lastN,1-4</param>
        /// <param name="maxValue">the max index</param>
        /// <returns>number of valid indexes, 0 means no value</returns>
        public static int CountRanges(string expression, int maxValue)
        {
            if (string.IsNullOrWhiteSpace(expression) || expression == "all")
            {
                return maxValue;
            }
            if (TryParseRanges(expression, maxValue, out List<Tuple<int, int>> index))
            {
                int r = 0;
                foreach (var k in index)
                {
                    // Ranges starting past maxValue add nothing; ranges ending past it are
                    // clipped. With maxValue 6, 1-4 and 5-9 give 4 plus 2, so 6.
                    if (k.Item1 <= maxValue && k.Item2 <= maxValue)
                    {
                        if (k.Item1 == k.Item2)
                            r += 1;
                        else
                            r += k.Item2 - k.Item1 + 1;
                    }
                    else if (k.Item1 <= maxValue)
                        r += maxValue - k.Item1 + 1;
                }
                return r;
            }
            return 0;
        }

        /// <summary>
        /// Returns whether the specified number exists in the range
        /// </summary>
        /// <param name="index">index range</param>
        /// <param name="value">specified number</param>
        /// <returns></returns>
        public static bool ContainsValue(in List<Tuple<int, int>> index, int value)
        {
            foreach (var k in index)
            {
                if (value >= k.Item1 && value <= k.Item2)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Convert dos index value expression to DISM like index strings and return the string. e.g. last to the number of index(4), returns true.
        /// e.g. 1,3,lastN,last,... "1,3,5-last" "1-last" "last".
        /// index starts with 1;
        /// image:  1,3,lastN,last,... "1,3,5-last" "1-last" "last"
        /// lists:  1,2,3,4,5 "1,2" "1-5"
        /// last:   5(count) 1-last
        /// lastN:  4(count) 1-last,2-last,3-last,4-last
        /// </summary>
        /// <param name="dism">index dos expression</param>
        /// <param name="maxValue">max valid value of the range</param>
        /// <param name="result">index result</param>
        /// <returns>false on failures</returns>
        public static bool TryFormatRanges(string dism, int maxValue, out string result)
        {
            result = "";
            if (!RangeParser.TryParseRanges(dism, maxValue, out List<Tuple<int, int>> ranges))
            {
                return false;
            }
            // An empty list stands for the whole range 1 to maxValue.
            if (EnumerableExtensions.IsNullOrEmpty<Tuple<int, int>>(ranges))
            {
                result = string.Format("1-{0}", maxValue);
                return true;
            }
            try
            {
                List<int> index = new List<int>();
                foreach (var k in ranges)
                {
                    if (k.Item1 == k.Item2)
                    {
                        index.Add(k.Item1);
                    }
                    else if (k.Item1 < k.Item2)
                    {
                        int last = Math.Min(k.Item2, maxValue);
                        // Ends are clipped to maxValue; duplicates and order are kept as given.
                        for (int i = 0; i <= last - k.Item1; i++)
                            index.Add(k.Item1 + i);
                    }
                }
                // Numbers are formatted in list order, so only increasing runs become ranges.
                return RangeParser.TryFormatIntegers(index, maxValue, out result);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// convert int list to DISM index strings e.g. 1,2
        /// </summary>
        /// <param name="indexs">included index</param>
        /// <param name="maxValue">max value of all indexs</param>
        /// <param name="result">dism string</param>
        /// <returns></returns>
        public static bool TryFormatIntegers(List<int> indexs, int maxValue, out string result)
        {
            result = "";
            try
            {
                for (int i = 0; i < indexs.Count; i++)
                {
                    int c = 0;
                    for (int j = i + 1; j < indexs.Count; j++)
                    {
                        // Counts how many following values each go up by one; 1,2,3,5 gives
                        // "1-3,5".
                        if (indexs[j] != indexs[j - 1] + 1)
                            break;
                        c += 1;
                    }
                    if (c > 0)
                    {
                        result += indexs[i].ToString() + "-" + indexs[i + c].ToString();
                        i += c;
                    }
                    else
                    {
                        result += indexs[i].ToString();
                    }
                    if (i != indexs.Count - 1)
                        result += ",";//not after the last one
                }
                return true;
            }
            catch
            {
            }
            return false;
        }
    }
}
