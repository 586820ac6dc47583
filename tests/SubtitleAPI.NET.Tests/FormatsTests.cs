/*
 * Tests for the format registry: the printed table, lookup by index, description or alias, null
 * results for misses, and the messages Validate throws for the placeholder and for frame-based
 * targets without a rate.
 */
using System.Linq;
using SubtitleAPI.NET.Subtitles;
using Xunit;

namespace SubtitleAPI.NET.Tests
{
    public class FormatsTests
    {
        [Fact]
        public void TableHasAHeaderAndOneRowPerValidFormat()
        {
            // Entry 0 is not valid and gets no row, so listed indices start at 1; Alias shows No
            // where a format has none.
            Assert.Equal(new[]
            {
                "Index  Name           Alias  Frame-based Ext    Description",
                "    1  SubRip         srt    No          srt    SubRip",
                "    2  MicroDVD       No     Yes         sub    MicroDVD",
                "    3  SubViewer2.0   No     No          sub    SubViewer 2.0",
            }, Formats.ToStringsTable().ToArray());
            Assert.False(Formats.All[0].IsValid);
        }

        [Fact]
        public void FindsFormatsByIndexDescriptionOrAlias()
        {
            Assert.Equal("MicroDVD", Formats.FindFormat("2").Description);
            // Lookup ignores case and spaces: "sub rip" matches the description SubRip.
            Assert.Equal(1, Formats.FindFormat("sub rip").Index);
            Assert.Equal(1, Formats.FindFormat("SRT").Index);
        }

        [Fact]
        public void FindFormatGivesNullForMissesAndThePlaceholder()
        {
            // Index 0 is the placeholder, which lookup never returns.
            Assert.Null(Formats.FindFormat("0"));
            Assert.Null(Formats.FindFormat("4"));
            Assert.Null(Formats.FindFormat("nothing"));
            Assert.Null(Formats.FindFormat("invalid"));
        }

        [Fact]
        public void ValidateRejectsThePlaceholderNamingTheKey()
        {
            // The message quotes the key passed in, not the format's own name.
            var e = Assert.Throws<SubtitleAPIException>(() => Formats.All[0].Validate("invalid", new FPS()));
            Assert.Equal("Unknown subtitle format \"invalid\"", e.Message);
        }

        [Fact]
        public void ValidateNeedsAFrameRateOnlyForFrameBasedFormats()
        {
            // A zero rate counts as unset, so the frame-based MicroDVD rejects it, while
            // time-based SubRip accepts even null.
            var e = Assert.Throws<SubtitleAPIException>(() => Formats.FindFormat("MicroDVD").Validate("2", new FPS(0)));
            Assert.Equal("Subtitle FPS should be set to convert time based formats to the frame based \"MicroDVD\".", e.Message);
            Formats.FindFormat("MicroDVD").Validate("2", FPS.PAL);
            Formats.FindFormat("SubRip").Validate("1", null);
        }
    }
}
