using System;

namespace TALBERO.Base
{
    /// <summary>
    /// Исключающая ситуацию прервыания выполнения в LongProcess'е.
    /// </summary>
    public class CancelLongProcessException : Exception
    {
        /// <summary>
        /// Thrown by LongProcess.RaiseCancelException; Run catches it and returns false.
        /// </summary>
        public CancelLongProcessException() { }
    }
}
