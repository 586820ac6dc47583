/*
 * Exception for subtitle operations; the two-argument form inserts the file name as {0}.
 */
using System;

namespace SubtitleAPI.NET
{
    public class SubtitleAPIException : Exception
    {
        public SubtitleAPIException(string message): base(message) { }
        public SubtitleAPIException(string message, string file)
            :this(string.Format(message, file))
        {
        }
    }
}
