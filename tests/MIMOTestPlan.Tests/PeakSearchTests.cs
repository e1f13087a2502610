using System;
using Xunit;

namespace MIMOTestPlan.Tests
{
    /// <summary>The conversions and peak searches of PeakSearch, called as measSEM and other callers do.</summary>
    public class PeakSearchTests
    {
        [Fact]
        public void ConversionsBetweenLinearDbmAndPeakVolts()
        {
            Assert.Equal(0.0, PeakSearch.ToDBm(new[] { (float)Math.Sqrt(0.1) }, 1, false)[0], 4);
            Assert.Equal(new[] { 0f, 10f }, Array.ConvertAll(PeakSearch.ToDBm(new[] { 0.3f, 0.1f, 1f, 0f }, 2, true), v => (float)Math.Round(v, 4)));
            Assert.Equal(Math.Sqrt(0.1), PeakSearch.DbmToVpk(0), 10);
            Assert.Equal(0.0, PeakSearch.DbmToVpk(-800));
        }

        [Fact]
        public void FindPeakGivesTheFirstOfEqualMaximaOrMinusOne()
        {
            Assert.Equal(1, PeakSearch.FindPeak(new[] { 1f, 3f, 3f, 2f }));
            Assert.Equal(-1, PeakSearch.FindPeak(new float[0]));
            Assert.Equal(-1, PeakSearch.FindPeak(null));
            Assert.Equal(-1, PeakSearch.FindPeak(new[] { float.NaN, float.NaN }));
        }

        [Fact]
        public void QualifiedPeakNeedsAThreeDbDropOnBothSidesBeforeAnyHigherBin()
        {
            float[] twoPeaks = { 0, 0, 10, 8, 11, 0, 0 };
            // 10 is followed by 8 then 11: no drop before a higher bin, so 11 is the peak.
            Assert.Equal(4, PeakSearch.FindQualifiedPeak(twoPeaks, 1, 1, 6, 1, -100, 100));
            Assert.Equal(-1, PeakSearch.FindQualifiedPeak(twoPeaks, 1, 1, 6, 1, -100, 10.5));
            // Reaching iStop counts as a drop; reaching iStart does not.
            Assert.Equal(2, PeakSearch.FindQualifiedPeak(new float[] { 0, 0, 10, 9, 8 }, 1, 1, 4, 1, -100, 100));
            Assert.Equal(-1, PeakSearch.FindQualifiedPeak(new float[] { 8, 9, 10, 0, 0, 0 }, 1, 1, 5, 1, -100, 100));
            // The same peak found walking down from the right.
            Assert.Equal(2, PeakSearch.FindQualifiedPeak(new float[] { 0, 0, 10, 0, 0, 0 }, 4, 4, 0, -1, -100, 100));
            // Fewer than two bins between index and iStop.
            Assert.Equal(-1, PeakSearch.FindQualifiedPeak(new float[] { 0, 0, 10, 0, 0 }, 3, 3, 4, 1, -100, 100));
        }

        [Fact]
        public void NextSmallerPeakIsTheLowerPeakClosestInLevelLeftFirstOnTies()
        {
            Assert.Equal(7, PeakSearch.FindNextSmallerPeak(new float[] { 0, 6, 0, 0, 10, 0, 0, 8, 0, 0 }, 4));
            Assert.Equal(1, PeakSearch.FindNextSmallerPeak(new float[] { 0, 8, 0, 0, 10, 0, 0, 8, 0, 0 }, 4));
            Assert.Equal(-1, PeakSearch.FindNextSmallerPeak(new float[] { 0, 12, 0, 0, 10, 0, 0 }, 4));
            Assert.Equal(-1, PeakSearch.FindNextSmallerPeak(new float[0], 0));
        }
    }
}
