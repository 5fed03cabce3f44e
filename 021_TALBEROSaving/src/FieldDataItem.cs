/*
 * Member item for a field. It labels itself FIELD in text output and becomes a FieldDataRecord,
 * with the value's record built first.
 */
using System;

namespace TALBERO.Saving
{
	public class FieldDataItem: MemberDataItem
	{		

	    #region MemberDataItem Overrides

	    protected override string GetMemeberID()
        {    
			return "FIELD";
        }

		public FieldDataItem(string aName, TypeDescriptor t, MemberValueDataItem x): base(aName,t,x)
		{		
        }		
		
		protected override BaseDataRecord GetDataRecord()
        {
			// The value record must exist before ItemDataRecord is read. A value record that is
			// not a MemberValueDataRecord reaches the field record as null through the "as" cast.
			value.CreateDataRecord();
			FieldDataRecord result=new FieldDataRecord(name,Type.TypeRecord,(value.ItemDataRecord as MemberValueDataRecord)); 
			return result;
        }
        
        #endregion 		 		               
	}
}
