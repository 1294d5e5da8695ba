/*
 * Builds a zip archive entirely in memory and then writes it to a folder under the temp directory.
 * The constructor wraps a MemoryStream in a DotNetZip ZipOutputStream with best compression and
 * Zip64 as needed. The Put methods each add one entry to that stream, and file read failures
 * collect in Log. CloseAndSaveArchive adds Log as a text entry, finishes the archive and writes
 * the buffered bytes to disk, so entries must be put before it is called and Dispose comes last.
 */
using System;
using Ionic.Zip;
using System.Diagnostics;
using System.IO;

namespace DevexpressGenericDialogs.Model
{
    public class ArchiveHelper : IDisposable
    {
        #region Properties

        /// <summary>
        /// Setting a non-null password also switches the open archive to WinZip AES-256 encryption;
        /// setting null only clears the stored field and leaves the archive's settings as they
        /// were.
        /// </summary>
        public string ArchivePassword
        {
            get { return _archivePassword; }
            set
            {
                _archivePassword = value;
                if (Archive != null && value != null)
                {
                    Archive.Password = value;
                    Archive.Encryption = EncryptionAlgorithm.WinZipAes256;
                }
            }
        }
        MemoryStream MemoryStream { get; set; }
        ZipOutputStream Archive { get; set; }
        string ApplicationName { get; set; }
        /// <summary>
        /// Error text gathered by PutFileInArchive and written out as Log.txt by
        /// CloseAndSaveArchive.
        /// </summary>
        string Log { get; set; }

        string _archivePassword;

        #endregion

        #region Constructor

        public ArchiveHelper(string applicationName)
        {
            ApplicationName = applicationName;

            MemoryStream = new MemoryStream();
            Archive = new ZipOutputStream(MemoryStream)
            {
                CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression,
                EnableZip64 = Zip64Option.AsNecessary,
                Comment = "Application Error Report"
            };
            if (ArchivePassword != null)
            {
                Archive.Password = ArchivePassword;
                Archive.Encryption = EncryptionAlgorithm.WinZipAes256;
            }
        }

        #endregion

        /// <summary>
        /// Writes text as one entry named filename plus .txt, optionally under additionalDirectorys
        /// joined with Path.Combine; for example filename Log with directory logs gives
        /// logs\Log.txt on Windows. Null, empty or whitespace-only text adds no entry.
        /// </summary>
        public void PutTextfileInArchive(string text, string filename, string additionalDirectorys = null)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                Archive.PutNextEntry(!string.IsNullOrWhiteSpace(additionalDirectorys) ? Path.Combine(additionalDirectorys, filename + ".txt") : filename + ".txt");
                MemoryStream data = new MemoryStream();
                using(StreamWriter streamWriter = new StreamWriter(data))
                {
                    streamWriter.Write(text);
                    streamWriter.Flush();
                    // The writer is flushed first so the buffer holds the encoded text before it
                    // is copied into the archive entry.
                    byte[] memoryBuffer = data.ToArray();
                    Archive.Write(memoryBuffer, 0, memoryBuffer.Length);
                }
                data.Dispose();
            }
        }

        /// <summary>
        /// A failure to read the file is recorded in Log instead of thrown. The file is read before
        /// the entry is put, so a failed file leaves no entry.
        /// </summary>
        public void PutFileInArchive(string completeFilePath, string divergentFileName = null)
        {
            try
            {
                byte[] inputBuffer = File.ReadAllBytes(completeFilePath);
                Archive.PutNextEntry(divergentFileName ?? Path.GetFileName(completeFilePath));
                Archive.Write(inputBuffer, 0, inputBuffer.Length);
            }
            catch (Exception exception)
            {
                Log += $"Error adding file {completeFilePath} :{exception.Message}";
            }
        }

        public string CloseAndSaveArchive(bool openFolderAfter, string customFileName = null)
        {
            // The log is added before Close, since Close writes the end of the archive.
            if (!string.IsNullOrWhiteSpace(Log))
            {
                PutTextfileInArchive(Log, "Log");
            }

            Archive.Close();
            // Without a custom name the file is CrashReport_ followed by the local time as
            // yyyy-MM-dd_HH-mm-ss and .zip; a custom name is used as given, with no extension
            // added.
            string archiveFileName = (customFileName == null ? $"CrashReport_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.zip" : customFileName);
            // The folder is the temp path joined with ApplicationName, or with CrashReport when
            // that is null.
            string archivePath = Path.Combine(Path.GetTempPath(), ApplicationName ?? "CrashReport");
            if (!Directory.Exists(archivePath))
            {
                Directory.CreateDirectory(archivePath);
            }
            var saveFilename = Path.Combine(archivePath, archiveFileName);
            File.WriteAllBytes(saveFilename, MemoryStream.ToArray());

            if (openFolderAfter)
            {
                Process.Start(archivePath);
            }

            // Returns the full path of the written file.
            return saveFilename;
        }

        public void Dispose()
        {
            Archive.Dispose();
            MemoryStream.Dispose();
        }
    }
}
