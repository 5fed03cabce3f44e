/*
 * Value item wrapping a stream member. Its record is a binary record built over the stream, and
 * its text is that record's Parameters string.
 */
using System;
using System.IO;

namespace TALBERO.Saving
{
    public class MemberValueStream : MemberValueDataItem
    {
        protected Stream stream;

        public MemberValueStream(TypeDescriptor t, Stream x): base(t)
		{
			stream=x;
		}


        #region Properties

        public Stream MemberStream
        {
            get { return stream; }
        }

        #endregion

        #region MemberValueDataItem Overrides

        protected override BaseDataRecord GetDataRecord()
        {
            MemberValueDataBinary result;
            
            // The stream is handed over as is, including when it is null.
            result=new MemberValueDataBinary(stream);          
            return result;
        }

        #endregion

        #region Object Overrides

        public override string ToString()
        {
            string result;
            
            if( stream==null ) result="NULL";
            else
            {
                // Building the record here is what supplies the text. A null stream prints "NULL"
                // without creating a record.
                CreateDataRecord();
                result=((MemberValueDataRecord)dataRecord).Parameters;
            }

            return result;
        }

        #endregion

    }
}
