/*
 * Carries one status update: label text, a progress-bar flag, and optional file name, size and
 * bytes-sent values. Each optional value has an Update property that reports whether it was set. A
 * consumer should check UpdateFileSize or UpdateBytesSent before reading FileSize or BytesSent,
 * because their getters read .Value and throw InvalidOperationException when the field is null.
 * The two-argument constructor leaves all three file fields null.
 */
using System;
using System.IO;

namespace SelviZa.Data.Data
{
    public class StatusData
    {
        private string statusLabel;

        private string fileName;

        private long? fileSize;

        private long? bytesSent;

        private Boolean updateProgressBar;

        public StatusData(string statusText, Boolean updateProgressBar)
        {
            statusLabel = statusText;

            this.updateProgressBar = updateProgressBar;
        }

        /// <summary>
        /// bytesSent arrives as int? and widens into the long? field. A null or empty fileName
        /// leaves the field null, so UpdateFileName is false.
        /// </summary>
        public StatusData(string statusText, Boolean updateProgressBar, string fileName, long? fileSize, int? bytesSent)
        {
            statusLabel = statusText;

            this.fileSize = fileSize;

            this.bytesSent = bytesSent;

            this.updateProgressBar = updateProgressBar;

            if (fileName != null && fileName.Length > 0)
            {
                // Path.GetFileName drops any directory part, so "C:\out\a.txt" becomes "a.txt"; if
                // it throws, the whole string is kept as given.
                try
                {
                    this.fileName = Path.GetFileName(fileName);
                }
                catch
                {
                    this.fileName = fileName;
                }
            }
        }

        public string StatusLabelText
        {
            get
            {
                return statusLabel;
            }
            set
            {
                statusLabel = value;
            }
        }

        /// <summary>
        /// True for any non-null label, including an empty string; only null means no label update.
        /// </summary>
        public Boolean UpdateStatusLabel
        {
            get
            {
                return (statusLabel != null);
            }
        }

        public Boolean UpdateProgressBar
        {
            get
            {
                return updateProgressBar;
            }
            set
            {
                updateProgressBar = value;
            }
        }

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        public long FileSize
        {
            get
            {
                return fileSize.Value;
            }
            set
            {
                fileSize = value;
            }
        }

        public long BytesSent
        {
            get
            {
                return bytesSent.Value;
            }
            set
            {
                bytesSent = value;
            }
        }

        public Boolean UpdateFileName
        {
            get
            {
                return fileName != null;
            }
        }

        public Boolean UpdateFileSize
        {
            get
            {
                return fileSize != null;
            }
        }

        public Boolean UpdateBytesSent
        {
            get
            {
                return bytesSent != null;
            }
        }
    }
}
