/*
 * Tests for the FPS frame-rate type: parsing named rates and numbers regardless of the current
 * culture, the rejection messages, which rates count as empty, and its TypeConverter in both
 * directions.
 */
using System.ComponentModel;
using System.Globalization;
using Xunit;

// The native library holds one subtitle document for the whole process, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SubtitleAPI.NET.Tests
{
    public class FPSTests
    {
        [Fact]
        public void ParsesNamedRatesAndNumbersInAnyCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            // German culture uses a comma as decimal separator, so the 29.97 check would fail if
            // FPS parsed with the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(FPS.NTSC, new FPS("NTSC").Value);
                Assert.Equal(FPS.PAL, (float)FPS.Parse("pal"));
                Assert.Equal(29.97f, FPS.Parse("29.97").Value);
                // Empty text yields 23.976 instead of throwing.
                Assert.Equal(23.976f, FPS.Parse("").Value);
            }
            finally
            {
                // Restored because every test shares this process.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Theory]
        [InlineData("abc", "ABC")]
        [InlineData("0", "0")]
        public void RejectsTextThatIsNoRateAndRatesOutOfRange(string text, string named)
        {
            var e = Assert.Throws<SubtitleAPIException>(() => new FPS(text));
            // The message quotes the text upper-cased, so "abc" appears as "ABC".
            Assert.Equal("Invalid subtitle FPS value \"" + named + "\"", e.Message);
        }

        [Fact]
        public void NullAndOutOfRangeRatesCountAsEmpty()
        {
            Assert.True(FPS.IsNullOrEmpty(null));
            // A bare float is accepted too; 0.5 and 1000 fall outside the accepted range and count
            // as empty, while FPS.Max itself does not.
            Assert.True(FPS.IsNullOrEmpty(0.5f));
            Assert.True(FPS.IsNullOrEmpty(new FPS(1000)));
            Assert.False(FPS.IsNullOrEmpty(new FPS(FPS.Max)));
        }

        [Fact]
        public void TypeConverterTurnsStringsAndNumbersIntoFPSAndBack()
        {
            var converter = TypeDescriptor.GetConverter(typeof(FPS));
            Assert.Equal(FPS.PAL, ((FPS)converter.ConvertFrom("PAL")).Value);
            Assert.Equal(29.97f, ((FPS)converter.ConvertFrom(29.97)).Value);
            Assert.Equal("29.97", converter.ConvertToString(new FPS(29.97f)));
        }
    }
}
