using System;
using System.Text.RegularExpressions;
using SR = SubtitleAPI.NET.Resources.Strings;

namespace SubtitleAPI.NET.Subtitles
{
    /// <summary>
    /// Represents subtitle format info
    /// </summary>
    public class FormatInfo
    {
        private const int InvalidIndex = 0;

        /// <summary>
        /// Gets subtitle index
        /// </summary>
        public readonly int Index;
        public readonly string Key;
        /// <summary>
        /// Gets description of subtitle format without spaces
        /// </summary>
        public readonly string Name;
        /// <summary>
        /// Gets subtitle alias
        /// </summary>
        public readonly string Alias;
        /// <summary>
        /// Gets subtitle description
        /// </summary>
        public readonly string Description;
        /// <summary>
        /// Gets a value indicating whether this subtitle format is frame-based
        /// </summary>
        public readonly bool IsFrameBased;
        /// <summary>
        /// Gets subtitle extension
        /// Without dot
        /// </summary>
        public readonly string Ext;

        /// <summary>
        /// Creates instance of subtitle format
        /// </summary>
        /// <param name="index">subtitle index</param>
        /// <param name="description">subtitle description</param>
        /// <param name="isFrameBased">subtitle format is frame-based</param>
        /// <param name="exts">subtitle extensions ";" separated</param>
        public FormatInfo(int index, string description, bool isFrameBased, string exts)
        {
            Index = index;
            Description = description;
            // Key is the description in lower case with all whitespace removed. For example, "Sub
            // Rip" gives "subrip".
            Key = ToKey(Description);
            // Name keeps the letter case and upper-cases the first letter after each run of
            // whitespace. For example, "Sub rip" gives "SubRip".
            Name = ToKey(Description, false);
            Alias = string.Empty;
            IsFrameBased = isFrameBased;

            // "*.txt" is removed so that a more specific extension is picked first. For example,
            // "*.txt;*.srt" gives "srt".
            var sExts = exts.ToLowerInvariant().Replace("*.txt", string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            // When the list is empty after that, the extension falls back to "txt". The first
            // extension that is left loses its "*." prefix.
            Ext = (sExts.Length > 0 ? sExts[0] : "txt").Replace("*.", string.Empty);
        }

        /// <summary>
        /// Creates instance of subtitle format with alias
        /// </summary>
        /// <param name="info">subtitle info</param>
        /// <param name="alias">subtitle alias</param>
        public FormatInfo(FormatInfo info, string alias)
            : this(info.Index, info.Description, info.IsFrameBased, info.Ext)
        {
            Alias = alias;
        }

        /// <summary>
        /// Creates a "zero'd" subtitle format object
        /// </summary>
        public FormatInfo()
            : this(InvalidIndex, SR.Info_InvalidSubsName, false, SR.Info_InvalidSubsName)
        { }

        #region static
        /// <summary>
        /// With toLower set, whitespace is removed. Without it, each whitespace run plus the next
        /// character becomes that character in upper case.
        /// </summary>
        public static string ToKey(string value, bool toLower)
        {
            return new Regex(toLower ? @"\s+" : @"\s+\S?").Replace(toLower ? value.ToLowerInvariant() : value, x => toLower ? "" : x.Value.Replace(" ", "").ToUpperInvariant());
        }
        public static string ToKey(string value) { return ToKey(value, true); }

        /// <summary>
        /// The argument is normalized the same way as Key, so "Sub Rip" matches "subrip".
        /// </summary>
        public bool KeyEquals(string key) { return Key == ToKey(key); }
        public bool AliasEquals(string alias) { return String.Compare(Alias, alias, StringComparison.InvariantCultureIgnoreCase) == 0; }
        #endregion

        public bool IsValid { get { return IsIndexValid(Index); } }
        public bool HasAlias { get { return !string.IsNullOrEmpty(Alias); } }

        /// <summary>
        /// Any index of zero or below is invalid; 0 marks the placeholder object.
        /// </summary>
        internal static bool IsIndexValid(int index) { return index > InvalidIndex; }

        public static bool IsNullOrEmpty(FormatInfo info)
        {
            return info == null || !info.IsValid;
        }

        /// <summary>
        /// Retrieve subtitle format properties as a string, for console output
        /// </summary>
        public override string ToString()
        {
            return string.Format(SR.Info_SubInfoFormat,
                Index, Name, string.IsNullOrEmpty(Alias) ? SR.Info_StateNo : Alias,
                IsFrameBased ? SR.Info_StateYes : SR.Info_StateNo, Ext, Description);
        }
    }
}
