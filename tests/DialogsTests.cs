using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevexpressGenericDialogs.Helper;
using DevexpressGenericDialogs.Model;
using Ionic.Zip;
using Xunit;

namespace Tests
{
    public class DialogsTests
    {
        [Fact]
        public void LogHelperFiltersByTypeAndMarksColoursForTheLogDialog()
        {
            var log = new LogHelper();
            // A message with line breaks is split, and every line gets its own colour tag.
            log.AddLog("failed\nagain", LogType.Error);
            log.AddLog("done", LogType.Success);
            log.AddLog("plain");
            log.AddLog("detail", LogType.DebugInformation);

            // Only the listed types are returned, in the order added; false leaves out time
            // stamps.
            Assert.Equal("<TextColourRed>failed\n<TextColourRed>again\n<TextColourGreen>done", log.GetLogEntries(false, LogType.Error, LogType.Success));
            // Without types all entries are returned; neutral entries carry no colour tag.
            Assert.Equal("<TextColourRed>failed\n<TextColourRed>again\n<TextColourGreen>done\nplain\n<TextColourGray>detail", log.GetLogEntries());

            // AddLog without a type stores a Neutral entry, so this returns just "plain".
            var stamped = log.GetLogEntries(true, LogType.Neutral);
            // A time stamp is written in the "g" format followed by ": ".
            Assert.Equal(log.LogEntries[2].TimeStamp.ToString("g") + ": plain", stamped);
        }

        [Fact]
        public void ExtensionsTruncateWrapAndClone()
        {
            // Truncate keeps the first n characters and appends "..." only when the text is
            // longer.
            Assert.Equal("abc...", "abcdef".Truncate(3));
            Assert.Equal("abc", "abc".Truncate(3));

            var nl = Environment.NewLine;
            // "hello wonderful" is 15 characters, over the width of 10, so each word gets its own
            // line; every line, the last included, ends with NewLine.
            Assert.Equal("hello" + nl + "wonderful" + nl + "world" + nl, "hello wonderful world".WordWrap(10));
            // A word longer than the width is cut hard after 5 characters.
            Assert.Equal("abcde" + nl + "fgh" + nl, "abcdefgh".WordWrap(5));

            var original = new Dictionary<string, List<int>> { ["a"] = new List<int> { 1, 2 } };
            var clone = original.DeepClone();
            // The inner list is copied, not shared with the original.
            Assert.NotSame(original["a"], clone["a"]);
            Assert.Equal(new[] { 1, 2 }, clone["a"]);
        }

        [Fact]
        public void ArchiveHelperSavesAPasswordProtectedReportUnderTheTempFolder()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "attached");
            string saved;
            using (var archive = new ArchiveHelper("ArchiveHelperTests") { ArchivePassword = "secret" })
            {
                archive.PutTextfileInArchive("some text", "Exception");
                // Whitespace-only text adds no entry, as the entry list below shows.
                archive.PutTextfileInArchive(" ", "Empty");
                // The third argument puts the file into the folder Extra.
                archive.PutTextfileInArchive("a note", "Note", "Extra");
                archive.PutFileInArchive(file, "attached.txt");
                saved = archive.CloseAndSaveArchive(false, "report.zip");
            }

            // The report is saved under the temp folder, in the subfolder named in the
            // constructor.
            Assert.Equal(Path.Combine(Path.GetTempPath(), "ArchiveHelperTests", "report.zip"), saved);
            using (var zip = ZipFile.Read(saved))
            {
                Assert.Equal(new[] { "Exception.txt", "Extra/Note.txt", "attached.txt" }, zip.Entries.Select(e => e.FileName).ToArray());
                // With a password set, every entry is encrypted with AES-256.
                Assert.All(zip.Entries, e => Assert.Equal(EncryptionAlgorithm.WinZipAes256, e.Encryption));
                Assert.Equal("some text", Read(zip["Exception.txt"], "secret"));
                Assert.Equal("attached", Read(zip["attached.txt"], "secret"));
            }
            File.Delete(saved);
            File.Delete(file);
        }

        [Fact]
        public void ArchiveHelperReportsAFileThatCannotBeReadInLogOnly()
        {
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
            string saved;
            using (var archive = new ArchiveHelper("ArchiveHelperTests"))
            {
                archive.PutFileInArchive(missing);
                saved = archive.CloseAndSaveArchive(false, "missing.zip");
            }

            using (var zip = ZipFile.Read(saved))
            {
                // A file that cannot be read adds no entry; the error is written to Log.txt
                // instead, unencrypted since no password is set.
                Assert.Equal(new[] { "Log.txt" }, zip.Entries.Select(e => e.FileName).ToArray());
                Assert.Contains("Error adding file " + missing, Read(zip["Log.txt"], null));
            }
            File.Delete(saved);
        }

        static string Read(ZipEntry entry, string password)
        {
            using (var stream = new MemoryStream())
            {
                entry.ExtractWithPassword(stream, password);
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
