using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;

namespace TALBERO.WPF.CommandPattern
{
    /// <summary>
    /// A gesture of several key chords pressed one after another, written as
    /// "Ctrl+K, Ctrl+C". Each chord must follow the previous one within a second; a wrong key
    /// starts the sequence over. Keys before the last chord are marked handled.
    /// </summary>
    [TypeConverter(typeof(MultiKeyGestureConverter))]
    public class MultiKeyGesture : KeyGesture
    {
        private static readonly TimeSpan maximumDelay = TimeSpan.FromSeconds(1);

        private readonly Key[] keys;
        private readonly ModifierKeys[] modifiers;
        private int currentIndex;
        private DateTime lastKeyPress;

        /// <summary>
        /// Parses chords separated by commas; each chord is modifiers and a key joined by "+".
        /// </summary>
        /// <exception cref="ArgumentException">The text holds no chord.</exception>
        /// <exception cref="NotSupportedException">A key or modifier name is unknown.</exception>
        public MultiKeyGesture(string gestures)
            : base(Key.None, ModifierKeys.None, gestures ?? string.Empty)
        {
            if (string.IsNullOrWhiteSpace(gestures))
                throw new ArgumentException("No key gesture given", "gestures");

            var keyConverter = new KeyConverter();
            var modifierKeysConverter = new ModifierKeysConverter();
            var keyList = new List<Key>();
            var modifierList = new List<ModifierKeys>();

            foreach (string chord in gestures.Split(','))
            {
                string trimmed = chord.Trim();
                int plus = trimmed.LastIndexOf('+');
                // A chord that ends with "+" means the plus key itself, as in "Ctrl++".
                if (plus == trimmed.Length - 1 && plus > 0)
                    plus = trimmed.LastIndexOf('+', plus - 1);

                string keyText = plus < 0 ? trimmed : trimmed.Substring(plus + 1);
                string modifiersText = plus < 0 ? string.Empty : trimmed.Substring(0, plus);

                keyList.Add((Key)keyConverter.ConvertFrom(null, CultureInfo.InvariantCulture, keyText));
                modifierList.Add(modifiersText.Length == 0
                    ? ModifierKeys.None
                    : (ModifierKeys)modifierKeysConverter.ConvertFrom(null, CultureInfo.InvariantCulture, modifiersText));
            }

            keys = keyList.ToArray();
            modifiers = modifierList.ToArray();
        }

        /// <summary>
        /// Number of chords in the gesture.
        /// </summary>
        public int Count
        {
            get { return keys.Length; }
        }

        public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
        {
            var args = inputEventArgs as KeyEventArgs;
            if (args == null)
                return false;

            Key key = args.Key == Key.System ? args.SystemKey : args.Key;
            if (IsModifierKey(key))
                return false;

            if (currentIndex != 0 && DateTime.Now - lastKeyPress > maximumDelay)
                currentIndex = 0;

            if (keys[currentIndex] != key || modifiers[currentIndex] != Keyboard.Modifiers)
            {
                currentIndex = 0;
                return false;
            }

            currentIndex++;
            lastKeyPress = DateTime.Now;

            if (currentIndex < keys.Length)
            {
                // The chord is part of this gesture, so no one else should act on it.
                args.Handled = true;
                return false;
            }

            currentIndex = 0;
            return true;
        }

        private static bool IsModifierKey(Key key)
        {
            return key == Key.LeftCtrl || key == Key.RightCtrl
                || key == Key.LeftAlt || key == Key.RightAlt
                || key == Key.LeftShift || key == Key.RightShift
                || key == Key.LWin || key == Key.RWin;
        }
    }
}
