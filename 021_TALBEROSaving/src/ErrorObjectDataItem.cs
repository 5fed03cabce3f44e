/*
 * Placeholder object items that stand for objects that could not be saved or restored. Each
 * subclass changes only the prefix placed before the normal object text, for example "UNASSIGNED:
 * OBJECT#0 {}". NotInstantiated and Exception replace the object text with the wrapped item or the
 * exception text. All of them are ObjectDataItems, so MemberDataItem.IsErrorValue treats a
 * reference to any of them as an error.
 */
using System;

namespace TALBERO.Saving
{
    public class ErrorObjectDataItem: ObjectDataItem
    {        
        public ErrorObjectDataItem(ulong id, TypeDescriptor t): base(id,t)
        {         
        }          
		
		#region Overrides

		protected virtual string ErrorPrefix()
		{
			return "ERROR OBJECT";
		}

        public override string ToString()
        {
			// With id 3 and a type printing as "T", the base prefix gives "ERROR OBJECT: OBJECT#3
			// {T}".
			return ErrorPrefix()+": "+base.ToString();
        }

        #endregion
    }
    
	#region Classes

	public class UnsupportedErrorObjectDataItem: ErrorObjectDataItem
    {        
        public UnsupportedErrorObjectDataItem(ulong id, TypeDescriptor t): base(id,t)
        {         
        }          
		
		#region Overrides

		protected override string ErrorPrefix()
		{
			return "UNSUPPORTED TYPE FOR OBJECT";
		}
        
        #endregion
    }
    
	public class UnassignedErrorObjectDataItem: ErrorObjectDataItem
    {        
        public UnassignedErrorObjectDataItem(ulong id, TypeDescriptor t): base(id,t)
        {         
        }          
		
		#region Overrides

		protected override string ErrorPrefix()
		{
			return "UNASSIGNED";
		}
        
        #endregion
    }

	public class ReferenceNotFoundErrorObjectDataItem: ErrorObjectDataItem
    {        
        public ReferenceNotFoundErrorObjectDataItem(ulong id, TypeDescriptor t): base(id,t)
        {         
        }          
		
		#region Overrides

		protected override string ErrorPrefix()
		{
			return "OBJECT REFERENCE NOT FOUND";
		}
        
        #endregion
    }

    public class NotInstantiatedErrorObjectDataItem: ErrorObjectDataItem
    {        
        /// <summary>
        /// Uses id 0 and no type. The item that could not be instantiated is kept in source and
        /// printed in place of this object's own text.
        /// </summary>
        public NotInstantiatedErrorObjectDataItem(ObjectDataItem item): base( 0, null)
        {         
        	source=item;
        }          
		
		#region Overrides

		protected override string ErrorPrefix()
		{
			return "OBJECT NOT INSTANTIATED";
		}

        public override string ToString()
        {
			return ErrorPrefix() + ": " + source.ToString();
        }
        
        #endregion
    }

	public class ExceptionErrorObjectDataItem: ErrorObjectDataItem
    {        
		protected Exception exception;

        public ExceptionErrorObjectDataItem(ulong id, TypeDescriptor t, Exception ex): base(id,t)
        {         
        	exception=ex;
        }          
		
		#region Overrides

		protected override string ErrorPrefix()
		{
			return "EXCEPTION OBJECT";
		}
		
        public override string ToString()
        {
			// Prints the full exception text in place of the id and type.
			return ErrorPrefix() + ": " + exception.ToString();
        }
        
        #endregion
    }
    
    #endregion

}
