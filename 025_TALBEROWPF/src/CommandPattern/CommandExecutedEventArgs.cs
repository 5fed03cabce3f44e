using System;

namespace TALBERO.WPF.CommandPattern
{
    /// <summary>
    /// Represents arguments of a command execution result event.
    /// </summary>
    public class CommandExecutedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandExecutedEventArgs"/> class.
        /// </summary>
        /// <param name="commandContext">The command context for the executed command.</param>
        public CommandExecutedEventArgs( CommandContext commandContext )
        {
            // Stored as given, with no null check. The setter is public, so the context can be
            // replaced after construction.
            this.CommandContext = commandContext;
        }

        /// <summary>
        /// Gets or sets the command context for the executed command.
        /// </summary>
        public CommandContext CommandContext { get; set; }
    }
}
