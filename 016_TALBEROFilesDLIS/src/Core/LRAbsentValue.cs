/*
 * Reads an absent-value object and keeps the single number it declares as its null marker. The
 * number is found under the literal label "ABSENT-VALUE". Labels come from the attribute when it
 * has one, and otherwise from the template entry at the same index.
 */
namespace TALBERO.Files.DLIS.Core
{
    public class LRAbsentValue
    {
        #region Поля

        /// <summary>
        /// объектное имя OBNAME, определяющее объект
        /// </summary>
        private OBNAME objname = new OBNAME();

        /// <summary>
        /// null-значения
        /// </summary>
        private double nullValue = new double();

        #endregion

        #region Свойства

        /// <summary>
        /// null-значения
        /// </summary>
        public double NullValue
        {
            get { return nullValue; }
        }

        #endregion

        #region Конструктор

        /// <summary>
        /// Default constructor.
        /// </summary>
        internal LRAbsentValue()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        internal LRAbsentValue(Component_OBJECT Obj)
        {
            objname = new OBNAME(Obj.Objname);
            for (int i = 0; i < Obj.Attributes.Count; i++)
            {
                string identifier = "";
                // Unlike the other readers, this one uses the template label only when that
                // template entry also has its label flag set. In any other case the identifier
                // stays empty and the attribute is ignored.
                if (Obj.Attributes[i].Descriptor.L)
                {
                    identifier = Obj.Attributes[i].Lable.Value;
                }
                else if (Obj.TEMPLATE[i].Descriptor.L)
                {
                    identifier = Obj.TEMPLATE[i].Lable.Value;
                }

                if (identifier == "ABSENT-VALUE")
                {
                    
                    VALUE value = Obj.Attributes[i].Value;
                    if (value != null) 
                    { 
                    // The field receives whatever ParseTodouble outputs through the out parameter.
                    // The boolean result is not used.
                    value.ParseTodouble(out this.nullValue);
                    }
                }
            }
        }
        #endregion
    }
}
