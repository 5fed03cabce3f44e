/*
 * Pairs a named file element with a parameters model. Assigning an info table links the table to
 * that model and registers the table with it.
 */
using System.Xml.Serialization;


namespace TALBERO.Reading.ParametersLoad
{
	public class ElementViewModel : FileElementViewModel
	{
		private ParamsViewModel selectedParameters;
		private TableViewModel infoTable;

		public ElementViewModel(string name, ParamsViewModel parameters) :
			base(name)
		{
			selectedParameters = parameters;	
		}

		public TableViewModel InfoTable
		{
			get { return infoTable; }
			set 
			{
				infoTable = value;
				// Assigning null only clears the field; a table set earlier stays registered with
				// the parameters model.
				if (infoTable != null)
				{
					infoTable.SelectedParameters = selectedParameters;
					selectedParameters.AddTable(infoTable);
				}

			}
		}

		public ParamsViewModel SelectedParameters
		{
			get { return selectedParameters; }
		}


	}
}
