/*
 * Turns a comment object into a name and a text string. The text is taken from the attribute whose
 * resolved label equals TEXT. Each label comes from the attribute when its descriptor carries one,
 * and otherwise from the template entry at the same index.
 */
namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Defines a log record that is a comment. 
    /// </summary>
    public class LRComment
    {
        #region Поля

        private OBNAME objname = new OBNAME();

        /// <summary>
        /// Null when no TEXT attribute with a value is present.
        /// </summary>
        private string text;

        #endregion

        #region Свойства

        /// <summary>
        /// объектное имя OBNAME, определяющее объект
        /// </summary>
        internal OBNAME Objname
        {
            get { return objname; }
        }

        public string Name
        {
            get { return objname.Name; }
        }

        public string Text
        {
            get { return text; }
        }

        #endregion

        #region Конструктор

        /// <summary>
        /// Default constructor.
        /// </summary>
        internal LRComment() 
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        internal LRComment(Component_OBJECT Obj)
        {
            objname = new OBNAME(Obj.Objname);
            for (int i = 0; i < Obj.Attributes.Count; i++)
            {
                string identifier = "";
                if (Obj.Attributes[i].Descriptor.L)
                {
                    identifier = Obj.Attributes[i].Lable.Value;
                }
                else
                {
                    identifier = Obj.TEMPLATE[i].Lable.Value;
                }
                VALUE value = Obj.Attributes[i].Value;
                if (value != null)
                {
                    if (identifier == DlisIdentifierResource.TEXT)
                    {
                        // Expects an ASCII payload. If several TEXT attributes appear, the last
                        // one is kept.
                        text = ((ASCII)value.Value).Value;
                    }
                }
            }
        }
        #endregion
    }
}
