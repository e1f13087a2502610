/*
 * Converts sample data to dBm and finds peaks in a power trace. ToDBm turns real or interleaved
 * I/Q samples into dBm per bin, and FindPeak returns the largest bin. FindQualifiedPeak walks from
 * a start bin in steps of iDelta, looking for a local maximum that drops at least PeakThreshold on
 * both sides. FindNextSmallerPeak calls it again and again, leftward and then rightward from a
 * given peak, to pick the qualified peak sitting closest below it.
 */
using System;


namespace MIMOTestPlan
{
    public static class PeakSearch
    {
        /// <summary>
        /// Required drop in dB on both sides of a qualified peak.
        /// </summary>
        private const double PeakThreshold = 3.0;
        public static double DbmToVpk(double dDbm)
        {
            // Below -700 dBm returns 0 V; otherwise 10^(dBm/10)*1e-3 W into 50 ohms gives peak
            // volts sqrt(2*P*50), so 0 dBm is about 0.316 V.
            if (dDbm < -700)
                return 0;
            return Math.Sqrt(Math.Pow(10, (dDbm / 10)) * 2.0e-3 * 50.0);
        }
        public static float[] ToDBm(float[] data, int points, bool isComplex)
        {
            float[] output = new float[points];
            double value;
            // With isComplex, data holds interleaved real/imaginary pairs, so j steps twice per
            // point and data needs 2*points entries.
            for (int i = 0, j = 0; i < points; i++)
            {
                double dReal = data[j++];
                double dImg = isComplex == true ? data[j++] : 0;
                value = dReal * dReal + dImg * dImg;
                try
                {
                    // Power is scaled by 10 before the log: a value of 0.1 gives 0 dBm.
                    output[i] = (float)(10.0 * Math.Log10((value * 500.0 / 50.0)));
                    // Log10(0) gives -infinity without throwing, so zero takes the floor here.
                    if (float.IsNegativeInfinity(output[i]))
                        output[i] = -1000.0f;
                }
                catch
                {
                    if (value > 1.0)
                        output[i] = 1000.0f;
                    else
                        output[i] = -1000.0f;
                }
            }
            return output;
        }
        // Find bin of maximum value
        public static int FindPeak(float[] data)
        {
            if (data == null || data.Length == 0)
                return -1;
            int iMaxIndex = -1;
            double dMax = double.MinValue;
            int length = data.Length;
            for (int i = 0; i < length; i++)
            {
                // Strict > keeps the first of equal maxima: {1, 4, 4} gives 1.
                if (data[i] > dMax)
                {
                    dMax = data[i];
                    iMaxIndex = i;
                }
            }
            return iMaxIndex;
        }
        private static bool IsBinInRange(int iBin, int iStart, int iStop, int iDelta)
        {
            // Inclusive bounds, swapped for a downward walk; a zero iDelta is treated as downward.
            if (iDelta > 0)
                return (iBin >= iStart) && (iBin <= iStop);
            return (iBin >= iStop) && (iBin <= iStart);
        }
     
        // From the point given, look for a peak qualified with 
        // rise threshold, fall threshold, And Amplitude range    
        // Ret val:
        //    -1    Failed to find peak
        //     >=0    Peak bin index
        public static int FindQualifiedPeak(float[] data, int index, int iStart, int iStop, int iDelta, double yMin, double yMax)
        {
            // Needs at least two steps between index and iStop; the caller must also keep index -
            // iDelta inside the array, as it is read below.
            if ((iDelta < 0) && ((index - iStop) <= 1) ||
                (iDelta > 0) && ((iStop - index) <= 1))
                    return -1;
            int iPrevPeak = index;
            do
            {
                int prevIndex;
                prevIndex = index;
                double Y, Yprev;
                Y = data[index];
                Yprev = data[index - iDelta];

                // Candidate: within [yMin, yMax], above the previous bin, and not below the next
                // one unless at iStop.
                if ((Y >= yMin) && (Y <= yMax) && (Y > Yprev) &&
                    ((index == iStop) || (Y >= data[index + iDelta])))
                {   // Candidate for a peak 
                    bool isFalling, isRising;
                    isFalling = false;
                    int i = index;
                    isRising = false;
                    // Scan ahead until a bin is PeakThreshold below Y or any bin exceeds Y.
                    do
                    {
                        if (i == iStop)
                            break;
                        i += iDelta;
                        double val = data[i];
                        isFalling = Y - val >= PeakThreshold;
                        if (!isRising)
                            isRising = Y < val;
                    } while (!isFalling && !isRising);

                    // Reaching iStop with no higher bin counts as falling, provided at least one
                    // bin was scanned.
                    if (!isRising && i == iStop && i != index)
                        isFalling = true;
                    // index lands one step before the higher bin, so the increment below moves
                    // onto it.
                    if (isRising)
                        index = i - iDelta;
                    else if (isFalling)
                    {
                        isFalling = isRising = false;
                        i = index;
                        // Same scan toward iStart, but reaching iStart without the drop rejects
                        // the candidate. For {0, 5, 10, 6, 2}, index 1, iStart 1, iStop 4, iDelta
                        // 1, bin 2 drops 4 and 5 dB on its sides and is returned.
                        do
                        {
                            if (i == iStart)
                                break;
                            i -= iDelta;
                            double val = data[i];
                            isFalling = Y - val >= PeakThreshold;
                            if (!isRising)
                                isRising = Y < val;
                        } while (!isFalling && !isRising);


                        if (isFalling)
                            return index;
                    }
                }
                index += iDelta;
                // Ends the walk when iDelta is zero.
                if (prevIndex == index)
                    break;

            } while (IsBinInRange(index, iStart, iStop, iDelta));

            return -1;
        }
        /// <summary>
        /// Returns the qualified peak on either side strictly below data[index] with the smallest
        /// gap, or -1; on equal gaps the first found wins, left before right.
        /// </summary>
        public static int FindNextSmallerPeak(float[] data, int index)
        {
            if (data == null || data.Length == 0 ||
                index < 0)
                return -1;
            int tip, sideDesired, side;
            tip = -1;
            double above, sideY, tipY;
            above = 0; // Avoid warning
            tipY = data[index];
            sideDesired = index - 1;
            // Walks left from index - 1, restarting one bin beyond each hit until
            // FindQualifiedPeak returns -1.
            while ((side = FindQualifiedPeak(data, sideDesired, sideDesired, 0, -1, double.MinValue, double.MaxValue)) >= 0)
            {
                sideY = data[side];
                if (sideY < tipY)
                {
                    if (tip < 0)
                    {
                        above = tipY - sideY;
                        tip = side;
                    }
                    else
                    {
                        if ((tipY - sideY) < above)
                        {
                            above = tipY - sideY;
                            tip = side;
                        }
                    }
                }
                sideDesired = side - 1;
            }
            sideDesired = index + 1;
            // Same selection walking right to the last bin.
            while ((side = (FindQualifiedPeak(data, sideDesired, sideDesired, data.Length - 1, 1, double.MinValue, double.MaxValue))) >= 0)
            {
                sideY = data[side];
                if (sideY < tipY)
                {
                    if (tip < 0)
                    {
                        above = tipY - sideY;
                        tip = side;
                    }
                    else
                    {
                        if ((tipY - sideY) < above)
                        {
                            above = tipY - sideY;
                            tip = side;
                        }
                    }
                }
                sideDesired = side + 1;
            }
            return tip;
        }


    }
}
