// Stand-in for the zip plugin's lzip: unpacks a zip archive with System.IO.Compression (written from its callers in src/).
using System;
using System.IO.Compression;

public static class lzip
{
    /// <summary>
    /// Extracts every file of the archive under outPath (overwriting), counting them in progress.
    /// Returns 1 when done, -1 when the archive can't be read, -2 when a file can't be written.
    /// </summary>
    public static int decompress_File(string zipArchive, string outPath, ref int progress)
    {
        ZipArchive archive;
        try
        {
            archive = ZipFile.OpenRead(zipArchive);
        }
        catch (Exception)
        {
            return -1;
        }
        using (archive)
        {
            try
            {
                archive.ExtractToDirectory(outPath, true);
            }
            catch (Exception)
            {
                return -2;
            }
            progress += archive.Entries.Count;
        }
        return 1;
    }
}
