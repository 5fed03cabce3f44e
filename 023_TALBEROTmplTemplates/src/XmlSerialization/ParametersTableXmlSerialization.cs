/*
 * XML form of a ParametersTable, with its name, column names and rows converted one by one.
 * GetParametersTable rebuilds the table when the required fields are present. Rows that do not
 * rebuild are skipped, so one bad row does not lose the whole table.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using TALBERO.Tmpl.Templates.Parameters;
using TALBERO.Base;

namespace TALBERO.Tmpl.Templates.XmlSerialization
{
	public class ParametersTableXmlSerialization
	{
		/// <summary>
		/// The collection exists from construction, and Rows has only a getter. XmlSerializer fills
		/// this collection through the getter instead of assigning a new one.
		/// </summary>
		Collection<ParametersTableRowXmlSerialization> rows = new Collection<ParametersTableRowXmlSerialization>();

		public ParametersTableXmlSerialization()
		{
		}

		public ParametersTableXmlSerialization(ParametersTable parametersTable)
		{
			this.Name = parametersTable.Name;
			this.IDcolumn = parametersTable.IdColumn;
			this.ValueColumn = parametersTable.ValueColumn;
			this.UnitsColumn = parametersTable.UnitsColumn;
			this.DescriptionColumn = parametersTable.DescriptionColumn;

			foreach (var item in parametersTable.Rows)
			{
				this.Rows.Add(new ParametersTableRowXmlSerialization(item));
			}
		}

		public string Name { get; set; }

		public string IDcolumn { get; set; }

		public string ValueColumn { get; set; }

		public string UnitsColumn { get; set; }

		public string DescriptionColumn { get; set; }

		public Collection<ParametersTableRowXmlSerialization> Rows { get{ return rows; }}

		public ParametersTable GetParametersTable()
		{
			// Name, IDcolumn and ValueColumn are required, and any blank one gives null.
			// UnitsColumn and DescriptionColumn may be null and are copied as they are.
			if (!string.IsNullOrWhiteSpace(Name) && !string.IsNullOrWhiteSpace(IDcolumn) && !string.IsNullOrWhiteSpace(ValueColumn))
			{
				ParametersTable parametersTable = new ParametersTable();
				parametersTable.Name = Name;
				parametersTable.IdColumn = IDcolumn;
				parametersTable.ValueColumn = ValueColumn;
				parametersTable.UnitsColumn = UnitsColumn;
				parametersTable.DescriptionColumn = DescriptionColumn;

				foreach (var row in Rows)
				{
					ParametersTableRow parametersTablerow = row.GetParametersTableRow();
					// Rows that rebuild as null are skipped. The table keeps the remaining rows in
					// file order.
					if (parametersTablerow != null)
					{
						parametersTable.Rows.Add(parametersTablerow);
					}
				}

				return parametersTable;
			}

			return null;
		}	
	}
}
