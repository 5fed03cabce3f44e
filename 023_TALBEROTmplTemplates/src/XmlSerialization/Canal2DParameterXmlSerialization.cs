/*
 * Flat XML form of a Canal2DParameter, with the name and kind copied out. GetCanal2DParameter
 * rebuilds a parameter, or returns null when the data is incomplete.
 */
using System.Xml.Serialization;
using TALBERO.Data;
using TALBERO.Tmpl.Templates.Parameters;

namespace TALBERO.Tmpl.Templates.XmlSerialization
{
	public class Canal2DParameterXmlSerialization
	{
		public Canal2DParameterXmlSerialization()
		{
		}

		public Canal2DParameterXmlSerialization(Canal2DParameter canal2DParameter)
		{
			this.Name = canal2DParameter.Name;
			this.Canal2DKind = canal2DParameter.Canal2DKind;
		}

		public string Name { get; set; }

		public Canal2DKind Canal2DKind { get; set; }

		public Canal2DParameter GetCanal2DParameter()
		{
			// A missing kind or a blank name gives null, and callers drop that entry instead of
			// failing.
			if (this.Canal2DKind != null
					&& !string.IsNullOrWhiteSpace(this.Name))
			{
				return new Canal2DParameter(this.Name, this.Canal2DKind);
			}

			return null;
		}
	}
}
