using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

namespace TALBERO.WPF.CommandPattern
{
    /// <summary>
    /// Represents an framework command provided by Prism.Commands.WPF with attributes.
    /// </summary>
    public abstract class WrapperCommand : Command
    {
        // private instance fields
        private readonly RoutedCommand coreCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="WrapperCommand"/> class with a core command.
        /// </summary>
        /// <param name="coreCommand">The core command that will be executed by this command.</param>
        /// <param name="ownerType">The type that has registered the <see cref="WrapperCommand"/>.</param>
        /// <param name="description">The description of the command.</param>
        /// <exception cref="ArgumentNullException"><paramref name="coreCommand"/> is <see langword="null"/>.</exception>
        protected WrapperCommand( RoutedCommand coreCommand, Type ownerType, CommandDescription description )
            : base( CheckRoutedCommand( coreCommand ).Name, ownerType, description )
        {
            this.coreCommand = coreCommand;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WrapperCommand"/> class with a core command.
        /// </summary>
        /// <param name="coreCommand">The core command that will be executed by this command.</param>
        /// <param name="ownerType">The type that has registered the <see cref="WrapperCommand"/>.</param>
        /// <param name="description">The description of the command.</param>
        /// <exception cref="ArgumentNullException"><paramref name="coreCommand"/> is <see langword="null"/>.</exception>
        protected WrapperCommand( RoutedUICommand coreCommand, Type ownerType, CommandDescription description )
            : base( CheckRoutedUICommand( coreCommand ).Text, CheckRoutedUICommand( coreCommand ).Name, ownerType, description )
        {
            // Stored as RoutedCommand because RoutedUICommand derives from it, so CoreCommand
            // serves both constructors.
            this.coreCommand = coreCommand;
        }

        /// <summary>
        /// Runs inside the base-constructor argument list, so a null core command throws
        /// ArgumentNullException before its Name is read.
        /// </summary>
        [SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "Validated by precondition." )]
        private static RoutedCommand CheckRoutedCommand( RoutedCommand coreCommand )
        {
            if( coreCommand == null )
            {
                throw new ArgumentNullException( "coreCommand" );
            }

            return coreCommand;
        }

        /// <summary>
        /// Same check for the UI overload. It is called for both Text and Name, so either argument
        /// expression throws first on null.
        /// </summary>
        [SuppressMessage( "Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "False positive. Does not create a new instance." )]
        [SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "Validated by precondition." )]
        private static RoutedUICommand CheckRoutedUICommand( RoutedUICommand coreCommand )
        {
            if( coreCommand == null )
            {
                throw new ArgumentNullException( "coreCommand" );
            }

            return coreCommand;
        }

        /// <summary>
        /// Gets the core command that will be executed by this command.
        /// </summary>
        public RoutedCommand CoreCommand
        {
            get { return coreCommand; }
        }

        /// <summary>
        /// Determines whether the <see cref="WrapperCommand"/> can execute in its current state.
        /// </summary>
        /// <param name="commandContext">The command context <see cref="CommandContext"/> that is used by the command.</param>
        /// <returns>If this command can be executed, <c>true</c>; otherwise, <c>false</c>.</returns>
        protected override bool OnCanExecute( CommandContext commandContext )
        {
            // A routed command needs an input element to route from. A source that is not an
            // IInputElement makes this command unavailable.
            var target = commandContext.CommandSource as IInputElement;
            if( target == null )
                return false;

            // Routing starts at the source element, so CanExecute handlers on it and its ancestors
            // decide the result.
            return coreCommand.CanExecute( commandContext.CommandParameter, target );
        }

        /// <summary>
        /// Executes a <see cref="WrapperCommand"/> on the current command target.
        /// </summary>
        /// <param name="commandContext">The command context <see cref="CommandContext"/> that is used by the command.</param>
        protected override void OnExecute( CommandContext commandContext )
        {
            // Mirrors OnCanExecute: without an input element to route from, execution is skipped
            // silently.
            var target = commandContext.CommandSource as IInputElement;
            if( target == null )
                return;
            
            coreCommand.Execute( commandContext.CommandParameter, target );
        }
    }
}
