/*
 * Converts the properties of an arbitrary object into a list of name and string-value records,
 * computed once when the item is built. ExtractProperties gets the properties to read from
 * Utilities.GetStoredProperties, reads each value by reflection and turns it into text with
 * Utilities.PrimitiveToString.
 */
using System.Collections.Generic;
using System.Reflection;

namespace TALBERO.Saving
{
    public class AttributeItem 
    {
    	protected object attributes;
    	protected List<SimplePropertyDataRecord> records;

		public AttributeItem(object x)
		{
			attributes=x;
			// The values are read here only once, so later changes to the object's properties are
			// not reflected in PropertyRecords.
			records=ExtractProperties();
		}

		public List<SimplePropertyDataRecord> PropertyRecords
		{
			get {return records;}
		}		
 			
        #region Utilities

        protected virtual List<SimplePropertyDataRecord> ExtractProperties()
        {
        	// A null source object yields a null list, not an empty one. A count of zero yields an
        	// empty list.
        	List<SimplePropertyDataRecord> result=null;
        	
			if( attributes!=null )
			{
				result=new List<SimplePropertyDataRecord>();	
				
    			List<PropertyInfo> plist;
    	       	int count=Utilities.GetStoredProperties(attributes,out plist);
    			if( count>0 )
    			{
    				for (int i=0;i<count;i++)
    				{
				        object value=plist[i].GetValue(attributes,null);
				        string name=plist[i].Name;
						string sval=Utilities.PrimitiveToString(value);
						result.Add(new SimplePropertyDataRecord(name,sval));			        
    				}
    			}    			
			}
			
			return result;			
        }

        #endregion                		         
    }
}
