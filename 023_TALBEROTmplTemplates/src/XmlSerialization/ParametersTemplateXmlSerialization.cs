/*
 * XML form of a whole ParametersTemplate. The constructor copies the name, file format and the two
 * parameter names, and converts each 2D parameter and table into its own serializable form.
 * GetTemplate reverses this and drops any child entry that rebuilds as null. The two collections
 * have getters only, so XmlSerializer fills the collections it finds instead of replacing them.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using TALBERO.Tmpl.Templates.Parameters;

namespace TALBERO.Tmpl.Templates.XmlSerialization
{
	public class ParametersTemplateXmlSerialization
	{
		readonly Collection<Canal2DParameterXmlSerialization> canal2DParameters = new Collection<Canal2DParameterXmlSerialization>();
		readonly Collection<ParametersTableXmlSerialization> parametersTables = new Collection<ParametersTableXmlSerialization>();

		public ParametersTemplateXmlSerialization()
		{
		}

		public ParametersTemplateXmlSerialization(ParametersTemplate template)
		{
			this.Name = template.Name;
			this.FileFormat = template.FileFormat;

			foreach (var item in template.Canal2DParameters)
			{
				this.Canal2DParameters.Add(new Canal2DParameterXmlSerialization(item));
			}

			foreach (var item in template.ParametersTables)
			{
				this.ParametersTables.Add(new ParametersTableXmlSerialization(item));
			}

			this.CalibrationParameterName = template.CalibrationParameterName;
			this.WellParameterName = template.WellParameterName;
		}

		public string Name { get; set; }

		public string FileFormat { get; set; }

		public string CalibrationParameterName { get; set; }

		public string WellParameterName { get; set; }

		public Collection<Canal2DParameterXmlSerialization> Canal2DParameters => canal2DParameters;

		public Collection<ParametersTableXmlSerialization> ParametersTables => parametersTables;

		/// <summary>
		/// A template is always returned, even when Name is null or blank. Only child entries are
		/// checked.
		/// </summary>
		public ParametersTemplate GetTemplate()
		{
			var template = new ParametersTemplate(Name);
			template.FileFormat = FileFormat;
			foreach (var item in Canal2DParameters)
			{
				Canal2DParameter param = item.GetCanal2DParameter();
				if (param != null)
				{
					// Invalid 2D parameters are left out silently.
					template.Canal2DParameters.Add(param);
				}
			}

			foreach (var item in ParametersTables)
			{
				ParametersTable param = item.GetParametersTable();
				if (param != null)
				{
					// A table that lacks a name, ID column or value column is left out silently.
					template.ParametersTables.Add(param);
				}
			}

			// The calibration and well parameter names are copied as plain strings. Nothing here
			// checks them against the rebuilt children.
			template.CalibrationParameterName = CalibrationParameterName;
			template.WellParameterName = WellParameterName;

			return template;
		}
	}
}
