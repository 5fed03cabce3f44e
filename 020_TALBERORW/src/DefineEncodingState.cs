/*
 * Settles the current file's encoding before data initialization. A loader that needs no encoding,
 * or has a default, advances to InitDataState at once; otherwise the state raises a request event.
 */
using TALBERO.Base;

namespace TALBERO.RW
{
    /// <summary>
    /// Состояние определения кодировки.
    /// </summary>
    internal class DefineEncodingState : DataLoadManagerState
    {      
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DefineEncodingState" />.
        /// </summary>
        /// <param name="processor">LoadProcessor.</param>
        internal DefineEncodingState(LoadProcessor processor)
            : base(processor)
        {
        }

        /// <inheritdoc/>
        internal override void DoAction()
        {
            if (Processor.CurrentLoader.NeedEncoding)
            {
                if (Processor.CurrentLoader.DefaultEncoding != null)
                {
                    Processor.CurrentDataFile.Encoding = Processor.CurrentLoader.DefaultEncoding;
                    Processor.Next();
                }
                else
                {
                    // No Next call follows on this branch, so the sequence stays in this state
                    // until some later Next call.
                    Processor.RaiseDefineEncoding();
                }
            }
            else
            {
                Processor.Next();
            }
        }

        /// <inheritdoc />
        protected override DataLoadManagerState NextState()
        {
            return new InitDataState(Processor);
        }
    }
}
