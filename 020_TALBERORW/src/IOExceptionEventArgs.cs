using System;

namespace TALBERO.RW
{
    /// <summary>
    /// Provides data for the <see cref="LoadProcessor.WriteProtocolErrorEvent"/>
    /// event.
    /// </summary>
    public class IOExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IOExceptionEventArgs"/> class.
        /// </summary>
        internal IOExceptionEventArgs(string fileName, Exception exception)
        {
            // This also carries exceptions that are not I/O ones: WriteProtocol passes on any
            // exception it catches.
            FileName = fileName;
            Exception = exception;
        }

        /// <summary>
        /// The full path to the file for which the event was generated.
        /// </summary>
        public string FileName
        {
            get;
            private set;
        }

        /// <summary>
        /// Exception object associated with a problem that occurs during file save or open operation.
        /// </summary>
        public Exception Exception
        {
            get;
            private set;
        }
    }
}
