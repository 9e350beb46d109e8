/*
 * Checks FilterFIR's window-based design: tap values, DC gain, phase, window shaping, cutoff
 * validation and sample-by-sample filtering. Each test builds its own filter through one of two
 * constructors, with or without a leading Kaiser beta argument. Taps are read through the indexer,
 * the response through FreqResp, and output through Filter, so no state is shared between tests.
 */
using System;
using Xunit;

namespace FIRDesigner.Tests
{
    public class FilterFIRTests
    {
        [Fact]
        public void LowPassPassesDcAtUnityGain()
        {
            FilterFIR fir = new FilterFIR(true, FilterWindowTypes.Hamming, 65, 0.5);
            double sum = 0, mag, phase;
            for (int i = 0; i < fir.Taps; i++)
            {
                sum += fir[i];
            }
            Assert.Equal(65, fir.Taps);
            // A low-pass filter's DC gain is the sum of its taps, so the Hamming-windowed taps
            // must add up to 1 to two decimal places.
            Assert.Equal(1.0, sum, 2);
            // The value FreqResp returns at frequency 0 is expected to round to 0 at one decimal
            // place.
            Assert.Equal(0.0, fir.FreqResp(0, out mag, out phase), 1);
            // A symmetric 65-tap filter delays by 32 samples: phase = -32*pi*f.
            fir.FreqResp(0.01, out mag, out phase);
            Assert.Equal(-0.32 * Math.PI, phase, 9);
        }

        [Fact]
        public void HighPassCentreTapIsOneMinusCutoff()
        {
            FilterFIR fir = new FilterFIR(false, FilterWindowTypes.Rectangular, 9, 0.3);
            // With 9 taps the centre is index 4, and a rectangular high-pass puts 1 - 0.3 = 0.7
            // there.
            Assert.Equal(0.7, fir[4], 12);
            // Tap 1 lies 3 from the centre, so the high-pass value is the negated sinc:
            // -sin(3·0.3·π)/(3π) = -sin(0.9π)/(3π).
            Assert.Equal(-Math.Sin(0.9 * Math.PI) / (3 * Math.PI), fir[1], 12);
        }

        // Tap 1 of 9 sits a quarter of the way along the window; its ratio to the
        // rectangular (ideal sinc) tap is the window's own value there.
        [Theory]
        [InlineData(FilterWindowTypes.Rectangular, 1.0)]
        [InlineData(FilterWindowTypes.Bartlett, 0.25)]
        [InlineData(FilterWindowTypes.Hanning, 0.1464466094067262)]
        [InlineData(FilterWindowTypes.Hamming, 0.21473088065418816)]
        [InlineData(FilterWindowTypes.Blackman, 0.0664466094067262)]
        [InlineData(FilterWindowTypes.Kaiser, 0.23054433409868888)]
        public void EachWindowShapesTheIdealTaps(FilterWindowTypes window, double expected)
        {
            // Unwindowed low-pass tap 1 at cutoff 0.3: sin(0.9π)/(3π).
            double ideal = Math.Sin(0.9 * Math.PI) / (3 * Math.PI);
            // The beta of 5.0 passed here is expected to affect only the Kaiser row of the data.
            FilterFIR fir = new FilterFIR(true, window, 5.0, 9, 0.3);
            Assert.Equal(expected, fir[1] / ideal, 9);
        }

        [Fact]
        public void CutoffOutsideOpenUnitIntervalThrows()
        {
            // Both ends of the interval are rejected, for the low-pass and the high-pass forms
            // alike.
            Assert.Throws<ArgumentOutOfRangeException>(() => new FilterFIR(true, FilterWindowTypes.Hamming, 9, 0.0));
            Assert.Throws<ArgumentOutOfRangeException>(() => new FilterFIR(false, FilterWindowTypes.Hamming, 9, 1.0));
        }

        [Fact]
        public void ImpulseGivesTheTapsBackInOrder()
        {
            // An even-length high-pass has antisymmetric taps, so their order shows.
            FilterFIR fir = new FilterFIR(false, FilterWindowTypes.Kaiser, 7.0, 16, 0.25);
            for (int i = 0; i < fir.Taps; i++)
            {
                // Each Filter call returns one output, so an impulse followed by zeros yields tap
                // i on call i.
                Assert.Equal(fir[i], fir.Filter(i == 0 ? 1.0 : 0.0), 12);
            }
            // After all 16 outputs the impulse has left the delay line, so the output is exactly
            // 0.
            Assert.Equal(0.0, fir.Filter(0.0));
        }
    }
}
