using System.IO;
using System.IO.Compression;

namespace SidusisCoverage.Utils
{
    public static class Utils
    {
        /// <summary>
        /// Writes a zip holding the file beside it, under the same name with .zip; an older zip is
        /// replaced.
        /// </summary>
        public static string CompressFile(string filename)
        {
            string zip = Path.ChangeExtension(filename, ".zip");
            File.Delete(zip);
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                archive.CreateEntryFromFile(filename, Path.GetFileName(filename));
            return zip;
        }
    }
}
