/*
 * Detects a subtitle file's text encoding from its leading byte-order mark, falling back to
 * Windows-1252, and rewrites files between encodings. Encodings are compared by display name. The
 * Unicode list decides which detected encodings FromFile copies into a temporary UTF-8 file for
 * the native library, while UTF-8 files are used in place. A byte-level UTF-8 validity check is
 * also provided, with a size cap when checking whole files.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using SR = SubtitleAPI.NET.Resources.Strings;

namespace SubtitleAPI.NET.Utils
{
    internal static class EncodingUtils
    {
        public const long MaxLength = 10*1000*1000;
        public static readonly Encoding DefaultEncoding = CodePagesEncodingProvider.Instance.GetEncoding("windows-1252");
        public static readonly Encoding SafeEncoding = Encoding.UTF8;

        public static Encoding GetFileEncoding(string srcFile)
        {
            // Pre-filling with spaces means a file shorter than five bytes is compared against
            // spaces, which match no mark, rather than against zeros.
            byte[] buffer = Enumerable.Repeat((byte)32, 5).ToArray();
            using (var fs = new FileStream(srcFile, FileMode.Open, FileAccess.Read))
            {
                fs.Read(buffer, 0, buffer.Length);
            }

            if (buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF) return Encoding.UTF8;
            // The UTF-32 little-endian test must come before the UTF-16 one, because the two-byte
            // UTF-16 mark is a prefix of it.
            if (buffer[0] == 0xFF && buffer[1] == 0xFE && buffer[2] == 0x00 && buffer[3] == 0x00) return Encoding.UTF32;
            if (buffer[0] == 0xFF && buffer[1] == 0xFE) return Encoding.Unicode; // UCS-2LE, UCS-16LE
            if (buffer[0] == 0xFE && buffer[1] == 0xFF) return Encoding.BigEndianUnicode; // UCS-2BE, UCS-16BE
            if (buffer[0] == 0x2B && buffer[1] == 0x2F && buffer[2] == 0x76) return Encoding.UTF7;

            return DefaultEncoding;
        }

        public static void ConvertFile(bool writePreamble,
            Encoding srcEncoding, Encoding dstEncoding, 
            string srcFile, string dstFile)
        {
            byte[] dstPreamble = dstEncoding.GetPreamble();
            // When a preamble is required but the target encoding has none, the file is left
            // untouched.
            if (writePreamble && !dstPreamble.Any())
                return;

            // The whole source is read before the destination is created, so srcFile and dstFile
            // may be the same path, as Convert.SaveAs uses them.
            byte[] bytes = File.ReadAllBytes(srcFile);
            using (var fs = File.Create(dstFile))
            {
                var data = srcEncoding.IsEqualTo(dstEncoding)
                    ? bytes
                    : Encoding.Convert(srcEncoding, dstEncoding, bytes);

                if (writePreamble)
                    fs.Write(dstPreamble, 0, dstPreamble.Length);
                fs.Write(data, 0, data.Length);
            }
        }


        public static bool IsFileUtf8(string fileName)
        {
            if (new FileInfo(fileName).Length > MaxLength)
                throw new SubtitleAPIException(string.Format(SR.ErrorEnc_FileTooBig, MaxLength));

            return IsUtf8(File.ReadAllBytes(fileName));
        }

        public static bool IsUtf8(byte[] bytes)
        {
            int i = 0;
            while (i < bytes.Length)
            {
                // is it ASCII?
                if (bytes[i] >= 0x80)
                {
                    // 0xFE and 0xFF never occur in UTF-8
                    if (bytes[i] >= 0xFE)
                        return false;

                    // get possible utf8-sequence length
                    int ext;
                    if (bytes[i] >= 0xFC)
                        ext = 6;
                    else if (bytes[i] >= 0xF8)
                        ext = 5;
                    else if (bytes[i] >= 0xF0)
                        ext = 4;
                    else if (bytes[i] >= 0xE0)
                        ext = 3;
                    else if (bytes[i] >= 0xC0)
                        ext = 2;
                    else
                        return false;

                    // Rejects a sequence cut off by the end of the array; for example, a lone 0xE0
                    // as the last byte needs 3 bytes but only 1 remains.
                    if (i + ext > bytes.Length)
                        return false;

                    // Checks the ext-1 continuation bytes, each of which must be 0x80..0xBF. For
                    // C3 A9, ext is 2 and only A9 is checked, then the outer ++i moves past it.
                    while (ext > 1)
                    {
                        ++i;
                        if (bytes[i] < 0x80 || bytes[i] > 0xBF)
                            return false;
                        --ext;
                    }
                }
                ++i;
            }

            return true;
        }

        private static readonly Encoding[] convertableUnicodeEncodings = new[]
        {
            Encoding.Unicode,
            Encoding.UTF8,
            Encoding.BigEndianUnicode,
            Encoding.UTF7,
            Encoding.UTF32,
        };
        public static bool IsUnicode(this Encoding encoding)
        {
            return convertableUnicodeEncodings.Any(e => EncodingUtils.IsEqualTo(e, encoding));
        }

        public static bool IsUtf8(this Encoding encoding) { return EncodingUtils.IsEqualTo(encoding, Encoding.UTF8); }
        /// <summary>
        /// Matching on EncodingName treats encodings with the same name as equal even when their
        /// preamble settings differ.
        /// </summary>
        public static bool IsEqualTo(this Encoding encodingSrc, Encoding encodingDst) { return encodingSrc.EncodingName == encodingDst.EncodingName; }
    }
}
