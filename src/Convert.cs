/*
 * Converts a subtitle file to another format through native calls that share one current subtitle
 * set. A new set is created, the source is loaded with format auto-detection, every entry is saved
 * to the destination, and the set is cleared in all cases.
 */
using System;
using SubtitleAPI.NET.Subtitles;
using SubtitleAPI.NET.Utils;
using SR = SubtitleAPI.NET.Resources.Strings;

namespace SubtitleAPI.NET
{
    public static class Convert
    {
		/// <summary>
		/// Swallows errors so that cleanup inside finally cannot replace the exception that ended
		/// the conversion.
		/// </summary>
		private static void ClearSubtitles()
		{
            try
            {
                Imports.ClearSubtitles();
                Imports.CloseSubtitleFile();
            }
            catch { }
		}

		/// <summary>
		/// Saves currently loaded subtitle to file according to specified subtitle format.
		/// </summary>
        public static void SaveAs(SubtitlesInfo srcSubtitlesInfo, FPS srcFPS, string dst, FPS dstFPS, FormatInfo dstFormatInfo)
        {
            SaveAs(srcSubtitlesInfo.EncodedFile, srcFPS, dst, dstFPS, dstFormatInfo);
            // Reads the saved UTF-8 file and rewrites it in place in the source encoding, with
            // that encoding's preamble. If that encoding has no preamble, the file is left exactly
            // as saved.
            EncodingUtils.ConvertFile(true, SubtitlesInfo.SafeEncoding, srcSubtitlesInfo.Encoding, dst, dst);
        }

        public static void SaveAs(string src, FPS srcFPS, string dst, FPS dstFPS, FormatInfo dstFormatInfo)
        {
            srcFPS = srcFPS ?? new FPS();
            dstFPS = dstFPS ?? new FPS();
            Imports.CreateNewSubtitle();
            try
            {
                if (!Imports.LoadSubtitleFile(src, srcFPS, 0 /*AutoDetect*/, false, false))
                    throw new SubtitleAPIException(SR.ErrorSub_CouldNotLoadSubs, src);

                int count = Imports.GetSubtitleCount();
                if (count <= 0)
                    throw new SubtitleAPIException(SR.ErrorSub_NoSubs, dst);

                // Saves the inclusive range 0..count-1; for example, 120 entries gives 0..119.
                if (!Imports.SaveSubtitleFile(dst, dstFormatInfo.Index, dstFPS, 0, count - 1))
                    throw new SubtitleAPIException(SR.ErrorSub_CouldNotSaveSubs, dst);
            }
            finally
            {
                ClearSubtitles();
            }
        }
    }
}
