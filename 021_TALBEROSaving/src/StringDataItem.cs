/*
 * Object item for a string. Its record carries the type record, the id and the source as a string.
 */
namespace TALBERO.Saving
{
    public class StringDataItem: BaseObjectDataItem
    {                
    	public StringDataItem(ulong id, string x, TypeDescriptor t): base(id,x,t)
        {         
        }         

		public StringDataItem(ulong id, TypeDescriptor t): base(id,t)
        {         
        }                                            

        #region DataItem Overrides

        protected override BaseDataRecord GetDataRecord()
        {
			// A source that is not a string reaches the record as null.
			StringDataRecord result=new StringDataRecord(type.TypeRecord,id64,source as string); 
		
			return result;
		  }
        
        #endregion
        
        #region Properties

        public string SourceString
        {
        	// The direct cast throws when source holds a non-string, and returns null when source
        	// is null.
        	get {return (string)source; }
        }
        
        #endregion        
    }
}
