using System;
using System.IO;
using System.Text;
using SubtitleAPI.NET.Utils;

namespace SubtitleAPI.NET.Subtitles
{
    /// <summary>
    /// Represents subtitle text file and subtitle properties
    /// </summary>
    public class SubtitlesInfo : IDisposable
    {
        /// <summary>
        /// Gets encoding used at UTF-8 SubtitleAPI.NET
        /// </summary>
        public static readonly Encoding SafeEncoding = EncodingUtils.SafeEncoding;
        /// <summary>
        /// Gets default subtitle encoding
        /// </summary>
        public static readonly Encoding DefaultEncoding = EncodingUtils.DefaultEncoding;

        /// <summary>
        /// Gets or sets original file name
        /// </summary>
        public readonly string SrcFile;
        /// <summary>
        /// Gets or sets processed file name
        /// </summary>
        public readonly string EncodedFile;
        /// <summary>
        /// Gets or sets file encoding
        /// </summary>
        public readonly Encoding Encoding;
        /// <summary>
        /// Gets or sets subtitle format
        /// </summary>
        public readonly FormatInfo FormatInfo;
        /// <summary>
        /// Gets a valie indicating whether
        /// Processed file has been changed
        /// </summary>
        public bool IsEncoded { get { return SrcFile != EncodedFile; } }


        /// <summary>
        /// Creates instance of <see cref="SubtitlesInfo"/>
        /// </summary>
        /// <param name="srcFile">original file name</param>
        /// <param name="info">subtitle format</param>
        public SubtitlesInfo(string srcFile, FormatInfo info)
            : this(srcFile, null, null, info)
        {
        }

        /// <summary>
        /// Creates instance of <see cref="SubtitlesInfo"/>
        /// </summary>
        /// <param name="srcFile"></param>
        /// <param name="realFile"></param>
        /// <param name="encoding"></param>
        /// <param name="formatInfo"></param>
        public SubtitlesInfo(string srcFile, string realFile, Encoding encoding, FormatInfo formatInfo)
        {
            SrcFile = srcFile;
            // When no converted copy exists, EncodedFile equals SrcFile and IsEncoded is false.
            EncodedFile = realFile ?? SrcFile;
            Encoding = encoding ?? Encoding.Default;
            FormatInfo = formatInfo;
        }

        /// <summary>
        /// Creates a subtitle file object
        /// </summary>
        /// <param name="fileName">subtitle file name</param>
        /// <param name="getSubtitlesFormat"></param>
        public static SubtitlesInfo FromFile(string fileName, Func<string, FormatInfo> getSubtitlesFormat)
        {
            var trueFileName = fileName;

            // Only the byte-order mark decides the encoding. A file without a BOM is treated as
            // windows-1252.
            Encoding encoding = EncodingUtils.GetFileEncoding(fileName);
            // Unicode subtitles must be converted
            bool touch = encoding.IsUnicode();
            if (touch)
            {
                // UTF-8 subtitles need no conversion
                touch = !encoding.IsUtf8();

                // Save subtitle texts
                if (touch)
                {
                    // Unicode files that are not UTF-8 are copied to a temporary file in UTF-8 for
                    // the native library, in the try below. Dispose deletes that copy.
                    trueFileName = Path.GetTempFileName();
                }
            }
            else
                encoding = DefaultEncoding;

            try
            {
                if (touch)
                    EncodingUtils.ConvertFile(false, encoding, SafeEncoding, fileName, trueFileName);
                var formatIndex = Imports.GetFileFormat(trueFileName);
                // The native result is an int. It is passed as a string so that FindFormat treats
                // it as an index, and index 0 or an unknown index gives null.
                FormatInfo format = getSubtitlesFormat(formatIndex.ToString());
                return new SubtitlesInfo(fileName, trueFileName, encoding, format);
            }
            catch
            {
                // Should be deleted!
                if (touch)
                    FileUtils.Delete(trueFileName);
                // The temporary copy belongs to this call until a SubtitlesInfo owns it, so it is
                // deleted here on failure.
                throw;
            }
        }

        /// <summary>
        /// Disposes object and it's additional files
        /// </summary>
        public void Dispose()
        {
            // Only a temporary copy is deleted; the user's source file never is.
            if (IsEncoded)
                FileUtils.Delete(EncodedFile);
        }

        /// <summary>
        /// Gets <see cref="FormatInfo"/>
        /// </summary>
        public static implicit operator FormatInfo(SubtitlesInfo subtitlesInfo)
        {
            return subtitlesInfo.FormatInfo;
        }
    }
}
