/*
 * Abstract base for a named member, either a field or a property, with a type and a value item.
 * Subclasses supply a label through GetMemeberID and build the records. ToString prints "LABEL
 * name {type} = value".
 */
using System;

namespace TALBERO.Saving
{	
	public abstract class MemberDataItem: DataItem
	{		
		protected string name;
		protected MemberValueDataItem value;
		

		public MemberDataItem(string aName, TypeDescriptor t, MemberValueDataItem x): base(t)
		{		
			name=aName;
			value=x;
        }

        #region Properties

        public string MemberName
        {
            get { return name; }
        }

        public MemberValueDataItem MemberValue
        {
            get { return value; }
        }
        
        /// <summary>
        /// True when the value is a MemberValueError or a subclass of it, or a reference whose
        /// target is an ErrorObjectDataItem. A null value or a null target is not counted as an
        /// error.
        /// </summary>
        public bool IsErrorValue
        {
        	get
        	{
        		bool result=false;
        		
        		if( value!=null )
        		{
        			result=value is MemberValueError;
        			if( !result )
        			{
        				MemberValueReference r=value as MemberValueReference;
        				if( r!=null && r.MemberReference!=null )
        					result=r.MemberReference is ErrorObjectDataItem; 					        				
        			}
        		}
        		
        		return result;
        	}
        }

        #endregion

        #region Utilities

        protected abstract string GetMemeberID();

        protected virtual string ValueToString()
        {
			// A missing value prints as "NULL".
			if( value!=null )
				return value.ToString(); 
			else return "NULL";
        }

        #endregion        

        #region Object Overrides

        public override string ToString()
        {
            string result=null;

            if( type!=null ) result=type.ToString();
            	else result=string.Empty;
            
            // A field named "count" with no type gives "FIELD count {}", then " = NULL" when it
            // has no value.
            result=GetMemeberID()+" "+name+" "+'{'+result+'}';

            string tmp=ValueToString();         
            result=result + " " + '=' + " " + tmp;
            
            return result;
        }

        #endregion
    }
}
