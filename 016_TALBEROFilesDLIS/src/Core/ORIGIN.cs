using System.Globalization;

namespace TALBERO.Files.DLIS.Core
{
    public class ORIGIN
    {
        private OBNAME objname = new OBNAME();
        internal OBNAME Objname
        {
            get
            {
                return objname;
            }
        }
        public string Name
        {
            get
            {
                return objname.Origin.Value.ToString(CultureInfo.CurrentCulture);
            }
        }
        /// <summary>
        /// Описательное поле, уникальным образом идентифицирующее логический файл
        /// </summary>
        public string FILEID { get; set; }
        /// <summary>
        /// Имя набора файлов, является идентификатором
        /// </summary>
        public string FILESETNAME { get; set; }
        /// <summary>
        /// Номер набора файлов, увеличивается на единицу
        /// </summary>
        public int FILESETNUMBER { get; set; }
        /// <summary>
        /// Номер логического файла в наборе. Увеличивается на единицу
        /// </summary>
        public int FILENUMBER { get; set; }
        /// <summary>
        /// Содержит квалификатор используемый для помощи в понимании формата
        /// плюс схемы привязки
        /// </summary>
        public string FILETYPE { get; set; }
        /// <summary>
        /// Имя производителя продукта
        /// </summary>
        public string PRODUCT { get; set; }
        /// <summary>
        /// Текст поля, идентифицирующий номер версии процедуры создания файла
        /// </summary>
        public string VERSION { get; set; }
        /// <summary>
        ///  Название программы, создающее файл
        /// </summary>
        public string PROGRAMS { get; set; }

        private DTIME creationTime = new DTIME();
        internal DTIME CREATIONTIME
        {
            set
            {
                creationTime = value;
            }
        }
        /// <summary>
        /// Returns the creation time only as text; it is set through CREATIONTIME.
        /// </summary>
        public string Crationtime 
        {
            get
            {
                return creationTime.ToString();
            }
        }
        /// <summary>
        /// Уникальное для заказа поле - номер контракта
        /// </summary>
        public string ORDERNUMBER { get; set; }
        /// <summary>
        /// Имя скважины
        /// </summary>
        public string WELLNAME { get; set; }
        /// <summary>
        /// Имя месторождения
        /// </summary>
        public string FieldName { get; set; }
        /// <summary>
        /// Код производителя
        /// </summary>
        public int PRODUCERCODE { get; set; }
        /// <summary>
        /// Имя исполнителя
        /// </summary>
        public string PRODUCERNAME { get; set; }
        /// <summary>
        /// Название компании, где производилась работа
        /// </summary>
        public string COMPANY { get; set; }
        /// <summary>
        /// Пространственное имя таблицы (см спецификацию)
        /// </summary>
        public string NAMESPACENAME { get; set; }
        /// <summary>
        /// Версия пространственного имени
        /// </summary>
        public int NAMESPACEVERSION { get; set; }
        
        internal ORIGIN() { }
        /// <summary>
        /// Matches each attribute by label and casts its value to the type that label is expected
        /// to carry; a value of any other type throws InvalidCastException.
        /// </summary>
        internal ORIGIN(Component_OBJECT Obj)
        {
            objname = new OBNAME(Obj.Objname);
            for (int i = 0; i < Obj.Attributes.Count; i++)
            {
                string lable = "";
                // With the label flag clear, the label comes from the template at the same index,
                // so the template needs at least as many entries as there are attributes.
                if (Obj.Attributes[i].Descriptor.L)
                    lable = Obj.Attributes[i].Lable.Value;
                else
                    lable = Obj.TEMPLATE[i].Lable.Value;
                VALUE temp = Obj.Attributes[i].Value;
                // Attributes with no value leave the property at its default; labels that are not
                // recognised are ignored.
                if (temp != null)
                {
                    if (lable == DlisIdentifierResource.FILEID)
                        FILEID = ((ASCII)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.FILESETNAME)
                        FILESETNAME = ((IDENT)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.FILESETNUMBER)
                        FILESETNUMBER = ((UVARI)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.FILENUMBER)
                        FILENUMBER = ((UVARI)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.FILETYPE)
                        FILETYPE = ((IDENT)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.PRODUCT)
                        PRODUCT = ((ASCII)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.VERSION)
                        VERSION = ((ASCII)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.PROGRAMS)
                        PROGRAMS = ((ASCII)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.CREATIONTIME)
                        CREATIONTIME = ((DTIME)temp.Value);
                    else if (lable == DlisIdentifierResource.ORDERNUMBER)
                        ORDERNUMBER = ((ASCII)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.WELLNAME)
                        WELLNAME = ((ASCII)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.FIELDNAME)
                        FieldName = ((ASCII)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.PRODUCERCODE)
                        PRODUCERCODE = ((UNORM)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.PRODUCERNAME)
                        PRODUCERNAME = ((ASCII)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.COMPANY)
                        COMPANY = ((ASCII)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.NAMESPACENAME)
                        NAMESPACENAME = ((IDENT)temp.Value).Value;
                    else if (lable == DlisIdentifierResource.NAMESPACEVERSION)
                        NAMESPACEVERSION = ((UVARI)temp.Value).Value;
                }
            }
        }
    }
}
