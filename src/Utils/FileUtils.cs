/*
 * Deletes a file and discards any exception, so cleanup paths never throw from here.
 */
using System.IO;

namespace SubtitleAPI.NET.Utils
{
    internal class FileUtils
    {
        public static void Delete(string fileName)
        {
            try
            {
                File.Delete(fileName);
            }
            catch { }
        }
    }
}
