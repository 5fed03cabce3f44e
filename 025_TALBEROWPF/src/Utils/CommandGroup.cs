/*
 * Named groups of Command objects, each with a header, kept in an ObservableCollection so bound
 * views see additions. TargetTypeCommandGroup ties a group to a type and can check whether another
 * type is compatible with it. The static helpers return the first group that matches by name, or
 * by name and exact target type. Both collection classes are plain ObservableCollection types that
 * can be used as bindable lists of groups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TALBERO.WPF.CommandPattern;

namespace TALBERO.WPF.Utils
{
    public class CommandGroup
    {
        private string commandsName;
        
        private string commandsHeader;

        private ObservableCollection<Command> dynamicCommands;

        public CommandGroup(string name, string header)
        {
            Name = name;
            Header = header;
            dynamicCommands = new ObservableCollection<Command>();
        }

        public string Name { get { return commandsName; } protected set { commandsName = value; } }

        public string Header { get { return commandsHeader; } protected set { commandsHeader = value; } }

        public ObservableCollection<Command> Commands { get { return dynamicCommands; } protected set { dynamicCommands = value; } }

        public bool IsEmpty { get { return !Commands.Any(); } }

        /// <summary>
        /// Returns true if at least one command was added, and false for a null list or when every
        /// command is already present. Duplicates are found with Contains, so existing {A} plus [A,
        /// B] adds only B and returns true. Because each check runs after earlier additions, [B, B]
        /// adds B once.
        /// </summary>
        public bool AddCommands(IList<Command> items)
        {
            if (items == null)
                return false;
            bool result = false;
            // Recreates the collection if a subclass has set it to null through the protected
            // setter.
            if (Commands == null)
                Commands = new ObservableCollection<Command>();
            for (int i = 0; i < items.Count; i++)
            {
                if (!Commands.Contains(items[i]))
                {
                    AddCommand(items[i]);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// AddCommands adds through this virtual method, so an override also controls bulk
        /// additions.
        /// </summary>
        public virtual void AddCommand(Command item)
        {
            Commands.Add(item);
        }

        /// <summary>
        /// Returns the first group whose Name equals the given name, or null if none does; the list
        /// itself must not be null.
        /// </summary>
        public static CommandGroup FindCommandGroup(IList<CommandGroup> list, string name)
        {
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j].Name == name)
                    return list[j];
            }
            return null;
        }
    }

    public class TargetTypeCommandGroup : CommandGroup
    {
        private Type type;

        public TargetTypeCommandGroup(string name, string header, Type targetType)
            : base(name, header)
        {
            TargetType = targetType;
        }

        /// <summary>
        /// Target command type
        /// </summary>
        public Type TargetType { get { return type; } protected set { type = value; } }

        /// <summary>
        /// A null type is never compatible, and a group with no TargetType accepts any type.
        /// Otherwise the type must equal TargetType or derive from it; IsSubclassOf does not count
        /// implementing an interface, so an interface TargetType matches only itself.
        /// </summary>
        public bool IsCompatible(Type checkedType)
        {
            if (checkedType == null)
                return false;

            if(TargetType == null)
                return true;

            return checkedType == TargetType || checkedType.IsSubclassOf(TargetType);
        }

        /// <summary>
        /// Requires an exact TargetType match, unlike IsCompatible, so a group for a base type is
        /// not returned for a derived type. Null entries are skipped.
        /// </summary>
        public static TargetTypeCommandGroup FindCommandGroup(TargetTypeCommandGroupCollection groupCollection, string name, Type targetType)
        {
            foreach (TargetTypeCommandGroup group in groupCollection)
            {
                if(group != null && group.Name == name && group.TargetType == targetType)
                    return group;
            }
            return null;
        }
    }

    public class TargetTypeCommandGroupCollection : ObservableCollection<TargetTypeCommandGroup>
    {
    }

    public class CommandGroupCollection : ObservableCollection<CommandGroup>
    {
    }
}
