namespace TALBERO.Base
{
    /// <summary>
    /// The interface for a <see cref="ProcessStatus"/> class.
    /// </summary>
    public interface IProcessStatusProvider
    {
        /// <summary>
        /// Gets the status of running process.
        /// </summary>
        ProcessStatus Status
        {
            // Gives callers access to progress and cancellation of the running operation.
            get;
        }
    }
}
