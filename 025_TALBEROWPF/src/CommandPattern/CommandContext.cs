using System;

namespace TALBERO.WPF.CommandPattern
{
    /// <summary>
    /// What a command runs on: the element it was invoked from and its parameter. Disposing the
    /// context drops both references; a disposed context cannot be executed.
    /// </summary>
    public class CommandContext : IDisposable
    {
        private bool disposed;

        public CommandContext()
        {
        }

        public CommandContext(object commandSource, object commandParameter)
        {
            CommandSource = commandSource;
            CommandParameter = commandParameter;
        }

        /// <summary>
        /// The element the command was invoked from. A routed core command (WrapperCommand) routes
        /// from it, so it must be an IInputElement there.
        /// </summary>
        public object CommandSource { get; set; }

        public object CommandParameter { get; set; }

        public bool IsDisposed
        {
            get { return disposed; }
        }

        public void Dispose()
        {
            CommandSource = null;
            CommandParameter = null;
            disposed = true;
        }
    }
}
