/*
 * Value item for a member that points to another saved object item. Its record stores only the
 * target's ID64, and its text is the target's own text. The target can be replaced after
 * construction through MemberReference.
 */
using System;

namespace TALBERO.Saving
{
	public class MemberValueReference : MemberValueDataItem
	{
		protected BaseObjectDataItem reference;

		public MemberValueReference(TypeDescriptor t, BaseObjectDataItem x): base(t)
		{
			reference = x;
		}

        #region Properties

        public BaseObjectDataItem MemberReference
        {
            get { return reference; }
            set { reference = value; }
        }

        #endregion

        #region MemberValueDataItem Overrides

        protected override BaseDataRecord GetDataRecord()
        {
            MemberValueDataReference result;
            // A null target produces a reference record with a null id.
            ID64 id=null;

            // The id is read when the record is built, so a later change to the target's ID64 is
            // picked up only by records built after it.
            if( reference!=null ) 
                id=new ID64(reference.ID64);
                
            result=new MemberValueDataReference(id);
            return result;
        }

        #endregion

        #region Object Overrides

        public override string ToString()
        {
            string result;

            if( reference!=null ) 
                result=reference.ToString();
            else result="NULL";
            
            return result;
        }

        #endregion

    }
}
