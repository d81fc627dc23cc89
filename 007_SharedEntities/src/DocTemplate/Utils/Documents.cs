using System.Collections.Generic;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;

namespace DocTemplate.Utils
{
    public static class Documents
    {
        /// <summary>
        /// True when the content is a zip archive holding every one of the entries; false for
        /// content that is no zip archive.
        /// </summary>
        public static bool CheckArchiveContains(byte[] content, IEnumerable<string> entries)
        {
            try
            {
                using (ZipFile zip = new ZipFile(new MemoryStream(content)))
                {
                    foreach (string entry in entries)
                    {
                        if (zip.GetEntry(entry) == null)
                            return false;
                    }
                }
                return true;
            }
            catch (ZipException)
            {
                return false;
            }
        }
    }
}
