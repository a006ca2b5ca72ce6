using System;

namespace SelviZa.Utilities
{
    /// <summary>
    /// A message from RMLive; the receiver may replace the text with the part it shows.
    /// </summary>
    public class RMLiveMessageEventArgs : EventArgs
    {
        public RMLiveMessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }

    public class RMLiveRunMessageBoxnEventArgs : EventArgs
    {
        string message;

        public RMLiveRunMessageBoxnEventArgs(string message)
        {
            this.message = message;
        }

        public string Message
        {
            get { return message; }
        }
    }
}
