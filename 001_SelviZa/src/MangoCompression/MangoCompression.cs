/*
 * Zip helpers built on SharpZipLib. They write files, whole directories, strings, streams and
 * attachment lists into zip files or byte arrays, and read entries back into a buffer or onto
 * disk, as well as the total uncompressed size and the archive comment. CompressDirectory feeds
 * CompressFiles, and CompressString feeds CompressStream. MangoCompressionProgressHelper raises
 * ZipProgressEvent on separate tasks. CompressFiles and ExtractAll collect those tasks and wait
 * for all of them before returning, so every handler has finished by the time the caller sees the
 * result. Many methods report failure as false or null rather than throwing.
 */
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using System;
using SelviZa.Common.Utilities;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace MangoCompression
{
    public static class Utility
    {
        /// <summary>
        /// Takes only the files directly inside directoryToZip, because subdirectories are not
        /// walked, and skips any that are flagged hidden or system. A missing or empty directory
        /// returns false without creating a zip. Passing the directory as topDirectory makes the
        /// entry names relative to it.
        /// </summary>
        public static bool CompressDirectory(string zipFileName, string directoryToZip, bool usePassword = true)
        {
            bool result = false;
            string[] filesToZip = new string[] { };
            if (Directory.Exists(directoryToZip))
            {
                filesToZip = new DirectoryInfo(directoryToZip)
                    .GetFiles()
                    .Where(d => !d.Attributes.HasFlag(FileAttributes.System) && !d.Attributes.HasFlag(FileAttributes.Hidden))
                    .Select(d => d.FullName).ToArray();
            }
            if (filesToZip.Length > 0)
            {
                try
                {
                    result = CompressFiles(zipFileName, directoryToZip, filesToZip, usePassword ? "ZIP_PASSWORD_PLACEHOLDER" : "");
                }
                catch (Exception)
                {

                }
            }
            return result;
        }


        /// <summary>
        /// Writes the given paths into a fresh zip at zipFileName, deleting any existing file and
        /// creating its folder. A path that is a directory becomes an empty folder entry, an
        /// existing file is streamed in, and any other path is left out. Returns true once Finish
        /// succeeds. An exception inside the try returns false, and an empty array returns false
        /// without touching the disk.
        /// </summary>
        public static bool CompressFiles(string zipFileName, string topDirectory, string[] filesToZip, string password = "", string comment = "", MangoCompressionProgressHelper progressHelper = null, int compressionLevel = 7)
        {
            bool result = false;
            List<Task> taskList = new List<Task>();
            if (filesToZip.Length > 0)
            {
                try
                {
                    if (File.Exists(zipFileName))
                    {
                        File.Delete(zipFileName);
                    }
                    if (!Directory.Exists(Path.GetDirectoryName(zipFileName)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(zipFileName));
                    }
                    // The trailing backslash makes GetZipEntryName strip the separator too:
                    // topDirectory C:\Data with the file C:\Data\a.txt gives the entry a.txt
                    // rather than \a.txt.
                    topDirectory = topDirectory.Trim();
                    if (!topDirectory.EndsWith(@"\"))
                    {
                        topDirectory += @"\";
                    }
                    using (ZipOutputStream zipOutputStream = new ZipOutputStream(File.Create(zipFileName)))
                    {
                        // This 16 KB copy buffer is reused for every entry in the archive.
                        byte[] buffer = new byte[16 * 1024];
                        // SharpZipLib levels run from 0, which stores without compression, to 9,
                        // which compresses most.
                        zipOutputStream.SetLevel(compressionLevel);
                        if (!string.IsNullOrWhiteSpace(comment))
                        {
                            zipOutputStream.SetComment(comment);
                        }
                        // A blank or whitespace password leaves the entries unencrypted; any other
                        // value encrypts the entries written after it.
                        if (!string.IsNullOrWhiteSpace(password))
                        {
                            zipOutputStream.Password = password;
                        }
                        for (int i = 0; i < filesToZip.Length; i++)
                        {
                            if (Directory.Exists(filesToZip[i]))
                            {
                                string relativeFilePath = GetZipEntryName(topDirectory, filesToZip[i]);
                                // The trailing backslash makes SharpZipLib treat the entry as a
                                // directory. It carries no data, so it is closed at once.
                                ZipEntry zipEntry = new ZipEntry(relativeFilePath + "\\");
                                // Entries are stamped with the current time from DateHelper, not
                                // with the file's own modification time.
                                zipEntry.DateTime = DateHelper.CurrentTime;
                                zipOutputStream.PutNextEntry(zipEntry);
                                zipOutputStream.CloseEntry();
                            }
                            else
                            {
                                string filePath = filesToZip[i];
                                if (File.Exists(filePath))
                                {
                                    FileInfo fileInfo = new FileInfo(filePath);
                                    string relativeFilePath = GetZipEntryName(topDirectory, fileInfo.FullName);
                                    ZipEntry zipEntry = new ZipEntry(relativeFilePath);
                                    if (progressHelper != null)
                                    {
                                        // This first report uses the short file name, while the
                                        // reports from the handler below use the full path, so
                                        // subscribers see two FileName forms for the same file.
                                        taskList.Add(progressHelper.ZipProgress(fileInfo.Name, fileInfo.Length, 0));
                                    }
                                    zipEntry.DateTime = DateHelper.CurrentTime;
                                    // Setting the length before PutNextEntry lets the entry header
                                    // carry the uncompressed size.
                                    zipEntry.Size = fileInfo.Length;
                                    zipOutputStream.PutNextEntry(zipEntry);
                                    // The handler captures this file's fileInfo and the shared
                                    // taskList. StreamUtils.Copy invokes it at the 100 ms interval
                                    // given below, with e.Processed holding the bytes copied so
                                    // far.
                                    ProgressHandler progressHandler =
                                                    (object s, ProgressEventArgs e) =>
                                                    {
                                                        if (progressHelper != null)
                                                        {
                                                            taskList.Add(progressHelper.ZipProgress(fileInfo.FullName, fileInfo.Length, e.Processed));
                                                        }
                                                    };
                                    // FileShare.ReadWrite allows reading a file that another
                                    // handle still has open for writing; the archive gets whatever
                                    // is on disk while the copy runs.
                                    using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                    {
                                        StreamUtils.Copy(fileStream, zipOutputStream, buffer, progressHandler, TimeSpan.FromMilliseconds(100), null, filePath);
                                    }
                                    zipOutputStream.CloseEntry();
                                }
                                else
                                {
                                    if (progressHelper != null)
                                    {
                                        // A path that is neither a directory nor an existing file
                                        // does not fail the call; it shows up only through the
                                        // FileMissing report.
                                        taskList.Add(progressHelper?.FileMissing(filePath));
                                    }
                                }
                            }

                        }
                        // Finish writes the central directory, without which the archive cannot be
                        // read.
                        zipOutputStream.Finish();
                    }
                    result = true;
                }
                catch (Exception ex)
                {

                }
            }
            // This wait runs even when an exception made the result false. A handler that throws
            // makes Wait raise an AggregateException here, outside the try.
            Task.WhenAll(taskList).Wait(); //wait for zip callback results we need top process exited reporting
            return result;
        }

        /// <summary>
        /// Removes topDirectory from the front of path using a case-insensitive prefix test, so
        /// C:\DATA\ with c:\data\x.txt gives x.txt. A path outside topDirectory keeps its full text
        /// as the entry name.
        /// </summary>
        private static string GetZipEntryName(string topDirectory, string path)
        {
            string result = "";
            if (path.ToUpper().StartsWith(topDirectory.ToUpper()))
            {
                result = path.Substring(topDirectory.Length);
            }
            else
            {
                result = path;
            }
            return result;
        }
        /// <summary>
        /// Zips one file under its bare file name, replacing any existing zipFileName. Unlike
        /// CompressFiles, it does not create the target folder. A missing source or any exception
        /// returns false.
        /// </summary>
        public static bool CompressFile(string zipFileName, string fileToZip, bool usePassword = true)
        {
            bool result = false;
            if (File.Exists(fileToZip))
            {
                try
                {
                    if (File.Exists(zipFileName))
                    {
                        File.Delete(zipFileName);
                    }
                    using (ZipOutputStream zipOutputStream = new ZipOutputStream(File.Create(zipFileName)))
                    {
                        byte[] buffer = new byte[4096];
                        zipOutputStream.SetLevel(7);
                        if (usePassword)
                        {
                            // This fixed password is the same literal that ExtractFile and the
                            // defaults of GetZipFileSize and GetZipFileComment use.
                            zipOutputStream.Password = "ZIP_PASSWORD_PLACEHOLDER";
                        }
                        if (File.Exists(fileToZip))
                        {
                            FileInfo fileInfo = new FileInfo(fileToZip);
                            ZipEntry zipEntry = new ZipEntry(fileInfo.Name);
                            zipEntry.DateTime = DateHelper.CurrentTime;
                            zipEntry.Size = fileInfo.Length;
                            zipOutputStream.PutNextEntry(zipEntry);
                            using (FileStream fileStream = File.OpenRead(fileToZip))
                            {
                                StreamUtils.Copy(fileStream, zipOutputStream, buffer);
                            }
                            zipOutputStream.CloseEntry();
                            zipOutputStream.Finish();
                            result = true;
                        }
                    }
                }
                catch (Exception ex)
                {

                }
            }
            return result;
        }

        /// <summary>
        /// The text is encoded with the caller's encoding and stored as a single entry named
        /// CompressedString.txt. Turning ExtractBuffer's bytes back into text needs that same
        /// encoding.
        /// </summary>
        public static byte[] CompressString(string text, System.Text.Encoding encoding)
        {
            return CompressStream(new MemoryStream(encoding.GetBytes(text)), "CompressedString.txt");
        }
        /// <summary>
        /// Copies the stream from its current position into an in-memory archive with one entry
        /// named name. It returns the archive bytes rather than a success flag.
        /// </summary>
        public static byte[] CompressStream(MemoryStream stream, string name)
        {
            bool result = false;
            MemoryStream zipped = new MemoryStream();
            try
            {
                using (ZipOutputStream zipOutputStream = new ZipOutputStream(zipped))
                {
                    byte[] buffer = new byte[4096];
                    zipOutputStream.SetLevel(7);
                    ZipEntry zipEntry = new ZipEntry(name);
                    zipEntry.DateTime = DateHelper.CurrentTime;
                    // The size recorded is the whole stream length, so the stream should be
                    // positioned at 0 for it to match the bytes copied.
                    zipEntry.Size = stream.Length;
                    zipOutputStream.PutNextEntry(zipEntry);
                    StreamUtils.Copy(stream, zipOutputStream, buffer);
                    zipOutputStream.CloseEntry();
                    zipOutputStream.Finish();
                    result = true;
                }
            }
            catch (Exception ex)
            {

            }
            // Disposing the ZipOutputStream closes zipped as well, but MemoryStream.ToArray still
            // works on a closed stream.
            return zipped.ToArray();
        }

        /// <summary>
        /// Returns the contents of the first entry that has a non-empty file name, skipping
        /// directory entries, in a buffer sized from that entry's header. Returns null for null or
        /// empty input, or when reading or writing the entry fails.
        /// </summary>
        public static byte[] ExtractBuffer(byte[] zippedBuffer, string password = "")
        {
            byte[] result = null;
            if (zippedBuffer != null && zippedBuffer.Length > 0)
            {
                MemoryStream inputStream = new MemoryStream(zippedBuffer);
                using (ZipInputStream s = new ZipInputStream(inputStream))
                {
                    s.Password = password;
                    ZipEntry theEntry;
                    bool success = false;
                    // The loop ends at the first entry that is copied without error; success
                    // becomes true only once a file entry starts copying.
                    while (!success && (theEntry = s.GetNextEntry()) != null)
                    {
                        result = new byte[theEntry.Size];
                        string fileName = Path.GetFileName(theEntry.Name);
                        if (fileName.Length > 0)
                        {
                            // This MemoryStream wraps a fixed buffer and cannot grow, so data
                            // longer than the size in the header throws on Write and counts as a
                            // failure.
                            using (MemoryStream streamWriter = new MemoryStream(result, true))
                            {
                                int size;
                                byte[] data = new byte[2048];
                                success = true;
                                do
                                {
                                    try
                                    {
                                        // A read error ends the copy with size 0 and marks the
                                        // extraction failed.
                                        size = s.Read(data, 0, data.Length);
                                    }
                                    catch (Exception)
                                    {
                                        size = 0;
                                        success = false;
                                    }
                                    if (size > 0)
                                    {
                                        try
                                        {
                                            streamWriter.Write(data, 0, size);
                                        }
                                        catch (Exception)
                                        {
                                            size = 0;
                                            success = false;
                                        }
                                    }
                                } while (size > 0);
                                // A failed entry discards the partly filled buffer and stops the
                                // scan, so later entries are not tried.
                                if (!success)
                                {
                                    result = null;
                                    break;
                                }
                            }
                        }
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// Zips each attachment's Data under its Name into one in-memory archive. An empty list
        /// gives an archive with no entries. Any exception, for example an attachment whose Data is
        /// null, makes the method return null.
        /// </summary>
        public static byte[] CompressAttachments(List<MessageCenterAttachment> attachments)
        {
            bool result = false;
            MemoryStream zipped = new MemoryStream();
            try
            {
                using (ZipOutputStream zipOutputStream = new ZipOutputStream(zipped))
                {
                    byte[] buffer = new byte[4096];
                    zipOutputStream.SetLevel(7);
                    foreach (MessageCenterAttachment messageAttachment in attachments)
                    {
                        MemoryStream stream = new MemoryStream(messageAttachment.Data);
                        ZipEntry zipEntry = new ZipEntry(messageAttachment.Name);
                        zipEntry.DateTime = DateHelper.CurrentTime;
                        zipEntry.Size = stream.Length;
                        zipOutputStream.PutNextEntry(zipEntry);
                        StreamUtils.Copy(stream, zipOutputStream, buffer);
                        zipOutputStream.CloseEntry();
                    }
                    zipOutputStream.Finish();
                    result = true;
                }
            }
            catch (Exception ex)
            {

            }
            // Unlike CompressStream, a failure here gives null rather than the bytes written so
            // far.
            return result ? zipped.ToArray() : null;
        }
        /// <summary>
        /// Extracts the first entry whose bare file name matches fileToExtract, ignoring case and
        /// surrounding spaces and whatever folder it sits in inside the archive. The file is
        /// written to unzipTargetDirectory, named newFileName when one is given. It uses the fixed
        /// archive password. Returns false if the zip or entry is missing or the copy fails.
        /// Exceptions from opening the zip or creating the output file are not caught here.
        /// </summary>
        public static bool ExtractFile(string zipFileName, string fileToExtract, string unzipTargetDirectory, string newFileName = "")
        {
            bool result = false;
            if (File.Exists(zipFileName))
            {
                using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipFileName)))
                {
                    s.Password = "ZIP_PASSWORD_PLACEHOLDER";
                    ZipEntry theEntry;
                    // Scanning stops once an entry has been extracted, so later entries with the
                    // same name are ignored. After a failed copy result is false again, so the
                    // scan moves on to later matches.
                    while (!result && (theEntry = s.GetNextEntry()) != null)
                    {
                        string fileName = Path.GetFileName(theEntry.Name);
                        if (fileName.Length > 0 && fileName.ToUpper().Trim().Equals(fileToExtract.ToUpper().Trim()))
                        {
                            // With an empty target directory, Path.Combine returns only the file
                            // name, so the file lands in the current working directory.
                            if (unzipTargetDirectory.Length > 0 && !Directory.Exists(unzipTargetDirectory))
                            {
                                Directory.CreateDirectory(unzipTargetDirectory);
                            }
                            using (FileStream streamWriter = File.Create(Path.Combine(unzipTargetDirectory, !string.IsNullOrWhiteSpace(newFileName) ? newFileName : fileName)))
                            {
                                int size;
                                byte[] data = new byte[2048];
                                result = true;
                                do
                                {
                                    try
                                    {
                                        size = s.Read(data, 0, data.Length);
                                    }
                                    catch (Exception)
                                    {
                                        size = 0;
                                        result = false;
                                    }
                                    if (size > 0)
                                    {
                                        try
                                        {
                                            streamWriter.Write(data, 0, size);
                                        }
                                        catch (Exception)
                                        {
                                            size = 0;
                                            result = false;
                                        }
                                    }
                                } while (size > 0);
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Adds up the uncompressed Size of every entry as recorded in the archive's directory;
        /// entries of 100 and 250 bytes give 350. Throws if the file is missing or is not a zip.
        /// </summary>
        public static long GetZipFileSize(string zipFileName, string password = "ZIP_PASSWORD_PLACEHOLDER")
        {
            long result = 0;
            using (FileStream fileStream = new FileStream(zipFileName, FileMode.Open, FileAccess.Read))
            {
                ZipFile zipFile = new ZipFile(fileStream);
                if (!string.IsNullOrWhiteSpace(password))
                {
                    zipFile.Password = password;
                }
                foreach (ZipEntry zipEntry in zipFile)
                {
                    result += zipEntry.Size;
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the archive-level comment, such as the one CompressFiles writes from its comment
        /// argument. Throws if the file is missing or is not a zip.
        /// </summary>
        public static string GetZipFileComment(string zipFileName, string password = "ZIP_PASSWORD_PLACEHOLDER")
        {
            string result = "";
            using (FileStream fileStream = new FileStream(zipFileName, FileMode.Open, FileAccess.Read))
            {
                ZipFile zipFile = new ZipFile(fileStream);
                if (!string.IsNullOrWhiteSpace(password))
                {
                    zipFile.Password = password;
                }
                result = zipFile.ZipFileComment;
            }
            return result;
        }


        /// <summary>
        /// Resolves both paths to full form and checks, case-sensitively, that path lies under
        /// baseDirectory, so entry names whose .. segments climb out of it are rejected. The
        /// separator appended to the base keeps a sibling such as C:\outX from passing as inside
        /// C:\out. An empty base means the current directory.
        /// </summary>
        private static bool IsInsideDirectory(string baseDirectory, string path)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
            return fullPath.StartsWith(basePath, StringComparison.Ordinal);
        }

        /// <summary>
        /// Turns a wildcard into a regex: after escaping, * becomes .*, ? matches one character and
        /// a backslash matches either slash, so logs\*.txt becomes logs[/\\].*\.txt. The pattern is
        /// not anchored, so it can match anywhere in the name: *.txt also matches a.txt.bak.
        /// </summary>
        private static string WildCardToRegular(string value)
        {
            return Regex.Escape(value.Trim()).Replace("\\\\", @"[/\\]").Replace("\\?", ".").Replace("\\*", ".*");
        }

        /// <summary>
        /// Extracts every file entry, or only those matching one of the wildcard patterns, into
        /// unzipTargetDirectory, creating it if needed. Names are reduced to the bare file name
        /// unless keepInternalDirectoryStructure is set, in which case the entry's folders are
        /// recreated. Returns true only if at least one file was extracted and none failed. A
        /// missing zip returns false.
        /// </summary>
        public static bool ExtractAll(string zipFileName, string unzipTargetDirectory, string password = "", string[] filesToExtract = null, MangoCompressionProgressHelper progressHelper = null, bool keepInternalDirectoryStructure = false)
        {
            bool result = false;
            bool failed = false;
            List<Task> taskList = new List<Task>();
            bool allFiles = false;
            if (filesToExtract == null)
            {
                allFiles = true;
            }
            else
            {
                for (int i = 0; i < filesToExtract.Length; i++)
                {
                    // The caller's array is overwritten in place with the regex forms.
                    filesToExtract[i] = WildCardToRegular(filesToExtract[i]);
                }
            }
            if (File.Exists(zipFileName))
            {
                using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipFileName)))
                {
                    if (!string.IsNullOrWhiteSpace(password))
                    {
                        s.Password = password;
                    }
                    if (unzipTargetDirectory.Length > 0 && !Directory.Exists(unzipTargetDirectory))
                    {
                        Directory.CreateDirectory(unzipTargetDirectory);
                    }
                    ZipEntry theEntry;
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        // With the structure kept, the full entry name, such as docs/a.txt, is
                        // both matched against the patterns and used as the relative output path;
                        // otherwise only a.txt is used.
                        string fileName = keepInternalDirectoryStructure ? theEntry.Name : Path.GetFileName(theEntry.Name);
                        // Directory entries are skipped here, since folders are created from the
                        // file paths. Patterns match case-insensitively, and targets that resolve
                        // outside the target directory are dropped.
                        if (theEntry.IsFile && theEntry.Name.Length > 0 && (allFiles || filesToExtract.Any(d => Regex.IsMatch(fileName, d, RegexOptions.IgnoreCase))) && IsInsideDirectory(unzipTargetDirectory, Path.Combine(unzipTargetDirectory, fileName)))
                        {
                            fileName = Path.Combine(unzipTargetDirectory, fileName);
                            if (!Directory.Exists(Path.GetDirectoryName(fileName)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                            }
                            DateTime lastUpdate = DateHelper.CurrentTime;
                            if (progressHelper != null)
                            {
                                // Each extracted file is reported at 0 when it starts and at its
                                // full size when it ends, with throttled reports in between, all
                                // using the full output path.
                                taskList.Add(progressHelper.ZipProgress(fileName, theEntry.Size, 0));
                            }
                            long fileSize = 0;
                            using (FileStream streamWriter = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
                            {
                                int size;
                                byte[] data = new byte[2048];
                                result = true;
                                do
                                {
                                    try
                                    {
                                        size = s.Read(data, 0, data.Length);
                                    }
                                    catch (Exception)
                                    {
                                        size = 0;
                                        result = false;
                                    }
                                    if (size > 0)
                                    {
                                        try
                                        {
                                            streamWriter.Write(data, 0, size);
                                            fileSize += size;
                                            DateTime now = DateHelper.CurrentTime;
                                            if (now - lastUpdate > new TimeSpan(100))
                                            {
                                                if (progressHelper != null)
                                                {
                                                    taskList.Add(progressHelper.ZipProgress(fileName, theEntry.Size, fileSize));
                                                }
                                                lastUpdate = now;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            size = 0;
                                            result = false;
                                        }
                                    }
                                } while (size > 0);
                                // result is reset to true for each new file, so failures are
                                // collected in failed; otherwise a later success would hide an
                                // earlier failure.
                                failed |= !result;
                                if (progressHelper != null)
                                {
                                    taskList.Add(progressHelper.ZipProgress(fileName, theEntry.Size, theEntry.Size));
                                }
                            }
                        }
                        else
                        {
                            // Skipped entries are still reported with processed equal to their
                            // size, so every entry produces a progress event.
                            if (progressHelper != null)
                            {
                                taskList.Add(progressHelper.ZipProgress(fileName, theEntry.Size, theEntry.Size));
                            }
                        }
                    }
                    result = result && !failed;
                }
            }
            // An exception from opening the zip leaves the method before this point, so this wait
            // is skipped in that case.
            Task.WhenAll(taskList).Wait();  //wait for exit results we need that message pumped out befor returning
            return result;
        }
    }

    /// <summary>
    /// In CompressAttachments, Name becomes the zip entry name and Data the entry contents; Data
    /// starts out null.
    /// </summary>
    public class MessageCenterAttachment
    {
        private string name = "";
        private byte[] data;
        private FileType fileType = FileType.None;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public byte[] Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }
        public FileType FileType
        {
            get
            {
                return fileType;
            }
            set
            {
                fileType = value;
            }
        }
    }


    /// <summary>
    /// Passes compression and extraction progress on to ZipProgressEvent subscribers. Each report
    /// is raised inside a task started with Task.Factory.StartNew, so handlers can run concurrently
    /// with the copying and out of order with each other. The internal methods return those tasks
    /// for CompressFiles and ExtractAll to wait on.
    /// </summary>
    public class MangoCompressionProgressHelper
    {
        /// <summary>
        /// Carries one report: either FileName with FileLength and the Processed byte count, or
        /// FileName with FileMissing set to true, in which case both sizes stay 0.
        /// </summary>
        public class ProgressEventArgs : EventArgs
        {
            private string fileName = "";
            private long fileLength;
            private long processed;
            private bool fileMissing;
            public string FileName
            {
                get
                {
                    return fileName;
                }
            }
            public long FileLength
            {
                get
                {
                    return fileLength;
                }
            }
            public long Processed
            {
                get
                {
                    return processed;
                }
            }
            public bool FileMissing
            {
                get
                {
                    return fileMissing;
                }
            }
            public ProgressEventArgs(string fileName, long fileLength, long processed)
            {
                this.fileName = fileName;
                this.fileLength = fileLength;
                this.processed = processed;
            }
            public ProgressEventArgs(string fileName, bool fileMissing)
            {
                this.fileName = fileName;
                this.fileMissing = fileMissing;
            }
        }
        /// <summary>
        /// The empty default handler means raising the event never calls a null delegate, even when
        /// nobody has subscribed.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ZipProgressEvent = (a, b) => { };
        /// <summary>
        /// The returned task completes after every subscriber has run. An exception from a handler
        /// faults it and shows up in the caller's Task.WhenAll wait.
        /// </summary>
        internal async Task ZipProgress(string fileName, long fileLength, long processed)
        {
            await Task.Factory.StartNew(()=>ZipProgressEvent(this, new ProgressEventArgs(fileName, fileLength, processed)));
        }
        internal async Task FileMissing(string fileName)
        {
            await Task.Factory.StartNew(() => ZipProgressEvent(this, new ProgressEventArgs(fileName, true)));
        }

    }
}
