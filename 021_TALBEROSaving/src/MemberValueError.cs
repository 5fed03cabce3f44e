/*
 * Value item for a member whose value failed. It carries only a message, which ToString returns.
 * It cannot produce a record: GetDataRecord throws.
 */
using System;

namespace TALBERO.Saving
{
	public class MemberValueError: MemberValueDataItem
	{
		protected string data;		

		#region  MemberValueDataItem Overrides

		protected override BaseDataRecord GetDataRecord()
        {
        	throw new NotImplementedException();			
        }

        #endregion

        #region MemberValue
                
        public MemberValueError(string s): base(null)
        {
            data=s;
        }
                        
        #endregion

        #region object Overrides

        public override string ToString()
        {
			// An empty or null message falls back to the base text.
			if (string.IsNullOrEmpty(data))
				return base.ToString();
			else
				return data;
        }

        #endregion	              		
	}
}
