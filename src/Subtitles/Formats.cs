using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SR=SubtitleAPI.NET.Resources.Strings;
using SubtitleAPI.NET.Utils;

namespace SubtitleAPI.NET.Subtitles
{
    /// <summary>
    /// Supported subtitle formats
    /// </summary>
    public static class Formats
    {
        /// <summary>
        /// Get all subtitle formats
        /// </summary>
        public static readonly FormatInfo[] All;

        static Formats()
        {
            // Determine sub formats count
            StringBuilder name = new StringBuilder(256);
            int formatCount = 0;
            // Native format indices start at 1; the scan stops at the first index whose name comes
            // back empty, so the count is the number of consecutive named formats from 1.
            for (int i = 1; i < int.MaxValue - 1; i++)
            {
                // The length is reset on every call because the native call takes it by reference
                // and may change it.
                int bufferLen = name.Capacity;
                Imports.GetFormatName(i, name, ref bufferLen);

                 // Get last index
                if (name.Length == 0)
                    break;
                formatCount++;
            }

            // Create a zero'd object
            All = new FormatInfo[formatCount + 1];
            All[0] = new FormatInfo();

            StringBuilder extName = new StringBuilder(256);
            // Each extension maps to the one index that uses it, or to null once a second format
            // shares it.
            var aliasCheck = new Dictionary<string, int?>(StringComparer.CurrentCultureIgnoreCase);
            aliasCheck[All[0].Ext] = 0;
            for (int i = 1; i <= formatCount; i++)
            {
                int formatBufferLen = name.Capacity;
                int extBufferLen = extName.Capacity;
                FormatInfo cur = All[i] = Imports.GetFormatInformation(i, name, extName, ref formatBufferLen, ref extBufferLen) ?
                    new FormatInfo(i, name.ToString(), Imports.IsFrameBased(i), extName.ToString()) :
                    new FormatInfo(); // Invalid object
                // The first time an extension is seen it stores its index; any repeat turns it
                // into null. Invalid formats share the same placeholder extension, so slot 0 and
                // every failed entry take part here too.
                aliasCheck[cur.Ext] = aliasCheck.ContainsKey(cur.Ext) ? null : i;
            }

            // Only a format with an extension shared by no other format gets that extension as its
            // alias. FindFormat can then match it by extension.
            for (int i = 0; i < All.Length; i++)
            {
                FormatInfo info = All[i];
                if (aliasCheck[info.Ext] != null)
                    All[i] = new FormatInfo(info, info.Ext);
            }
        }

        private static bool IsIndexValid(int index)
        {
            // An index must be above zero and inside All, so parsed numbers from user input cannot
            // run past the array.
            return FormatInfo.IsIndexValid(index) && index < All.Length;
        }

        /// <summary>
        /// Validates subtitle format for invalid values, may throw <see cref="SubtitleAPIException"></see>
        /// </summary>
        /// <param name="info">The subtitle format</param>
        /// <param name="formatOrFileName">Used when there are errors, should be text file name or format key</param>
        /// <param name="fps">Subtitle FPS, required for frame-based format</param>
        public static void Validate(this FormatInfo info, string formatOrFileName, FPS fps)
        {
            // Both a null format and the placeholder at index 0 count as unknown.
            if (FormatInfo.IsNullOrEmpty(info) || !IsIndexValid(info.Index))
                throw new SubtitleAPIException(SR.ErrorSub_UnknownFormat, formatOrFileName);
            // Frame-based formats need a frame rate from 1 to 999.999. A null FPS or a value out
            // of range is rejected here.
            if (info.IsFrameBased && FPS.IsNullOrEmpty(fps))
                throw new SubtitleAPIException(SR.ErrorSub_FrameBased, info.Description);
        }

        /// <summary>
        /// Gets information about text file
        /// </summary>
        /// <param name="fileName">subtitle text file</param>
        public static SubtitlesInfo GetFileFormat(string fileName)
        {
            return SubtitlesInfo.FromFile(fileName, FindFormat);
        }

        /// <summary>
        /// Finds subtitle format with specified key or alias
        /// </summary>
        /// <param name="key">subtitle description, key or alias. Also, can be it's index.</param>
        /// <returns>subtitle format where key or alias equals argument, otherwise null</returns>
        public static FormatInfo FindFormat(string key)
        {
            int intKey;
            FormatInfo format;
            // A numeric key is treated as an index. Any other key is matched by normalized
            // description or by alias, and the first match wins.
            if (int.TryParse(key, out intKey))
                format = IsIndexValid(intKey) ? All[intKey] : null;
            else
                format = Array.Find(All, i => i.KeyEquals(key) || i.AliasEquals(key));

            // Returns null for a miss and also for the invalid placeholder, so callers never get
            // index 0.
            return !(format == null || !format.IsValid) ? format : null;
        }

        /// <summary>
        /// Gets subtitle table, a header and valid subtitle properties
        /// </summary>
        public static IEnumerable<string> ToStringsTable()
        {
            // The header row comes first, followed by one row for each valid format; invalid slots
            // are left out.
            return new[] { SR.Info_SubInfoHeader }
                .Concat(All.Where(info => info.IsValid).Select(info => info.ToString()));
        }
    }
}
