/*
 * Does arithmetic on large numbers kept as strings made of a decimal part and a letter unit, where
 * each unit step is a factor of 1000: none, k, m, b, t, then letter codes from aa upward. getPair
 * splits a string into a NumberUnitPair, and GetUnitIndex and GetUnitString convert units to and
 * from a running index. fixedNumber rescales the decimal part while moving the unit. Add, Sub and
 * Mul bring operands to a common unit as doubles, format with six decimals and normalize, while
 * Compare and its wrappers reuse Sub. Init must run before any unit past t can be turned back into
 * a string.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System;

/// <summary>
/// Decimal text and unit suffix of one number; ToString joins them back together.
/// </summary>
public class NumberUnitPair
{
    public string num;
    public string unit;
    public override string ToString()
    {
        return num + unit;
    }
}

public class BigNumber
{
    private static string defaultUnit = "";
    /// <summary>
    /// Powers of 26 from 26^9 down to 1 once Init reverses them. GetUnitString reads them as place
    /// values, and while the list is empty it returns an empty string for every letter unit past t.
    /// </summary>
    private static List<long> pow26s = new List<long>();
    public static void Init()
    {
        long pow26 = 1;
        for (int i = 0; i < 10; ++i)
        {
            pow26s.Add(pow26);
            pow26 *= 26;
        }
        pow26s.Reverse();
    }

    /// <summary>
    /// Empty is 0 and k to t are 1 to 4. Longer units are read as base-26 digits with a as 1, then
    /// shifted so aa lands on 5: ab gives 5 + 2 + 26 - 27 = 6 and ba gives 5 + 1 + 52 - 27 = 31, so
    /// letter units follow t without gaps.
    /// </summary>
    public static long GetUnitIndex(string unit)
    {
        if (unit.Length == 0)
            return 0;

        if (unit.Length == 1)
        {
            if (unit == "k")
                return 1;
            if (unit == "m")
                return 2;
            if (unit == "b")
                return 3;
            if (unit == "t")
                return 4;
        }

        long index = 5;
        long pow26 = 1;
        int tem = unit.Length;
        while (tem > 0)
        {
            long listindex = unit[tem - 1] - 'a' + 1;
            index += pow26 * listindex;
            pow26 *= 26;
            --tem;
        }
        index -= 27;
        return index;
    }
    private static StringBuilder retStrTemp = new StringBuilder();
    /// <summary>
    /// Inverse of GetUnitIndex: negative indices give an empty string, 1 to 4 give single letters,
    /// and larger indices are shifted by 22 and written in base 26.
    /// </summary>
    public static string GetUnitString(long index)
    {
        if (index < 0)
            return "";
        if (index == 0)
            return defaultUnit;

        if (index == 1)
            return "k";
        else if (index == 2)
            return "m";
        else if (index == 3)
            return "b";
        else if (index == 4)
            return "t";

        index += 22;

        long t = 0;
        int i = 0;
        // Finds the highest place value holding a non-zero digit; a digit of 26 or more there
        // means the index needs more than ten letters.
        for (i = 0; i < pow26s.Count; ++i)
        {
            t = index / pow26s[i];
            if (t > 0)
            {
                if (t < 26)
                {
                    break;
                }
                else
                {
                    Debug.LogError("超过最大支持单位..."+index);
                    return "zzzzzzzzzz";
                }
            }
        }
        retStrTemp.Clear();
        // Writes digit d as the letter d - 1 places after a, so a zero digit becomes the character
        // just before a.
        for (; i < pow26s.Count; ++i)
        {
            t = index / pow26s[i];
            retStrTemp.Append((char)(t + 'a' - 1));
            index -= t * pow26s[i];
        }

        // Borrows from the next higher place for each character below a, raising it by 26. For
        // index 30, 30 + 22 = 52 gives digits 2 and 0, written as b and the character before a;
        // the borrow turns them into a and z, and GetUnitIndex maps az back to 30.
        int flag = 0;
        for (int m = retStrTemp.Length - 1; m >= 0; --m)
        {
            var n = (char)(retStrTemp[m] + flag);
            if (n < 'a')
            {
                flag = -1;
                retStrTemp[m] = (char)(n + 26);
            }
            else
            {
                flag = 0;
                retStrTemp[m] = n;
            }
        }
        return retStrTemp.ToString();
    }

    public static NumberUnitPair getPair(string num)
    {
        if (num == null || num.Length == 0)
        {
            Debug.LogError("错误的数,长度为0");
        }

        num = num.ToLower();
        NumberUnitPair ret = new NumberUnitPair();
        ret.num = defaultUnit;
        if (num == null)
        {
            ret.unit = defaultUnit;
            return ret;
        }
        if (num.Length == 0)
        {
            ret.unit = defaultUnit;
            return ret;
        }

        int count = 0;
        // Counts letters among the last five characters but never the first one, so at least one
        // character stays as the number: 1.5AA, lower-cased to 1.5aa, gives num 1.5 and unit aa.
        for (int i = 0; i < 5; ++i)
        {
            if (num.Length > i + 1)
            {
                char temp = num[num.Length - i - 1];
                if (temp >= 'a' && temp <= 'z')
                {
                    ++count;
                }
            }
        }
        ret.num = num.Substring(0, num.Length - count);
        ret.unit = num.Substring(num.Length - count);
        return fixedNumber(ret);
    }

    public static string Add(string a, string b)
    {
        NumberUnitPair pa = getPair(a);
        NumberUnitPair pb = getPair(b);
        long ua = BigNumber.GetUnitIndex(pa.unit);
        long ub = BigNumber.GetUnitIndex(pb.unit);
        float step = Mathf.Abs(ua - ub);
        // Units more than two steps apart mean the smaller operand is dropped, and the larger one
        // is returned as passed in, without normalizing.
        if (step > 2)//3位跨度
        {
            if (ua > ub)
                return a;
            else
                return b;
        }
        // Scale for the operand with the smaller unit, 1000 to the power of minus the gap:
        // Add(1.5k, 200) turns 200 into 0.2 and returns 1.700000k.
        double c = (1.0 / Mathf.Pow(10, step * 3));
        double da = System.Convert.ToDouble(pa.num);
        double db = System.Convert.ToDouble(pb.num);
        if (ua >= ub)
        {
            db = System.Convert.ToDouble(pb.num) * c;
            da += db;
            pa.num = da.ToString("f6");
            return fixedNumber(pa).ToString();
        }
        else
        {
            da = System.Convert.ToDouble(pa.num) * c;
            db += da;
            pb.num = db.ToString("f6");
            return fixedNumber(pb).ToString();
        }
    }

    public static string Sub(string a, string b)
    {
        NumberUnitPair pa = getPair(a);
        NumberUnitPair pb = getPair(b);
        long ua = BigNumber.GetUnitIndex(pa.unit);
        long ub = BigNumber.GetUnitIndex(pb.unit);
        float step = Mathf.Abs(ua - ub);
        if (step > 2)
        {
            if (ua > ub)
                return a;
            else
            {
                // b dominates, so the result is b with its leading minus sign toggled.
                if (b[0] == '-')
                    return b.Substring(1);
                else
                    return "-" + b;
            }
        }
        double c = (1.0 / Mathf.Pow(10, step * 3));
        double da = System.Convert.ToDouble(pa.num);
        double db = System.Convert.ToDouble(pb.num);
        if (ua >= ub)
        {
            db = System.Convert.ToDouble(pb.num) * c;
            da -= db;
            pa.num = da.ToString("f6");
            return fixedNumber(pa).ToString();
        }
        else
        {
            da = System.Convert.ToDouble(pa.num) * c;
            // Keeps the a - b order when b has the larger unit: Sub(500, 1k) scales 500 to 0.5 and
            // yields -0.5 in unit k, printed as -0.500000k.
            db = da - db;
            pb.num = db.ToString("f6");
            return fixedNumber(pb).ToString();
        }
    }

    /// <summary>
    /// Multiplies only the decimal part and lets fixedNumber move the unit, so 2k times 600 is
    /// 1200k, normalized to 1.200000m. NaN, positive infinity or an overflowing product return a
    /// unchanged, while negative infinity gives 0.
    /// </summary>
    public static string Mul(string a, double b)
    {
        if (double.IsNaN(b))
            return a;
        if (double.IsPositiveInfinity(b))
            return a;
        if (double.IsNegativeInfinity(b))
            return "0";
        NumberUnitPair sa = getPair(a);
        b = System.Convert.ToDouble(sa.num) * b;
        if (double.IsInfinity(b))
            return a;
        sa.num = b.ToString("f6");
        return fixedNumber(sa).ToString();
    }


    /// <summary>
    /// Rescales the pair in place and returns it. Zero clears the unit, and magnitudes above 1000
    /// divide by 1000 per unit step, so 1500 with no unit becomes 1.500000k; exactly 1000 fails the
    /// strict test and is left as it is. Parse failures are logged and the pair comes back
    /// unchanged.
    /// </summary>
    private static NumberUnitPair fixedNumber(NumberUnitPair pair)
    {
        try
        {
            double value = System.Convert.ToDouble(pair.num);
            long unitIndex = GetUnitIndex(pair.unit);
            
            if (value == 0)
            {
                pair.unit = defaultUnit;
                return pair;
            }

            if (Math.Abs(value) > 1000)
            {
                while(Math.Abs(value*0.001) >= 1)
                {
                    value *= 0.001;
                    unitIndex = unitIndex + 1;
                }
                pair.num = value.ToString("f6");
                pair.unit = GetUnitString(unitIndex);
            }
            else if (Math.Abs(value) < 1)
            {
                while (unitIndex > 0)
                {
                    if (Math.Abs(value * 1000) <1)
                    {
                        value *= 1000;
                        unitIndex = unitIndex-1;
                    }
                    else
                    {
                        pair.num = value.ToString("f6");
                        pair.unit = GetUnitString(unitIndex);
                        break;
                    }
                }
            }
            return pair;
        }
        catch (Exception e)
        {
            Debug.LogError("fixedNumber exception:" + e.Message);
            return pair;
        }
    }

    /// <summary>
    /// 保留小数点后n位
    /// </summary>
    /// <param name="num">标准科学存数格式字符串</param>
    /// <param name="n">保留小数位数</param>
    /// <param name="isfix">是否固定到小数点前1~3位</param>
    public static string ToFixed(string num, double n, bool isfix = false,bool removeDecimalOnNoUnit = false)
    {
        NumberUnitPair pair = getPair(num);
        try
        {
            if (isfix)
            {
                pair = fixedNumber(pair);
            }

            double value = System.Convert.ToDouble(pair.num);
            // A value below 1 that has a unit is shown one unit lower and times 1000: 0.5k with n
            // = 2 becomes 500.00 with no unit before trimming.
            if (value < 1 && pair.unit != defaultUnit)
            {
                pair.unit = GetUnitString(GetUnitIndex(pair.unit) - 1);
                pair.num = (value * 1000).ToString("f" + n);
            }
            else
            {
                pair.num = System.Convert.ToDouble(pair.num).ToString("f" + n);
            }

            if (removeDecimalOnNoUnit && pair.unit == defaultUnit)
            {
                pair.num = System.Convert.ToDouble(pair.num).ToString("f0");
            }
            bool hasD = false;
            for (int i = pair.num.Length - 1; i >= 0; --i)
            {
                if (pair.num[i] == '.')
                    hasD = true;
            }

            if (hasD)
            {
                int left = 0;
                // Counts trailing zeros; the scan stops at the point itself. If exactly n go,
                // every decimal was zero, so the point is removed too: 500.00 becomes 500, while
                // 1.50 becomes 1.5.
                for (int i = pair.num.Length - 1; i >= 0; --i)
                {
                    if (pair.num[i] != '0')
                    {
                        break;
                    }
                    ++left;
                }

                if (left != 0)
                {
                    if (left == n)
                    {
                        ++left;
                    }

                    pair.num = pair.num.Substring(0, pair.num.Length - left);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("ToFixed exception:" + e.Message);
        }
        return pair.ToString();
    }

    /// <summary>
    /// 0 when one equals two, 1 when one is greater, 2 when one is less.
    /// </summary>
    public static int Compare(string one, string two)
    {
        // Reuses Sub and reads only the sign of the difference's decimal part.
        string sub = BigNumber.Sub(one, two);
        NumberUnitPair pair = getPair(sub);
        double v = System.Convert.ToDouble(pair.num);
        
        if (v == 0)
            return 0;
        if (v > 0)
            return 1;
        return 2;
    }


    public static bool GreaterOrEqual(string one, string two)
    {
        int ret = Compare(one, two);
        if (ret == 2)
            return false;
        return true;
    }

    public static bool Greater(string one, string two)
    {
        return Compare(one, two) == 1;
    }
}
