/*
 * Carries a Command together with the CommandContext it runs in. The constructor rejects a null
 * for either one, and neither can be changed afterwards, so handlers can read both properties
 * without checking for null.
 */
using System;

namespace TALBERO.WPF.CommandPattern
{
   public class CommandContextEventArgs : EventArgs
   {
      private readonly Command command;
      private readonly CommandContext commandContext;

      public CommandContextEventArgs(Command command, CommandContext commandContext)
      {
         if (command == null)
            throw new ArgumentNullException("command");

         if (commandContext == null)
            throw new ArgumentNullException("commandContext");

         this.command = command;
         this.commandContext = commandContext;
      }

      public Command Command
      {
         get { return command; }
      }

      public CommandContext CommandContext
      {
         get { return commandContext; }
      }
   }
}
