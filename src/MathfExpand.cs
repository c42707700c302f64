/*
 * Arithmetic on large numbers stored as a mantissa plus a tier index, where a value is the
 * mantissa times 1000 to the power of its tier. BackMathf turns a tier gap of 0 to 3 into a
 * multiplier, and larger gaps treat the smaller operand as negligible. Tiers that change are
 * reported through the static fields ADDIndex, MathfSUBIndex and MathfForIndex, so callers must
 * read them right after the call, before another call overwrites them.
 */
using UnityEngine;

public struct MathfExpand
{
    /// <summary>
    /// Entry d equals 1000 to the power of -d and scales a mantissa down across a gap of d tiers.
    /// </summary>
    static float[] BackMathf = new float[] { 1, 0.001f, 0.000001f, 0.000000001f}; //通过优化还原 乘法比除法快大概 6倍 
    public static int ADDIndex = 0;
    /// <summary>
    /// 加数字
    /// </summary>
    public static float ADD(float numA, int numAIndex, float numB, int numBIndex)
    {
        float num = 0;
        if (numAIndex == numBIndex)
        {
            //直接相加
            ADDIndex = numAIndex;

            num = numA + numB;

            // Example: 600 plus 500 at tier 2 gives 1100, which becomes 1.1 at tier 3.
            if (num >= 1000)
            {
                ADDIndex++;
                num *= 0.001f;
            }
            return num;
        }
        else
        {
            if ((numAIndex <=numBIndex? numBIndex:numAIndex) - (numAIndex <= numBIndex ? numAIndex : numBIndex)<= 3)
            {
                if (numAIndex > numBIndex)
                {
                    ADDIndex = numAIndex;
                    // Example: 2.5 at tier 3 plus 400 at tier 2 gives 2.5 + 0.4 = 2.9 at tier 3;
                    // gaps over 3 return the larger operand unchanged.
                    numB *= BackMathf[numAIndex- numBIndex];
                    num = numA + numB;
                    if (num >= 1000)
                    {
                        ADDIndex++;
                        num *= 0.001f;
                    }
                    return num;
                }
                else if (numBIndex > numAIndex)
                {
                    ADDIndex = numBIndex;
                    numA *= BackMathf[numBIndex- numAIndex];
                    num = numA + numB;
                    if (num >= 1000)
                    {
                        ADDIndex++;
                        num *= 0.001f;
                    }
                    return num;
                }
            }
            else
            {
                if (numAIndex > numBIndex)
                {
                    ADDIndex = numAIndex;
                    return numA;
                }
                else if (numAIndex < numBIndex)
                {
                    ADDIndex = numBIndex;
                    return numB;
                }
            }
        }
        return num;
    }
    /// <summary>
    /// 做差
    /// </summary>
    public static float SUB(float numA, int numAIndex, float numB, int numBIndex)
    {
        float num = 0;
        int minIndex = ((numAIndex <= numBIndex) ? numAIndex : numBIndex);
        int maxIndex= ((numAIndex <= numBIndex) ? numBIndex : numAIndex);
        // SUB sets no index field, so its result stays in numA's tier; a same-tier difference can
        // fall below 1, which CheckNum then handles.
        if (numAIndex == numBIndex||numAIndex- numBIndex==0)
        {
            num = numA - numB;
            return num;
        }
        else
        {
            if (maxIndex - minIndex <= 3)
            {
                if (maxIndex == numAIndex)
                {
                    numB *= BackMathf[maxIndex- minIndex];
                    num = numA - numB;
                }
                // When B's tier is higher, the result is 0, both here and for gaps over 3.
                if (maxIndex == numBIndex)
                {
                    return 0;
                }
            }
            else
            {
                if (maxIndex == numAIndex)
                {
                    return numA;
                }
                if (maxIndex == numBIndex)
                {
                    return 0;
                }
            }
        }
        return num;
    }

    public static int MathfSUBIndex=0;
    /// <summary>
    /// 因为减法存在精度问题所以得出的数会可能少于1 
    /// </summary>
    public static float CheckNum(float num, int currentindex)
    {
        MathfSUBIndex = currentindex;
        // Moves down at most one tier: 0.5 at tier 2 becomes 500 at tier 1, and anything below 1
        // at tier 0 becomes 0.
        if (num < 1 && MathfSUBIndex > 0)
        {
            num *= 1000f;
            MathfSUBIndex--;            
        }
        else if (num < 1 && MathfSUBIndex == 0)
        {
            num = 0;
            MathfSUBIndex = 0;
        }
        return num;
    }

    /// <summary>
    /// 做Float类型转换
    /// </summary>
    public static float AsFloat(float num)
    {
        // Scales by one factor of 1000 without tracking the tier: 2500 gives 2.5 and 0.2 gives
        // 200.
        if (num >= 1000)
        {
            num *= 0.001f;
        }
        if (num < 1)
        {            
            num *= 1000f;        
        }
        return num;
    }
    public static int MathfForIndex = 0;
    /// <summary>
    /// 转换为当前0-1最大数
    /// </summary>
    public static float AsForFloat(float num,int currentindex)
    {
        MathfForIndex = currentindex;
        // Divides by 1000 while num is at least 1000, but for no more steps than the count of
        // CompanyData entries minus currentindex; 2500000 at tier 0 becomes 2.5 at tier 2 when at
        // least two entries exist.
        for (int i = MathfForIndex; i < GameResInfo.instance.CompanyData.Count; i++)
        {
            if (num >= 1000)
            {
                MathfForIndex++;
                num *= 0.001f;
            }
            else
            {
                break;
            }
            
        }
        return num;
    }

    public static float CompareMax(float num, int currentIndex, int maxIndex)
    {
        // Expresses num in maxIndex's tier: a tier above maxIndex returns 1, and gaps over 3 scale
        // like a gap of 3; for example, 500 at tier 1 against tier 2 gives 0.5.
        if (maxIndex - currentIndex < 0)
        {
            return 1;
        }
        else if (maxIndex - currentIndex <= 3)
        {
            num *= BackMathf[maxIndex- currentIndex];
        }
        else
        {
            num = num * 0.000000001f;
            return num;
        }
        return num;
    }

    /// <summary>
    /// 取得Index
    /// </summary>
    public static int GetIndex(float num,int currentIndex)
    {
        // Predicts the tier after one normalization step: 1500 at tier 1 gives 2, 0.3 at tier 1
        // gives 0, and 0.3 at tier 0 stays 0.
        int temp = currentIndex;
        if (num >= 1000)
        {
            temp++;
        }
        if (num < 1 && temp > 0)
        {
            temp--;
        }
        return temp;
    }
    /// <summary>
    /// A是否大于B
    /// </summary>
    public static bool Compare(float numA,int numAIndex, float numB,int numBIndex)
    {
        // The tier decides first, so 1 at tier 2 beats 999 at tier 1; equal values return true.
        if (numAIndex > numBIndex)
        {
            return true;
        }
        else  if (numAIndex == numBIndex)
        {
            return numA >= numB;
        }
        else  if (numAIndex < numBIndex)
        {
            return false;
        }
        return false;
    }


}
