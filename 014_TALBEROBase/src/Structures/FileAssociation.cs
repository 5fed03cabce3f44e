namespace TALBERO.Base.Structures
{
    /// <summary>
    /// Иерархическая структура, содержащая имена всех родителей, для того,
    /// чтобы инициировать их на сохранение или на чтение.
    /// </summary>
    /// <remarks>
    /// При этом они считываются в том же порядке, в каком записывались.
    /// </remarks>
    public class FileAssociation
    {
        /// <summary>
        /// Fullname родителя
        /// «TALBERO.Views.Base.ChartViewer».
        /// </summary>
        private string full;

        /// <summary>
        /// Full type name of the parent; RelativePath holds the short form.
        /// </summary>
        public string FullPath
        {
            get { return full; }
        }

        /// <summary>
        /// Shortname родителя
        /// «Base.ChartViewer»
        /// </summary>
        private string relative;

        /// <summary>
        /// Свойство для чтения имени типа.
        /// </summary>
        public string RelativePath
        {
            get { return relative; }
        }

        /// <summary>
        /// Argument order is the full name first, then the short name. Both are stored as given,
        /// null included.
        /// </summary>
        public FileAssociation(string f, string r)
        {
            full = f;
            relative = r;
        }
    }
}
