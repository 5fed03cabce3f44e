/*
 * Keeps the application's parameter templates in one static collection. It reads that collection
 * from an XML file in the settings directory, writes it back, and filters it by file format.
 * Load() replaces the collection's contents only after Load(path) has read a file successfully,
 * and Save() writes the same collection back. Both paths build the XML through
 * TemplatesXmlSerialization and pass the same list of Canal2DKind classes to the serializer, so
 * reading and writing share one type list. View models add to and remove from Templates directly,
 * so Save persists their edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TALBERO.Base;
using TALBERO.Data;
using TALBERO.Tmpl.Templates.Parameters;
using XmlSerialization = TALBERO.Tmpl.Templates.XmlSerialization;

namespace TALBERO.Tmpl.Templates
{
    public static class FormatTemplates
    {
        #region Fields

        private static string fileName = TemplateResource.TemplatesXmlFileName;

        private static readonly UniqueNameCollection<ParametersTemplate> templates = new UniqueNameCollection<ParametersTemplate>();

        #endregion

        #region Public

        public static UniqueNameCollection<ParametersTemplate> Templates
        {
            get { return templates; }
        }

        /// <summary>
        /// A null or empty format returns the shared collection itself, not a copy. Otherwise a new
        /// collection holds each template whose FileFormat equals format exactly or is null or
        /// empty. For example, for "LAS", templates with "LAS" and "" are kept and "DLIS" is
        /// dropped.
        /// </summary>
        public static UniqueNameCollection<ParametersTemplate> GetTemplatesByFormat(string format)
        {
            UniqueNameCollection<ParametersTemplate> templates = Templates;
            if (string.IsNullOrEmpty(format))
                return templates;

            var chosenTemplates = new UniqueNameCollection<ParametersTemplate>();
            foreach (ParametersTemplate template in templates)
            {
                if (template.FileFormat == format || string.IsNullOrEmpty(template.FileFormat))
                {
                    chosenTemplates.Add(template);
                }
            }
            return chosenTemplates;
        }


        public static void Load()
        {
            string filePath = Path.Combine(ApplicationExt.SettingsDirectory, fileName);
            if (FileExt.Exists(filePath))
            {
                UniqueNameCollection<ParametersTemplate> templatesInFile = Load(filePath);
                if (templatesInFile != null)
                {
                    // Cleared only after a successful read, so a missing or unreadable file leaves
                    // the current templates as they were.
                    Templates.Clear();
                    templatesInFile.Copy(Templates);
                }
            }
        }

        public static UniqueNameCollection<ParametersTemplate> Load(string filePath)
        {
            try
            {
                var templatesXmlSer = XMLSerializeHelper.Deserialize<XmlSerialization.TemplatesXmlSerialization>(filePath, GetCanal2DKindTypes());
                return templatesXmlSer.GetTemplates();
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
            return null;
        }

        public static void Save()
        {
            string filePath = Path.Combine(ApplicationExt.SettingsDirectory, fileName);
            Save(filePath, Templates);
        }

        public static bool Save(string filePath, IEnumerable<ParametersTemplate> templates)
        {
            try
            {
                XMLSerializeHelper.Serialize(filePath, new XmlSerialization.TemplatesXmlSerialization(templates), GetCanal2DKindTypes());
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                return false;
            }
            return true;
        }

        #endregion

        #region Private

        private static Type[] GetCanal2DKindTypes()
        {
            var types = TALBERO.Base.ClassStaticProvider<Canal2DKind>.Manager.Classes.ToList();
            return types.ToArray();
        }

        #endregion
    }
}
