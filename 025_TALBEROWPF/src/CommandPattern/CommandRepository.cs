using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace TALBERO.WPF.CommandPattern
{
    /// <summary>
    /// Holds every Command created in the program, and the windows (targets) in which their key
    /// gestures run them.
    /// </summary>
    public static class CommandRepository
    {
        private static readonly CommandCollection commands = new CommandCollection();

        /// <summary>
        /// A snapshot of the registered commands.
        /// </summary>
        public static Command[] Commands
        {
            get
            {
                lock (commands)
                {
                    return commands.ToArray();
                }
            }
        }

        internal static void Register(Command command)
        {
            lock (commands)
            {
                commands.Add(command);
            }
        }

        /// <summary>
        /// Makes the window a command target: a key press in it that matches a registered
        /// command's gesture runs that command, with the focused element as CommandSource. Adding
        /// the same window twice has no further effect.
        /// </summary>
        public static void AddTarget(Window target)
        {
            if (target == null)
                throw new ArgumentNullException("target");

            target.KeyDown -= OnTargetKeyDown;
            target.KeyDown += OnTargetKeyDown;
        }

        private static void OnTargetKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled)
                return;

            foreach (Command command in Commands)
            {
                if (!command.HasInputGestures)
                    continue;

                foreach (InputGesture gesture in command.InputGestures)
                {
                    if (gesture.Matches(sender, e))
                    {
                        using (var context = new CommandContext(Keyboard.FocusedElement ?? sender as IInputElement, null))
                        {
                            e.Handled = command.Execute(context);
                        }
                        return;
                    }
                }
            }
        }
    }
}
