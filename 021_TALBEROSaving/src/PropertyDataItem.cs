/*
 * Member item for a property. It labels itself PROPERTY and becomes a PropertyDataRecord.
 */
using System;

namespace TALBERO.Saving
{
	public class PropertyDataItem: MemberDataItem
	{		

	    #region MemberDataItem Overrides

	    protected override string GetMemeberID()
        {    
			return "PROPERTY";
        }

		public PropertyDataItem(string aName, TypeDescriptor t, MemberValueDataItem x): base(aName,t,x)
		{		
		}
		
        protected override BaseDataRecord GetDataRecord()
        {
			// The value record is built first so ItemDataRecord is available. A
			// non-MemberValueDataRecord reaches the property record as null.
			value.CreateDataRecord();
			PropertyDataRecord result=new PropertyDataRecord(name,Type.TypeRecord,(value.ItemDataRecord as MemberValueDataRecord)); 
			return result;
        }

        #endregion 		 		               
	}
}
