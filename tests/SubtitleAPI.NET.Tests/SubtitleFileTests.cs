/*
 * Tests file-level behaviour: format and encoding detection, the temporary copy made for UTF-16
 * input, conversion between time-based and frame-based formats, SaveAs error messages, and
 * byte-exact output in the source encoding. xUnit builds a fresh instance per test, so each test
 * writes into its own temporary directory, which Dispose deletes with its contents.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using SubtitleAPI.NET.Subtitles;
using Xunit;

namespace SubtitleAPI.NET.Tests
{
    public class SubtitleFileTests : IDisposable
    {
        /// <summary>
        /// Two cues, 1–2 s and 3–4 s; the two-line first cue becomes MicroDVD's | separator.
        /// </summary>
        private const string SubRip = "1\n00:00:01,000 --> 00:00:02,000\nHello\nworld\n\n2\n00:00:03,000 --> 00:00:04,000\nBye\n\n";
        /// <summary>
        /// At 25 fps, 1 s is frame 25, 2 s frame 50, 3 s frame 75 and 4 s frame 100.
        /// </summary>
        private const string MicroDvdAt25 = "{25}{50}Hello|world\n{75}{100}Bye\n";

        private readonly string dir = Directory.CreateTempSubdirectory().FullName;

        public void Dispose() { Directory.Delete(dir, true); }

        private string Write(string name, byte[] content)
        {
            string file = Path.Combine(dir, name);
            File.WriteAllBytes(file, content);
            return file;
        }

        /// <summary>
        /// ASCII suits the plain fixtures; non-ASCII content goes through the byte overload.
        /// </summary>
        private string Write(string name, string text) { return Write(name, Encoding.ASCII.GetBytes(text)); }

        [Fact]
        public void DetectsFormatWithWindows1252ForFilesWithoutBom()
        {
            // Both MicroDVD and SubViewer 2.0 use .sub, so index 3 must come from the content;
            // with no BOM the encoding is windows-1252 and no copy is made.
            using (var info = Formats.GetFileFormat(Write("a.sub", "00:00:01.00,00:00:02.50\nHello[br]world\n")))
            {
                Assert.Equal(3, info.FormatInfo.Index);
                Assert.Equal("windows-1252", info.Encoding.WebName);
                Assert.False(info.IsEncoded);
            }
        }

        [Fact]
        public void DetectsUtf16ThroughATemporaryUtf8CopyThatDisposeDeletes()
        {
            string src = Write("a.srt", Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes(SubRip)).ToArray());
            var info = Formats.GetFileFormat(src);
            Assert.Equal(1, info.FormatInfo.Index);
            Assert.Equal(Encoding.Unicode, info.Encoding);
            // EncodedFile names the temporary copy; Dispose deletes only that, leaving the source
            // file.
            Assert.True(File.Exists(info.EncodedFile) && info.IsEncoded);
            info.Dispose();
            Assert.False(File.Exists(info.EncodedFile));
            Assert.True(File.Exists(src));
        }

        [Fact]
        public void ContentNoFormatMatchesGivesNoFormat()
        {
            string src = Write("a.txt", "just some text\n");
            using (var info = Formats.GetFileFormat(src))
            {
                // Unrecognised content gives a null FormatInfo rather than an exception; Validate
                // on that null reports the source path.
                Assert.Null(info.FormatInfo);
                var e = Assert.Throws<SubtitleAPIException>(() => info.FormatInfo.Validate(src, null));
                Assert.Equal("Unknown subtitle format \"" + src + "\"", e.Message);
            }
        }

        [Fact]
        public void ConvertsSubRipToMicroDvdFramesThroughTheTargetRate()
        {
            string dst = Path.Combine(dir, "b.sub");
            // The source rate is null because SubRip is time based; the target rate of 25 turns
            // 00:00:01,000 into frame 25.
            Convert.SaveAs(Write("a.srt", SubRip), null, dst, FPS.PAL, Formats.FindFormat("microdvd"));
            Assert.Equal(MicroDvdAt25, File.ReadAllText(dst));
        }

        [Fact]
        public void ConvertsMicroDvdToSubRipTimesThroughTheSourceRate()
        {
            string dst = Path.Combine(dir, "b.srt");
            // Here the rate belongs to the source: frame 75 at 25 fps becomes 00:00:03,000.
            Convert.SaveAs(Write("a.sub", MicroDvdAt25), FPS.PAL, dst, null, Formats.FindFormat("srt"));
            Assert.Equal(SubRip, File.ReadAllText(dst));
        }

        [Fact]
        public void SaveAsThrowsWhenTheSourceCannotBeLoadedOrTheTargetSaved()
        {
            // The target's directory does not exist, so the second call loads the source and then
            // fails on saving.
            string missing = Path.Combine(dir, "missing.srt"), dst = Path.Combine(dir, "no", "b.srt");
            var e = Assert.Throws<SubtitleAPIException>(() => Convert.SaveAs(missing, null, dst, null, Formats.FindFormat("srt")));
            Assert.Equal("Could not load subtitle file \"" + missing + "\"", e.Message);
            e = Assert.Throws<SubtitleAPIException>(() => Convert.SaveAs(Write("a.srt", SubRip), null, dst, null, Formats.FindFormat("srt")));
            Assert.Equal("Could not save subtitle file \"" + dst + "\"", e.Message);
        }

        [Fact]
        public void ConvertingAUtf16FileKeepsItsEncodingAndBomWithNothingAfterTheText()
        {
            // Mostly CJK: shorter in UTF-16 than in the UTF-8 file that the native library writes first.
            string line = string.Concat(Enumerable.Repeat("日本語の字幕です。これは長い行です。", 3));
            string text = "1\n00:00:01,000 --> 00:00:02,000\n" + line + "\n\n";
            string src = Write("a.srt", Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes(text)).ToArray());
            string dst = Path.Combine(dir, "b.sub");
            using (var info = Formats.GetFileFormat(src))
                Convert.SaveAs(info, null, dst, null, Formats.FindFormat("3"));
            byte[] expected = Encoding.Unicode.GetBytes("00:00:01.00,00:00:02.00\n" + line + "\n\n");
            // An exact byte match, BOM 0xFF 0xFE followed by the text, would catch any bytes left
            // past the end of the shorter re-encoded text.
            Assert.Equal(new byte[] { 0xFF, 0xFE }.Concat(expected), File.ReadAllBytes(dst));
        }

        [Fact]
        public void ConvertingAWindows1252FileKeepsItsBytes()
        {
            // The final byte 0xE9 is not valid UTF-8 on its own, so the output must keep this
            // single byte unchanged.
            byte[] cafe = { 0x63, 0x61, 0x66, 0xE9 };
            string src = Write("a.srt", Encoding.ASCII.GetBytes("1\n00:00:01,000 --> 00:00:02,000\n").Concat(cafe).ToArray());
            string dst = Path.Combine(dir, "b.sub");
            using (var info = Formats.GetFileFormat(src))
                Convert.SaveAs(info, null, dst, null, Formats.FindFormat("SubViewer 2.0"));
            // The converted file ends the last cue with two newlines.
            Assert.Equal(Encoding.ASCII.GetBytes("00:00:01.00,00:00:02.00\n").Concat(cafe).Concat(new byte[] { 10, 10 }), File.ReadAllBytes(dst));
        }
    }
}
