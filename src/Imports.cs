/*
 * Declares the entry points of the native SubtitleAPI library, whose calls work on a current
 * subtitle set they share: callers create it, load into it, query or save it, then clear and close
 * it. The text getters fill a caller-supplied StringBuilder, and the caller sets the by-reference
 * length argument to the builder's capacity. Version reads the product version of the library file
 * expected beside this assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace SubtitleAPI.NET
{
    internal static class Imports
    {
        private const string SubtitleAPI = "SubtitleAPI.dll";

        /// <summary>
        /// Returns a format index for the file; FromFile turns it into text and looks it up through
        /// Formats.FindFormat.
        /// </summary>
        [DllImport(Imports.SubtitleAPI, EntryPoint="GetFileFormat")]
        public static extern int GetFileFormat(String FileName);

        [DllImport(Imports.SubtitleAPI, EntryPoint="GetCurrentFormat")]
        public static extern void GetCurrentFormat([Out] StringBuilder Name, out int Index, ref int BufferLen);

        [DllImport(Imports.SubtitleAPI, EntryPoint="CreateNewSubtitle")]
        public static extern void CreateNewSubtitle();

        [DllImport(Imports.SubtitleAPI, EntryPoint="GetSubtitleCount")]
        public static extern int GetSubtitleCount();

        [DllImport(Imports.SubtitleAPI, EntryPoint="ClearSubtitles")]
        public static extern void ClearSubtitles();

        [DllImport(Imports.SubtitleAPI, EntryPoint="CloseSubtitleFile")]
        public static extern void CloseSubtitleFile();

        [DllImport(Imports.SubtitleAPI, EntryPoint="LoadSubtitleFile")]
        public static extern Boolean LoadSubtitleFile(String FileName, Single FPS, int FormatIndex, Boolean Append, Boolean ReCalcTimeValues);

        /// <summary>
        /// FromIndex and ToIndex are both entry positions; Convert passes 0 and count-1.
        /// </summary>
        [DllImport(Imports.SubtitleAPI, EntryPoint="SaveSubtitleFile")]
        public static extern Boolean SaveSubtitleFile(String FileName , int FormatIndex, Single FPS, int FromIndex, int ToIndex);

        [DllImport(Imports.SubtitleAPI, EntryPoint="GetFormatName")]
        public static extern void GetFormatName(int Index, [Out] StringBuilder Name, ref Int32 BufferLen);

        [DllImport(Imports.SubtitleAPI, EntryPoint="GetFormatInformation")]
        public static extern Boolean GetFormatInformation(int Index, [Out] StringBuilder Description, [Out] StringBuilder Extensions, ref int DescriptionBufferLen, ref int ExtensionsBufferLen);

        [DllImport(Imports.SubtitleAPI, EntryPoint="IsFrameBased")]
        public static extern Boolean IsFrameBased(int FormatIndex);

        public static string Version
        {
            get { return FileVersionInfo.GetVersionInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),SubtitleAPI)).ProductVersion; }
        }
    }
}
