/*
 * Static helpers write any object to an XML file with XmlSerializer and read one back as type T.
 * The optional extraTypes let the serializer handle derived types that the root type does not
 * reveal. Reading goes through an XmlReader whose settings come from CreateSafeSettings.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace TALBERO.Tmpl
{
	public static class XMLSerializeHelper
	{
		public static void Serialize(string fileName, object serializableObject)
		{
			using (TextWriter writer = new StreamWriter(fileName))
			{
				XmlSerializer serializer = new XmlSerializer(serializableObject.GetType());
				serializer.Serialize(writer, serializableObject);
			}
		}

		public static void Serialize(string fileName, object serializableObject, Type[] extraTypes)
		{
			using (TextWriter writer = new StreamWriter(fileName))
			{
				XmlSerializer serializer = new XmlSerializer(serializableObject.GetType(), extraTypes);
				serializer.Serialize(writer, serializableObject);
			}
		}

		public static T Deserialize<T>(string fileName) where T : class
		{
			using (TextReader reader = new StreamReader(fileName))
			using (XmlReader xmlReader = XmlReader.Create(reader, CreateSafeSettings()))
			{
				var serializer = new XmlSerializer(typeof(T));
				// The "as T" cast returns null instead of throwing when the root object is not a
				// T.
				return serializer.Deserialize(xmlReader) as T;
			}
		}

		public static T Deserialize<T>(string fileName, Type[] extraTypes) where T : class
		{
			using (TextReader reader = new StreamReader(fileName))
			using (XmlReader xmlReader = XmlReader.Create(reader, CreateSafeSettings()))
			{
				var serializer = new XmlSerializer(typeof(T), extraTypes);
				return serializer.Deserialize(xmlReader) as T;
			}
		}

		/// <summary>
		/// DTDs are ignored and no resolver is set, so the reader fetches no external entities or
		/// schemas while it parses a template file.
		/// </summary>
		static XmlReaderSettings CreateSafeSettings()
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			return settings;
		}
	}
}
