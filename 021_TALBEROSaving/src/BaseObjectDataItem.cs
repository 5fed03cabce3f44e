/*
 * Base item for one saved object: it ties a 64-bit id and a source object to a type descriptor and
 * prints itself as "OBJECT#id {type}". It offers a shared Unassigned placeholder and PrintList,
 * which dumps items together with their fields. GetDataRecord only throws here, so every subclass
 * that must produce a record overrides it.
 */
using System;
using System.Text;
using System.Collections.Generic;

using TALBERO.Saving.Wrappers;

namespace TALBERO.Saving
{
    public class BaseObjectDataItem: DataItem
    {
    	protected ulong id64;
		protected object source;


		/// <summary>
		/// Creates the shared placeholder with id 0 and no type descriptor, so it prints as an
		/// unassigned object with empty braces.
		/// </summary>
		static BaseObjectDataItem()
		{
			unassigned=new UnassignedErrorObjectDataItem(0,null);
		}		

		#region DataItem Overrides

        protected override BaseDataRecord GetDataRecord()
        {
			throw new NotImplementedException("BaseObjectDataItem: GetDataRecord");			
        }

        #endregion

        #region Open

		public BaseObjectDataItem(ulong id, object x, TypeDescriptor t): base(t)
		{
			id64=id;
			source=x;
		}				
		        
		public BaseObjectDataItem(ulong id, TypeDescriptor t): base(t)
		{
			id64=id;
		}

		#endregion

        #region Private

        /// <summary>
        /// Passes a null descriptor; ToString handles a null type by printing empty braces.
        /// </summary>
        private BaseObjectDataItem() : base(null)
		{			
		}
        
        #endregion

        #region Object Overrides

        public override string ToString()
        {
            string result=null;

            if( type!=null ) result=type.ToString();
            	else result=string.Empty;
            
            // With id 5 and a type that prints as "T", this gives "OBJECT#5 {T}"; with no type it
            // gives "OBJECT#5 {}".
            result="OBJECT"+'#'+ID64.ToString()+" "+'{'+result+'}';
            
            return result;
        }

        #endregion

        #region Properties

        public ulong ID64
        {
        	get {return id64;}
        	set {id64=value;}
        }

		public object Source
		{
			get {return source;}
			set {source=value;}
		}
        #endregion

		public static BaseObjectDataItem Unassigned
		{
			get {return unassigned;}
		}
		private static BaseObjectDataItem unassigned;
		
        #region Print

        /// <summary>
        /// A null or empty list returns an empty string. Null entries are skipped, and each item
        /// takes its own line.
        /// </summary>
        public static string PrintList(List<BaseObjectDataItem> list)
        {
        	string result="";

        	if (list != null && list.Count > 0)
        	{
        		StringBuilder sb = new StringBuilder();
        		for (int i=0, j=list.Count; i<j; i++)
        		{
        			BaseObjectDataItem item = list[i];
        			if (item != null)
        			{
        				string s = item.ToString();
        				// Only ObjectDataItem carries fields; each non-null field is appended on a
        				// new line, indented by four spaces, under its object.
        				ObjectDataItem objItem = item as ObjectDataItem;
        				if (objItem != null && objItem.Fields != null && objItem.Fields.Count > 0)
        				{
        					for (int k=0, l=objItem.Fields.Count; k<l; k++)
        					{
        						MemberDataItem field = objItem.Fields[k];
        						if (field != null)
        							s = s + Environment.NewLine + "    " + field.ToString();
        					}
        				}
        				
        				if (!string.IsNullOrEmpty(s))
        					sb.AppendLine(s);
        			}
        		}
        		
        		result = sb.ToString();
        	}
        	
        	return result;
        }
        
        #endregion
    }	
}
