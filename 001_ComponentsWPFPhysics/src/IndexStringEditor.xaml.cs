using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using Physics.Formatting;

namespace Components.WPF.Physics
{
	/// <summary>
	/// Interaction logic for IndexStringEditor.xaml
	/// </summary>
	public partial class IndexStringEditor : UserControl, INotifyPropertyChanged
	{
		#region Data members

		/// <summary>
		///		0 - Not indexing.
		///		>0 - Text after superscript.
		///		&lt;0 - Text after subscript.
		/// </summary>
		protected internal int indexing = 0;

		protected internal string stringvalue;

		protected internal string formattedvalue;

		protected internal string displayedvalue;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="IndexStringEditor"/> class.
		/// </summary>
		public IndexStringEditor()
		{
			InitializeComponent();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the string value.
		/// <remarks>
		///		This value uses ASCII representation of special symbols.
		/// </remarks>
		/// </summary>
		public string StringValue
		{
			get { return GetStringValue(); }
			set { SetStringValue(value); }
		}

		/// <summary>
		/// Gets or sets the formatted value.
		/// </summary>
		public string FormattedValue
		{
			get { return GetFormattedValue(); }
			set { SetFormattedValue(value); }
		}

		/// <summary>
		/// Gets or sets the displayed value.
		/// </summary>
		public string DisplayedValue
		{
			get { return GetDisplayedValue(); }
			set { SetDisplayedValue(value); }
		}

		/// <summary>
		/// Gets the text box used for editing.
		/// </summary>
		public TextBox TextBoxValue
		{
			get { return textBoxValue; }
		}

		/// <summary>
		///		Sets the string value. String is in its ASCII representation.
		/// </summary>
		/// <param name="value"></param>
		protected virtual void SetStringValue(string value)
		{
			// Setting the same value again raises no change notifications.
			if (value == stringvalue)
			{
				return;
			}

			// Set also formatted (indexed) value.
			formattedvalue = Formatter.ToScripted(value);

			// Set also displayed value.
			displayedvalue = formattedvalue;

			stringvalue = value;
			ValueChanged();
		}

		void ValueChanged()
		{
			OnPropertyChanged("StringValue");
			OnPropertyChanged("FormattedValue");
			OnPropertyChanged("DisplayedValue");
		}

		protected virtual string GetStringValue()
		{
			return stringvalue;
		}

		protected virtual void SetFormattedValue(string value)
		{
			if (value == formattedvalue)
			{
				return;
			}

			// Set also string value.
			stringvalue = Formatter.FromScripted(value);

			formattedvalue = value;
			displayedvalue = value;
			ValueChanged();
		}

		protected virtual string GetFormattedValue()
		{
			return formattedvalue;
		}

		protected virtual void SetDisplayedValue(string value)
		{
			// Only the field is updated and no notification is raised, so the binding is not
			// refreshed.
			displayedvalue = value;
		}

		protected virtual string GetDisplayedValue()
		{
			return displayedvalue;
		}

		#endregion

		#region Events

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// The control binds to itself, so DisplayedValue in the XAML resolves against this
			// instance.
			this.DataContext = this;
		}

		protected virtual void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

		/// <summary>
		/// Occurs when any property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		private void textBoxValue_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			string text = e.Text;
			int length = text.Length;

			// Keystroke is a script symbol.
			if (length == 1)
			{
				char c = text[0];
				
				// A script-selecting symbol only switches the mode and is never typed, because the
				// input is marked handled.
				int scriptselection = Formatter.IsScriptSymbol(c);

				if (scriptselection != 0)
				{
					indexing = scriptselection;
					e.Handled = true;

					return;
				}

				// Swith off indexing if needed.
				if (!Formatter.CanBeScripted(c))
				{
					indexing = 0;
				}
			}
		}

		private void textBoxValue_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.Key)
			{
				case Key.Back:
				case Key.Space:
				case Key.Left:
				case Key.Up:
				case Key.Right:
				case Key.Down:

					// Switch off indexing.
					indexing = 0;
					break;
			}
		}

		private void textBoxValue_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				// Programmatic updates set FormattedValue first, so the box text already matches
				// and the change is ignored here, which avoids re-entering InsertCharacter.
				if (textBoxValue.Text == FormattedValue)
				{
					return;
				}

				foreach (var change in e.Changes)
				{
					// No change to formatted value.
					int caretindex = textBoxValue.CaretIndex;
					bool valuechanged = false;

					// Single character is inserted.
					if ((change.AddedLength == 1) && (change.RemovedLength == 0))
					{
						int pos = change.Offset;
						// A single added character is read back from the box and re-inserted into
						// FormattedValue, scripted if needed.
						char c = textBoxValue.Text[pos];

						// Star converted to space
						if (c == '*')
						{
							c = ' ';
						}

						InsertCharacter(pos, c);
						valuechanged = true;
					}
					else if ((change.RemovedLength > 0) || (change.AddedLength > 1))
					{
						// Text pasted
						FormattedValue = textBoxValue.Text;
						valuechanged = true;
					}

					if (valuechanged)
					{
						// Retrieve original caret index.
						textBoxValue.CaretIndex = caretindex;
					}
				}
			}
			catch (Exception)
			{
				// Handle access errors.
			}
		}

		#endregion

		#region Help methods

		void InsertCharacter(int index, char c)
		{
			int scriptselection = 0;
			string formatted = FormattedValue ?? string.Empty;

			// Use indexing
			if (indexing != 0)
			{
				scriptselection = indexing;
			}
			// No indexing but character before is scripted. Item have to be continued.
			else if ((index > 0) && (Formatter.IsScript(formatted[index - 1]) != 0))
			{
				scriptselection = Formatter.IsScript(formatted[index - 1]);
			}

			// Should character be scripted?
			if (scriptselection != 0)
			{
				c = Formatter.ToScript(c, scriptselection);
			}

			FormattedValue = formatted.Insert(index, c.ToString());
		}

		#endregion
	}
}
