using System;

namespace DORTADOR.A2.CommonLibrary.Utility
{
    /// <summary>
    /// A progress report: bytes moved so far of the whole.
    /// </summary>
    public class ProgressStreamReportEventArgs : EventArgs
    {
        public ProgressStreamReportEventArgs(long totalTransferred, long totalSize)
        {
            TotalTransferred = totalTransferred;
            TotalSize = totalSize;
        }

        public long TotalTransferred { get; private set; }

        public long TotalSize { get; private set; }
    }
}
