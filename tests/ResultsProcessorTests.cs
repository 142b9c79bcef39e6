using System;
using System.Linq;
using Xunit;

namespace AcuVis2.Tests
{
    public class ResultsProcessorTests
    {
        const int Start = 30000;
        const double Step = 75;

        // A sweep as the sensor sends it: per point, six (Re, Im) pairs in path order AB, CB, CA, BA, BC, AC,
        // each path one resonance at the frequency ResultsProcessor expects for the material temperature;
        // by default the sweep ends 1.5 kHz past it.
        internal static int[] Sweep(int materialTemp, double[] peakMagnitudes, double peakShiftHz = 0, int points = 0)
        {
            double peak = Math.Round(331.45 * Math.Sqrt((materialTemp + 273.15) / 273.15) / 0.0097) + peakShiftHz;
            points = points > 0 ? points : (int)((peak + 1500 - Start) / Step) + 1;
            var nums = new int[points * 12];
            for (int p = 0; p < points; p++)
            {
                double f = Start + p * Step, x = (f - peak) / 300.0;
                for (int path = 0; path < 6; path++)
                {
                    double mag = peakMagnitudes[path] / (1 + x * x) * 5700000, phase = Math.Atan(x);
                    nums[p * 12 + path * 2] = (int)(mag * Math.Cos(phase));
                    nums[p * 12 + path * 2 + 1] = (int)(mag * Math.Sin(phase));
                }
            }
            return nums;
        }

        [Fact]
        public void HealthySweepPassesAndWeakPeakFailsNamingTheRule()
        {
            var processor = new ResultsProcessor();
            Assert.True(processor.CheckResults(Sweep(20, new[] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0 }), false, Start, Step, 20), processor.FailedResultSummary);
            Assert.Equal("", processor.FailedResultSummary);

            // CA (the third pair of the frame) answers at half strength.
            Assert.False(processor.CheckResults(Sweep(20, new[] { 1.0, 1.0, 0.4, 1.0, 1.0, 1.0 }), false, Start, Step, 20));
            Assert.Contains("CA: Main peak too low", processor.FailedResultSummary);
        }

        // A peak under 1 kHz above the sweep's start is judged (and named) like any other, on any path.
        [Fact]
        public void PeakNearTheSweepStartFailsNamingTheRule()
        {
            var processor = new ResultsProcessor();
            Assert.False(processor.CheckResults(Sweep(20, new[] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0 }, -5000), false, Start, Step, 20));
            Assert.Contains("AB: Frequency of main peak too low", processor.FailedResultSummary);

            // Only the BC pair (CB and BC, the second and fifth of the frame) resonates near the start.
            int[] sweep = Sweep(20, new[] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0 }), near = Sweep(20, new[] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0 }, -5000, sweep.Length / 12);
            for (int i = 0; i < sweep.Length; i += 12)
                foreach (int path in new[] { 2, 3, 8, 9 })
                    sweep[i + path] = near[i + path];
            Assert.False(processor.CheckResults(sweep, false, Start, Step, 20));
            Assert.Equal("BC: Magnitude high at 30kHz\r\nCB: Magnitude high at 30kHz\r\nBC: Frequency of main peak too low\r\nCB: Frequency of main peak too low", processor.FailedResultSummary.TrimEnd());
        }

        // Each failed rule is a line of its own: here the CA/AC correlation, then AB's 1 kHz rule.
        [Fact]
        public void CorrelationFailureEndsItsLine()
        {
            int[] sweep = Sweep(20, new[] { 2.5, 1.0, 1.0, 1.0, 1.0, 1.0 }), shifted = Sweep(20, new[] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0 }, 400);
            for (int i = 10; i < sweep.Length; i += 12)
            {
                sweep[i] = shifted[i];
                sweep[i + 1] = shifted[i + 1];
            }
            var processor = new ResultsProcessor();
            Assert.False(processor.CheckResults(sweep, false, Start, Step, 20));
            Assert.Contains("CA/AC: Axes are not well correlated\r\nAB: Magnitude high at 1kHz below main peak", processor.FailedResultSummary);
        }

        // The sweep's last point counts: a resonance still rising at 35925 Hz, past the 20 C window's 35899 Hz.
        [Fact]
        public void LastFrequencyPointIsJudged()
        {
            int[] sweep = Sweep(20, new[] { 3.5, 3.5, 3.5, 3.5, 3.5, 3.5 }, 1001).Take(80 * 12).ToArray();
            var processor = new ResultsProcessor();
            Assert.False(processor.CheckResults(sweep, false, Start, Step, 20));
            Assert.Contains("AB: Frequency of main peak too high", processor.FailedResultSummary);
        }
    }
}
