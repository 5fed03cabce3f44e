namespace TALBERO.Tmpl.Templates.XmlSerialization
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using TALBERO.Base;
    using TALBERO.Tmpl.Templates.Parameters;

    /// <summary>
    /// Класс сериализации набора шаблонов параметров замеров
    /// </summary>
    public class TemplatesXmlSerialization
    {
        private Collection<ParametersTemplateXmlSerialization> templates = new Collection<ParametersTemplateXmlSerialization>();

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public TemplatesXmlSerialization()
        {
        }

        /// <summary>
        /// Конструктор класса для сериализации шаблонов параметров
        /// </summary>
        public TemplatesXmlSerialization(IEnumerable<ParametersTemplate> sourceTemplates)
        {
            // Each template is wrapped in its own serialization object, and the source order is
            // kept.
            foreach (ParametersTemplate template in sourceTemplates)
            {
                templates.Add(new ParametersTemplateXmlSerialization(template));
            }
        }

        /// <summary>
        /// Преобразование сериализованного набора шаблонов в коллекцию шаблонов параметров
        /// </summary>
        /// <returns>Коллекция шаблонов параметров</returns>
        public UniqueNameCollection<ParametersTemplate> GetTemplates()
        {
            UniqueNameCollection<ParametersTemplate> result = new UniqueNameCollection<ParametersTemplate>();

            foreach (ParametersTemplateXmlSerialization templateXmlSerialization in templates)
            {
                // A template that fails to convert comes back as null and is skipped without
                // error.
                ParametersTemplate template = templateXmlSerialization.GetTemplate();

                // Если удалось получить шаблон
                if (template != null)
                {
                    // Duplicate names coming from the XML are renamed instead of rejected, so
                    // every loaded template fits into the unique-name collection.
                    string name = result.GenerateUniqueName(template.Name, "");
                    template.Name = name;

                    result.Add(template);
                }
            }

            return result;
        }

        /// <summary>
        /// Коллекция сериализованных шаблонов представления
        /// </summary>
        public Collection<ParametersTemplateXmlSerialization> Templates { get { return templates;  } }
    }
}
