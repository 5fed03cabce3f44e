/*
 * Field items recording why a field could not be handled. Each keeps an optional message in data
 * and overrides ValueToString, so the field prints as "FIELD name {type} = PREFIX: message".
 * ObjectDataItem leaves all of them out of its record and reports them through HasErrorFields and
 * GetErrorFields. Most subclasses fall back to the base text when the message is empty.
 */
using System;

namespace TALBERO.Saving
{
	public class FieldDataItemError: FieldDataItem
	{
		protected string data;

		#region Constructors

		public FieldDataItemError(string aName, TypeDescriptor t, MemberValueDataItem x): base(aName,t,x)
		{		
        }

		/// <summary>
		/// No value item is kept; the string is shown in place of a value.
		/// </summary>
		public FieldDataItemError(string aName, TypeDescriptor t, string s): base(aName,t,null)
		{		
        	data=s;
        }				

		#endregion

		#region Overrides

	    protected override string ValueToString()
	    {
			// A null or empty message falls back to the member value text, which is "NULL" when
			// there is no value item.
			if (!string.IsNullOrEmpty(data))
				return data;
			else
				return base.ValueToString();        	
	    }
		
		#endregion 		 		               
	}

	public class FieldDataItemUnsupportedTypeError: FieldDataItemError
	{

		public FieldDataItemUnsupportedTypeError(string aName, TypeDescriptor t, string s): base(aName,t,s)
		{		
        }		
		
	    #region Overrides

	    protected override string ValueToString()
	    {
			if (!string.IsNullOrEmpty(data))
				return "UNSUPPORTED DATA TYPE: " + data;
			else
				return base.ValueToString();
	    }
		
		#endregion 		 		                
	}

	public class FieldDataItemUnserializableError: FieldDataItemError
	{

		/// <summary>
		/// The cast picks the string constructor. The text is always the fixed marker, whatever the
		/// message.
		/// </summary>
		public FieldDataItemUnserializableError(string aName, TypeDescriptor t): base(aName,t,(string)null)
		{		
        }		
		
	    #region Overrides

	    protected override string ValueToString()
	    {
			return "FIELD MARKED AS UNSERIALIZABLE"; 
	    }
		
		#endregion 		 		                
	}

	public class FieldDataItemFormatError: FieldDataItemError
	{

		public FieldDataItemFormatError(string aName, TypeDescriptor t, string s): base(aName,t,s)
		{		
        }		
		
	    #region Overrides

	    protected override string ValueToString()
	    {
			if (!string.IsNullOrEmpty(data))
				return "FORMAT ERROR: " + data;
			else
				return base.ValueToString();
	    }
		
		#endregion 		 		                
	}
	
	public class FieldDataItemExceptionError: FieldDataItemError
	{

		/// <summary>
		/// Name and type stay null, and the exception's full text becomes the message.
		/// </summary>
		public FieldDataItemExceptionError(Exception ex): base(null,null,ex.ToString())
		{		
        }		
		
		#region Overrides

	    protected override string ValueToString()
	    {
			if (!string.IsNullOrEmpty(data))
				return "EXCEPTION: " + data;
			else
				return base.ValueToString();
	    }
		
		#endregion 		 		                
	}

	public class FieldDataItemNotFoundError: FieldDataItemError
	{
		protected FieldDataItem notfound;

		/// <summary>
		/// Keeps the field that was not found and prints that field's own full text after the
		/// prefix.
		/// </summary>
		public FieldDataItemNotFoundError(FieldDataItem source): base(null,null,(string)null)
		{		
        	notfound = source;
        }		
				
		#region Overrides

	    protected override string ValueToString()
	    {
			if( notfound!=null )
				return "FIELD NOT FOUND: " + notfound.ToString();
			else
				return base.ValueToString();
	    }
		
		#endregion 		 		                
	}

}
