/*
 * Object item for a primitive value. Its record holds the type record, the id and the source value
 * directly, with no member list.
 */
namespace TALBERO.Saving
{
    public class PrimitiveObjectDataItem: BaseObjectDataItem
    {
		public PrimitiveObjectDataItem(ulong id, object x, TypeDescriptor t): base(id,x,t)
        {         
        }       
        
		public PrimitiveObjectDataItem(ulong id, TypeDescriptor t): base(id,t)
        {         
        }   
        
        #region DataItem Overrides

        protected override BaseDataRecord GetDataRecord()
        {
			// The type descriptor must be set. source is null when the id-only constructor was
			// used.
			PrimitiveObjectDataRecord result=new PrimitiveObjectDataRecord(type.TypeRecord,id64,source); 
		
			return result;
        }
        
        #endregion
    }
}
