/*
 * Provides an input binding that accepts only MultiKeyGesture gestures, and a Command collection
 * that can be looked up by name. The name indexer scans the items in insertion order, and
 * Contains(name) reuses it as a null test.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System;
using TALBERO.Base;

namespace TALBERO.WPF.CommandPattern
{
    public class MultiKeyBinding : InputBinding
    {
        [TypeConverter(typeof(MultiKeyGestureConverter))]
        public override InputGesture Gesture
        {
            get { return base.Gesture as MultiKeyGesture; }
            set
            {
                // Any other gesture type, null included, throws before base.Gesture changes.
                if (!(value is MultiKeyGesture))
                    throw new ArgumentException("value is not MultiKeyGesture", "value");
                base.Gesture = value;
            }
        }
    }

    public class CommandCollection : Collection<Command>
    {
        public CommandCollection()
        {
        }

        public Command this[string name]
        {
            get
            {
                // Null or empty names return null without scanning; with duplicate names the first
                // command added wins.
                if (string.IsNullOrEmpty(name))
                    return null;
                foreach (var command in this)
                {
                    if (name.Equals(command.Name))
                        return command;
                }
                return null;
            }
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }
    }
}
