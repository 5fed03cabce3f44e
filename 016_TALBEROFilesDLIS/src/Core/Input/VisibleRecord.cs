using System.IO;
using System.Collections.Generic;
using TALBERO.Files.DLIS.Core;
using TALBERO.Data;

namespace TALBERO.Files.DLIS.Core.Input
{
    /// <summary>
    /// Visible record.
    /// </summary>
    internal class VisibleRecord
    {
        /// <summary>
        /// Длина.
        /// </summary>
        private int length;

        /// <summary>
        /// Length of VisibleRecord
        /// </summary>
        /// <value>Length.</value>
        public int Length
        {
            get { return length; }
        }

        /// <summary>
        /// начало.
        /// </summary>
        /// <value>The start.</value>
        public long start;

        /// <summary>
        /// Признак правильности VisibleRecord, вычислено по корректности внутренних данных.
        /// </summary>
        /// <value><c>true</c> if this instance is correct; otherwise, <c>false</c>.</value>
        public bool IsCorrect
        {
            get { return isCorrect; }
        }

        /// <summary>
        /// Признак правильности VisibleRecord, вычислено по корректности внутренних данных.
        /// </summary>
        private bool isCorrect = true;

        /// <summary>
        /// Сегменты
        /// </summary>
        private IList<Segment> segments = new List<Segment>();

        /// <summary>
        /// Сегменты
        /// </summary>
        /// <value>The segments.</value>
        internal IList<Segment> Segments
        {
            get { return segments; }
        }

        /// <summary>
        /// Visible
        /// </summary>
        public VisibleRecord()
        {
            length = 0;
        }

        /// <summary>
        /// Visible record.
        /// </summary>
        /// <param name="Reader">Reader.</param>
        /// <param name="Errors">Errors.</param>
        public VisibleRecord(Stream Reader, IList<Dliserror> Errors)
        {
            // The start position is recorded before the header so the end position can be checked
            // against the length declared in the header.
            start = Reader.Position;
            ReadHeader(Reader);
            // The count starts at 4 because the 4-byte header counts toward the record length.
            int i = 4;
            Segment seg;
            int j = 0; 

            while (i < this.Length)
            {
                seg = new Segment(Reader, Errors);
                i += seg.Length;

                // A segment of zero or negative length stops the loop so a corrupt record cannot
                // spin forever; the mismatch checks below then flag it.
                if (seg.Length <= 0)
                {
                    break;
                }

                this.Segments.Add(seg);
                j++;
            }

            int sum = 0;
            for (int i1 = 0; i1 < Segments.Count; i1++)
            {
                sum = sum + Segments[i1].Length;
            }

            // 4 - 4 байта от длинны Visible Record.
            if (sum + 4 + start != Reader.Position)
            {
                Errors.Add(new Dliserror(2));
                isCorrect = false;

            }

            if (sum + 4 != this.Length)
            {
                Errors.Add(new Dliserror(2));
                isCorrect = false;
            }
        }

        #region Приватные методы.

        /// <summary>
        /// Reads the header.
        /// </summary>
        /// <param name="Reader">Reader.</param>
        private void ReadHeader(Stream Reader)
        {
            // The header is a 2-byte length, one byte that is read and ignored, and one reserved
            // byte, 4 bytes in all.
            this.length = Types.ReadUSHORT(Reader);
            Types.ReadByte(Reader);

            // Reserved Space.
            Types.ReadByte(Reader);
        }

        #endregion
    }
}
