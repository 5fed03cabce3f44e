/*
 * Item for a composite object holding a list of member items. It builds an ObjectDataRecord from
 * its type record and id, with one child record per field, and leaves out FieldDataItemError
 * fields. It also reports which fields are errors. It carries restore state as well: a flag for
 * restored references and an optional wrapper with its own type descriptor; IsWrapped means a
 * wrapper is set.
 */
using System.Collections.Generic;

using TALBERO.Saving.Wrappers;

namespace TALBERO.Saving
{
    public class ObjectDataItem: BaseObjectDataItem
    {        
        protected List<MemberDataItem> fields;
        protected bool restored = false;
        protected ObjectWrapper wrapper = null;
        protected TypeDescriptor wType = null;


        public ObjectDataItem(ulong id, object x, TypeDescriptor t): base(id,x,t)
        {         
        }         

        public ObjectDataItem(ulong id, TypeDescriptor t): base(id,t)
        {         
        }                                                 
        
        #region Properties

        public List<MemberDataItem> Fields
        {
            // The list is created on first access, so Fields never returns null. Internal code
            // still checks the field itself, which stays null until then.
            get 
            {
                if( fields==null )
                    fields=new List<MemberDataItem>();
                    
                return fields;
            }                        
        }

        #endregion

        #region  DataItem Overrides

        protected override BaseDataRecord GetDataRecord()
        {
            ObjectDataRecord result=new ObjectDataRecord(type.TypeRecord,id64);
            
            if (fields != null && fields.Count > 0)
            {
                for (int i = 0; i < fields.Count; i++)
				{
					// Error fields get no record: with three fields, one of them a
					// FieldDataItemError, the object record has two children.
					if (!(fields[i] is FieldDataItemError))
					{				
						// Each field's record is built just before it is read and added.
						fields[i].CreateDataRecord();
						result.Records.Add(fields[i].ItemDataRecord);
					}
				}					
            }
            
            return result;
        }

        #endregion

        #region Utilities

        public bool ReferencesRestored
        {
        	get { return restored; }
        	set { restored = value; }
        }
        
        public ObjectWrapper Wrapper
        {
        	get { return wrapper; }
        	set { wrapper = value; }
        }
        
        public TypeDescriptor WrapperType
        {
        	get { return wType; }
        	set { wType = value; }
        }
        
        public bool IsWrapped
        {
        	get { return wrapper != null; }	
        }
        
	    public bool HasErrorFields
	    {
	    	get 
	    	{
				// Uses the same test as GetErrorFields. Null entries are ignored.
				if( fields != null )
				{
					for (int i = 0; i < fields.Count; i++)
				    {
						if( fields[i]!=null && 
						   (fields[i] is FieldDataItemError || fields[i].IsErrorValue) )
							return true;
					}
				}
				
	    		return false;
	    	}
	    }
	    
	    public List<FieldDataItem> GetErrorFields()
	    {
	    	// Returns null rather than an empty list when no field is in error.
	    	List<FieldDataItem> result = null;
	    	
	    	if( fields != null )
			{
				for (int i = 0; i < fields.Count; i++)
			    {
					if( fields[i]!=null && 
					   (fields[i] is FieldDataItemError || fields[i].IsErrorValue) )
					{
						if( result==null )
							result = new List<FieldDataItem>();
						
						// An error member that is not a FieldDataItem, such as a PropertyDataItem
						// with an error value, is added as null by the "as" cast.
						result.Add(fields[i] as FieldDataItem);
					}
				}
			}
	    		
	    	return result;
	    }
        
        #endregion        		        
    }
}
