using System;

namespace TALBERO.WPF.CommandPattern
{
    /// <summary>
    /// Represents a command with no action.
    /// </summary>
    internal abstract class CommandContract : Command
    {
        #region CTor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandContract"/> class with the given name.
        /// </summary>
        /// <param name="name">The name of the command.</param>
        /// <param name="ownerType">The type of that contains executed command.</param>
        /// <param name="description">The description of the command.</param>
        protected CommandContract( string name, Type ownerType, CommandDescription description )
            : base( name, ownerType, description )
        {
        }

        #endregion

        /// <summary>
        /// Executes a command with no action.
        /// </summary>
        /// <param name="commandContext">The command context <see cref="CommandContext"/> that is used by the command.</param>
        protected override void OnExecute( CommandContext commandContext )
        {
        }
    }
}
