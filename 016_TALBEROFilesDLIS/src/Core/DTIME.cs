/*
 * Stores a date and time as separate small fields, clamps each out-of-range assignment to a fixed
 * fallback, and packs the fields into an 8-byte record or formats them for display. The Month and
 * Day setters fall back to 1, the Hour, Minute, Second and Millisecond setters fall back to 0, and
 * the time-zone code falls back to 2. The DateTime constructor writes the fields directly, because
 * DateTime components are already in range. Only Year, Month and Day can be read back; the other
 * fields are write-only and are used by ToBytes and ToString.
 */
using System;
using System.Globalization;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh DTIME
    /// </summary>
    internal class DTIME
    {
        #region Nested classes

        #region Member Variables

        /// <summary>
        /// Full year. ToBytes keeps only the low byte of Year - 1900, so 1900 to 2155 map to 0 to
        /// 255, and 2156 wraps to 0.
        /// </summary>
        private int Y;

        private byte TZ;

        /// <summary>
        /// Month and day start at 1, the same fallback their setters use.
        /// </summary>
        private byte M = 1;

        private byte D = 1;

        private byte H;

        private byte MH;

        private byte S;

        private ushort MS;

        #endregion

        #region Properties

        public int Year
        {
            get
            {
                return Y;
            }
            set
            {
                Y = value;
            }
        }

        public byte TimeZone
        {
            set
            {

                // Only 0, 1 and 2 are accepted. Anything else is stored as 2.
                if (0 <= value && value < 3)
                {
                    TZ = value;
                }
                else
                {
                    TZ = 2;
                }

            }
        }

        public byte Month
        {
            set
            {

                if (0 < value && value < 13)
                {
                    M = value;
                }
                else
                {
                    M = 1;
                }
            }
            get
            {
                return M;
            }
        }

        public byte Day
        {
            set
            {

                // Any day from 1 to 31 is accepted regardless of month, so day 31 is kept even
                // with month 2.
                if (0 < value && value < 32)
                {
                    D = value;
                }
                else
                {
                    D = 1;
                }

            }
            get
            {
                return D;
            }
        }
        public byte Hour
        {
            set
            {
                if (0 <= value && value < 24)
                {
                    H = value;
                }
                else
                {
                    H = 0;
                }
            }
        }
        public byte Minute
        {
            set
            {
                if (0 <= value && value < 60)
                {
                    MH = value;
                }
                else
                {
                    MH = 0;
                }
            }
        }
        public byte Second
        {
            set
            {
                if (0 <= value && value < 60)
                {
                    S = value;
                }
                else
                {
                    S = 0;
                }
            }
        }
        public ushort Millisecond
        {
            set
            {
                if (0 <= value && value < 1000)
                {
                    MS = value;
                }
                else
                {
                    MS = 0;
                }
            }
        }


        #endregion

        #region Construktions

        public DTIME()
        {
            Year = 1900;
            TimeZone = 2;
            Month = 1;
            Day = 1;
            Hour = 0;
            Minute = 0;
            Second = 0;
            Millisecond = 0;
        }

        public DTIME(DateTime time)
        {
            Year = time.Year;
            TimeZone = 2;
            M = Convert.ToByte(time.Month);
            D = Convert.ToByte(time.Day);
            H = Convert.ToByte(time.Hour);
            MH = Convert.ToByte(time.Minute);
            S = Convert.ToByte(time.Second);
            MS = Convert.ToUInt16(time.Millisecond);
        }

        #endregion

        #region Methods

        /// <summary>
        /// převod do nezaměnitelného formátu
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytes()
        {
            // Packs the year offset; the zone in the high nibble plus the month; day, hour, minute
            // and second; and the millisecond as a high/low byte pair. With zone 2 and month 3 the
            // second byte is 2 << 4 + 3 = 35; year 2015 gives 115, and millisecond 300 gives 1,
            // 44.
            byte[] bytes = { Types.Int32ToBytes(Y - 1900)[0], (byte)((TZ << 4) + M), D, H, MH, S, (byte)(MS >> 8), (byte)MS };
            return bytes;
        }

        /// <summary>
        /// zpětný převod do zobrazitelného formátu
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string res = "";
            // Formats as hour:minute:second.millisecond , day.month.year with no zero padding, so
            // 9:05:03 and millisecond 7 show as 9:5:3.7, followed by a zone label.
            res = H.ToString(CultureInfo.CurrentCulture) + ":" + MH.ToString(CultureInfo.CurrentCulture) + ":" + S.ToString(CultureInfo.CurrentCulture) + "." + MS.ToString(CultureInfo.CurrentCulture) + " , " + Day.ToString(CultureInfo.CurrentCulture) + "." + Month.ToString(CultureInfo.CurrentCulture) + "." + Year.ToString(CultureInfo.CurrentCulture);
            // Zones 0 and 1 get their own labels. Any other stored code, which after the setter
            // can only be 2, shows the third label.
            if (TZ == 0)
            {
                res += "   (" + DlisIdentifierResource.LS + ")";
            }
            else
                if (TZ == 1)
                {
                    res += "   (" + DlisIdentifierResource.LDS + ")";
                }
                else
                {
                    res += "   (" + DlisIdentifierResource.GMT + ")";
                }

            return res;
        }

        #endregion

        #endregion


    }
}
