/*
 * Turns an input into a factor by piecewise-linear lookup in tables of (key, factor) pairs whose
 * keys ascend. Inputs below the first key get the first factor, and inputs at or above the last
 * key get the last factor.
 */
using UnityEngine;

public static class SpeedCalcHelper
{
    // Speed adjustment stats <Parameter, Factor>
    private static readonly float[] adjustmentFactors = {0.4f, 4f, 0.5f, 2f, 0.6f, 1.5f, 0.7f, 1.27f, 0.8f, 1.14f,
											             0.9f, 1.06f, 1f, 1f, 1.1f, 0.96f, 1.2f, 0.93f, 1.3f, 0.9f,
											             1.4f, 0.88f, 1.5f, 0.86f, 1.6f, 0.85f, 1.7f, 0.83f, 1.8f, 0.83f,
											             1.9f, 0.81f, 2f, 0.81f};

    private static readonly float[] limitFactors = {30f, 0.22849463f, 40f, 0.3091398f, 50f, 0.4032258f, 60f, 0.50403225f, 70f, 0.61155915f,
											       80f, 0.7325269f, 90f, 0.86021507f, 100f, 1.0013441f, 110f, 1.1626344f, 120f, 1.3373656f, 130f, 1.532258f};

    public static float GetAdjustmentFactor(float adjustment)
    {
        return GetFactor(adjustmentFactors, adjustment);
    }

    public static float GetSpeedLimitFactor(float speedLimit)
    {
        return GetFactor(limitFactors, speedLimit);
    }

    /// <summary>
    /// Finds the first pair whose key exceeds the input and blends its factor with the previous
    /// pair's factor by how far the input sits between the two keys. For example, an adjustment of
    /// 1.05 stops at key 1.1, percent = (1.1 - 1.05) / 0.1 = 0.5, and Lerp(0.96, 1, 0.5) gives
    /// 0.98.
    /// </summary>
    private static float GetFactor(float[] factorTable, float inputVal)
    {
        int idx = factorTable.Length;
        for (int i = 0; i < factorTable.Length/2; i++)
        {
            if (factorTable[i*2] > inputVal)
            {
                idx = i * 2;
                break;
            }
        }
        if (idx == 0)
        {
            return factorTable[1];
        }
        else if (idx == factorTable.Length)
        {
            return factorTable[factorTable.Length - 1];
        }
        else
        {
            float perCent = (factorTable[idx] - inputVal)/(factorTable[idx] - factorTable[idx - 2]);
            return Mathf.Lerp(factorTable[idx + 1], factorTable[idx - 1], perCent);
        }
    }
}
