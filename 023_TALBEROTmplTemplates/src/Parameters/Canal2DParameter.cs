/*
 * Holds a named 2D channel parameter and its channel kind. It raises PropertyChanged so bound
 * views follow edits.
 */
using System.ComponentModel;
using TALBERO.Base;
using TALBERO.Data;

namespace TALBERO.Tmpl.Templates.Parameters
{
	public class Canal2DParameter : INotifyPropertyChanged, IName
	{
		string name;
		Canal2DKind canal2DKind;

		public Canal2DParameter(string name, Canal2DKind kind)
		{
			this.Name = name;
			this.Canal2DKind = kind;
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				// Name raises a change only when the value differs. Setting the same name is
				// silent.
				if (value != name)
				{
					name = value;
					this.RaisePropertyChanged("Name");
				}
			}
		}

		public Canal2DKind Canal2DKind
		{
			get
			{
				return canal2DKind;
			}

			// This setter raises a change on every assignment, even when the kind is unchanged.
			set
			{
				canal2DKind = value;
				this.RaisePropertyChanged("Canal2DKind");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string name)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
    
	}
}
