/*
 * Holds one named template: its file format, its 2-D channel parameters kept by name, its
 * parameter tables, and the calibration and well parameter names. Name and FileFormat raise
 * PropertyChanged only when the value actually changes, while the two parameter-name properties
 * raise nothing. The copy constructor builds new channel parameters and new tables, so the copy
 * can be edited apart from its source.
 */
using System.ComponentModel;
using TALBERO.Base;
using TALBERO.Data;

namespace TALBERO.Tmpl.Templates.Parameters
{
    public class ParametersTemplate : INotifyPropertyChanged, IName
    {
        private string name;

        /// <summary>
        /// Starts empty, so a new template counts as format-neutral and GetTemplatesByFormat
        /// returns it for every format.
        /// </summary>
        private string fileFormat = "";

        private readonly UniqueNameCollection<Canal2DParameter> canal2DParameters = new UniqueNameCollection<Canal2DParameter>();

        private readonly UniqueNameCollection<ParametersTable> parametersTables = new UniqueNameCollection<ParametersTable>();

        public ParametersTemplate()
        {
		
        }	

        public ParametersTemplate(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Each channel parameter is rebuilt with a cloned kind, and each table through its own
        /// copy constructor. PropertyChanged subscribers are not carried over to the copy.
        /// </summary>
        public ParametersTemplate(ParametersTemplate sourceTemplate)
        {
            Name = sourceTemplate.Name;
            FileFormat = sourceTemplate.FileFormat;
            foreach (Canal2DParameter sourceCanalParam in sourceTemplate.Canal2DParameters)
            {
                Canal2DParameters.Add(new Canal2DParameter(sourceCanalParam.Name, sourceCanalParam.Canal2DKind.Clone()));
            }
            foreach (ParametersTable sourceParametersTable in sourceTemplate.ParametersTables)
            {
                ParametersTables.Add(new ParametersTable(sourceParametersTable));
            }
            CalibrationParameterName = sourceTemplate.CalibrationParameterName;
            WellParameterName = sourceTemplate.WellParameterName;
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public string FileFormat
        {

            get { return fileFormat; }
            set
            {
                if (fileFormat != value)
                {
                    fileFormat = value;
                    RaisePropertyChanged("FileFormat");
                }
            }
        }

        public string CalibrationParameterName { get; set; }

        public string WellParameterName { get; set; }	
		
        public UniqueNameCollection<Canal2DParameter> Canal2DParameters
        {
            get { return canal2DParameters; }
        }

        public UniqueNameCollection<ParametersTable> ParametersTables
        {
            get { return parametersTables; }
        }

        /// <summary>
        /// Looks up the channel parameter whose name equals mnemonics and returns its kind, or null
        /// when no parameter has that name.
        /// </summary>
        public Canal2DKind GetCanalKind(string mnemonics)
        {
            Canal2DParameter findCanalKind = Canal2DParameters.FindByName(mnemonics);
            if (findCanalKind != null)
            {
                return findCanalKind.Canal2DKind;
            }
            return null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
