/*
 * Command-line converter that prints the format table, detects the source file's format, resolves
 * the target by name, alias or index, validates both against the optional frame rate, converts,
 * and returns 2 for usage errors, 1 for library errors, 0 on success.
 */
using SubtitleAPI.NET;
using SubtitleAPI.NET.Subtitles;
using static System.Console;

if (args.Length < 3)
{
    Error.WriteLine("usage: <source file> <target format: name, alias or index> <target file> [fps]");
    return 2;
}
try
{
    foreach (string line in Formats.ToStringsTable())
        WriteLine(line);
    FPS fps = args.Length > 3 ? new FPS(args[3]) : null;
    using (SubtitlesInfo source = Formats.GetFileFormat(args[0]))
    {
        FormatInfo target = Formats.FindFormat(args[1]);
        source.FormatInfo.Validate(args[0], fps);
        // FindFormat gives null on a miss; Validate on that null throws, which ends as exit code
        // 1.
        target.Validate(args[1], fps);
        Convert.SaveAs(source, fps, args[2], fps, target);
        WriteLine($"Wrote {args[2]}: {target.Description}, {source.Encoding.WebName}, from {source.FormatInfo.Description}");
    }
    return 0;
}
catch (SubtitleAPIException e)
{
    Error.WriteLine(e.Message);
    return 1;
}
