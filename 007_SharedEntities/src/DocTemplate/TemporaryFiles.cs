using System;
using System.IO;

namespace DocTemplate
{
    /// <summary>
    /// Bytes written to a new temporary file, deleted on Dispose.
    /// </summary>
    public sealed class TemporaryFile : IDisposable
    {
        private readonly string _filePath;

        public TemporaryFile(byte[] content)
        {
            _filePath = Path.GetTempFileName();
            File.WriteAllBytes(_filePath, content);
        }

        public string FilePath
        {
            get { return _filePath; }
        }

        public void Dispose()
        {
            File.Delete(_filePath);
        }
    }

    /// <summary>
    /// A new empty temporary folder, deleted with its contents on Dispose.
    /// </summary>
    public sealed class TemporaryFolder : IDisposable
    {
        private readonly string _folderName;

        public TemporaryFolder()
        {
            _folderName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(_folderName);
        }

        public string FolderName
        {
            get { return _folderName; }
        }

        public void Dispose()
        {
            if (Directory.Exists(_folderName))
                Directory.Delete(_folderName, true);
        }
    }
}
