using System;
using System.Windows.Input;

namespace TALBERO.WPF.CommandPattern
{
    /// <summary>
    /// A named command of the program. It runs through Execute(CommandContext), and only when
    /// OnCanExecute allows it. It is also an ICommand, so it can be bound to a button or an input
    /// binding: the command parameter then becomes the context's CommandParameter and the focused
    /// element its CommandSource. Every command is registered in CommandRepository when created.
    /// </summary>
    public abstract class Command : ICommand
    {
        private readonly string text;
        private readonly string name;
        private readonly Type ownerType;
        private readonly CommandDescription description;
        private InputGestureCollection inputGestures;

        /// <summary>
        /// The text shown for the command is the description's text, or the name when there is no
        /// description.
        /// </summary>
        protected Command(string name, Type ownerType, CommandDescription description)
            : this(null, name, ownerType, description)
        {
        }

        protected Command(string text, string name, Type ownerType, CommandDescription description)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("name is null or empty", "name");
            if (ownerType == null)
                throw new ArgumentNullException("ownerType");

            this.text = text;
            this.name = name;
            this.ownerType = ownerType;
            this.description = description;

            CommandRepository.Register(this);
        }

        public string Name
        {
            get { return name; }
        }

        public string Text
        {
            get
            {
                if (!string.IsNullOrEmpty(text))
                    return text;
                if (description != null && !string.IsNullOrEmpty(description.Text))
                    return description.Text;
                return name;
            }
        }

        public Type OwnerType
        {
            get { return ownerType; }
        }

        public CommandDescription Description
        {
            get { return description; }
        }

        /// <summary>
        /// Key gestures that run the command in every window given to CommandRepository.AddTarget.
        /// Created on first use.
        /// </summary>
        public InputGestureCollection InputGestures
        {
            get
            {
                if (inputGestures == null)
                    inputGestures = new InputGestureCollection();
                return inputGestures;
            }
        }

        internal bool HasInputGestures
        {
            get { return inputGestures != null && inputGestures.Count > 0; }
        }

        /// <summary>
        /// Raised before OnExecute, only when the command is allowed to run.
        /// </summary>
        public event EventHandler<CommandContextEventArgs> Executing;

        /// <summary>
        /// Raised after OnExecute has returned.
        /// </summary>
        public event EventHandler<CommandExecutedEventArgs> Executed;

        public bool CanExecute(CommandContext commandContext)
        {
            if (commandContext == null)
                throw new ArgumentNullException("commandContext");
            if (commandContext.IsDisposed)
                throw new ObjectDisposedException("commandContext");

            return OnCanExecute(commandContext);
        }

        /// <summary>
        /// Runs OnExecute when OnCanExecute allows it. Returns false, and does nothing, otherwise.
        /// </summary>
        public bool Execute(CommandContext commandContext)
        {
            if (!CanExecute(commandContext))
                return false;

            EventHandler<CommandContextEventArgs> executing = Executing;
            if (executing != null)
                executing(this, new CommandContextEventArgs(this, commandContext));

            OnExecute(commandContext);

            EventHandler<CommandExecutedEventArgs> executed = Executed;
            if (executed != null)
                executed(this, new CommandExecutedEventArgs(commandContext));

            return true;
        }

        /// <summary>
        /// By default a command can always run.
        /// </summary>
        protected virtual bool OnCanExecute(CommandContext commandContext)
        {
            return true;
        }

        protected abstract void OnExecute(CommandContext commandContext);

        public override string ToString()
        {
            return Text;
        }

        #region ICommand Members

        // CommandManager is touched only when a WPF element subscribes, so a command can be created
        // and executed without WPF loaded.
        event EventHandler ICommand.CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        bool ICommand.CanExecute(object parameter)
        {
            using (CommandContext commandContext = CreateContext(parameter))
            {
                return CanExecute(commandContext);
            }
        }

        void ICommand.Execute(object parameter)
        {
            using (CommandContext commandContext = CreateContext(parameter))
            {
                Execute(commandContext);
            }
        }

        private static CommandContext CreateContext(object parameter)
        {
            return new CommandContext(Keyboard.FocusedElement, parameter);
        }

        #endregion
    }
}
