/*
 * Value item for an array member. It keeps the source array, an ArrayDimension chosen by the
 * descriptor as regular or irregular, and, for reference element types, a container of element
 * type object made by the dimension. When a record is made, value arrays go out directly, while
 * reference arrays are turned cell by cell into ID64 values read from the referenced items. The
 * first constructor derives the dimension and container from the source. The second takes them
 * ready-made, and refdata picks which of the two the array fills.
 */
using System;


namespace TALBERO.Saving
{
	public class MemberValueArray : MemberValueDataItem
	{		
		protected Array source;       // Source array with data, tracked by this item
		protected Array references;   // Array of data references (objects) that directly link to source array items 
	                                  // only if element type is Reference, otherwise NULL. 
		protected ArrayDimension adimension;  // Dimension object for source array


		public MemberValueArray(ArrayTypeDescriptor t, Array x): base(t)
		{
			source=x;           
            // The order matters: CreateReferences needs adimension, so the dimension must be
            // created first.
            CreateDimension();
            CreateReferences();			
		}

        
        /// <summary>
        /// With refdata the array becomes the reference container and source stays null; otherwise
        /// it becomes source and references stays null.
        /// </summary>
        public MemberValueArray(ArrayTypeDescriptor t, ArrayDimension d, Array x, bool refdata): base(t)
        {
            adimension = d;
            if (refdata)
                references = x;
            else source = x;            
        }


        #region Utilities

        protected virtual void CreateDimension()
        {
            // A descriptor that is not an ArrayTypeDescriptor reports Unknown and reaches the
            // default branch, which throws.
            switch (ArrayType)
            {
                case ArrayType.Regular:
                    adimension = new RegularArrayDimension(source, type.TargetType);
                    break;
                case ArrayType.Irregular:
                    adimension = new IrregularArrayDimension(source, type.TargetType);
                    break;
                default:
                    throw new NotImplementedException("Array type " + ArrayType.ToString());
            }
        }

        protected virtual void CreateReferences()
        {
            switch (ElementType)
            {
                case ArrayElementType.Value:
                    references = null;           
        	        break;
                case ArrayElementType.Reference:
                    // The container is only created here. With no source array, no container is
                    // made.
                    if ((adimension != null) && (source != null))
                        references = adimension.CreateCopyContainer(typeof(object));
                    else
        	            references = null;
        	        break;
                default:
                    throw new NotImplementedException("Array element type " + ElementType.ToString());
            }            
        }

        #endregion

        #region Properties
        
        public Array SourceArray
        {
            get { return source; }
            set { source = value; }
        }       

        public Array ReferencesContainer
        {
            get { return references; }
        }

        public ArrayType ArrayType
        {
            get
            {
                ArrayTypeDescriptor t = type as ArrayTypeDescriptor;
                if (t == null)
                    return ArrayType.Unknown;
                else
                    return t.ArrayType; 
            }
        }

        public ArrayElementType ElementType
        {
            get
            {
                ArrayTypeDescriptor t = type as ArrayTypeDescriptor;
                if (t == null)
                    return ArrayElementType.Unknown;
                else
                    return t.ElementType;
            }        
        }

        public ArrayDimension Dimension
        {
            get { return adimension; }
        }
        
        #endregion

        #region MemberValueDataItem Overrides

        /// <summary>
        /// Value arrays pass source straight to MemberValueDataArray. Reference arrays become a
        /// same-shaped array of ID64 values.
        /// </summary>
        protected override BaseDataRecord GetDataRecord()
        {
            MemberValueDataArrayBase result=null;

            switch (ElementType)
            {
                case ArrayElementType.Value:
                    result = new MemberValueDataArray(source, ArrayType, adimension);
        	        break;
                case ArrayElementType.Reference:
                    // ids stays null when there is no container or dimension, and the record is
                    // then built with null.
                    Array ids=null;
                    if ((references != null) && (adimension != null))
                    {
                        ids = adimension.CreateCopyContainer(typeof(ID64));
                        // CreateIndexes gives the first index vector. IncreaseIndex advances it in
                        // place and ends the loop when it reports no further position.
                        int[] adr = adimension.CreateIndexes();
                        // An empty container skips the walk entirely.
                        bool ud = ids.LongLength > 0;
                        while (ud)
                        {
                            object t;
                            ID64 id = null;
                            // A cell GetItem cannot read is left unset. A null reference stores a
                            // null ID64.
                            if (adimension.GetItem(references, adr, out t))
                            {
                                // Non-null cells are expected to hold BaseObjectDataItem; the id
                                // is copied from the item's ID64 at this moment.
                                if (t != null) id = new ID64((t as BaseObjectDataItem).ID64);
                                adimension.SetItem(ids, adr, id);
                            }
                            ud = adimension.IncreaseIndex(ref adr);
                        }
                    }            
                    result = new MemberValueDataReferenceArray(ids, ArrayType, adimension);
                    break;
                default:
                    throw new NotImplementedException("Array element type " + ElementType.ToString());
            }         

            return result;
        }

        #endregion

        #region Object Overrides

        public override string ToString()
        {
            string result = null;

            // With a dimension this prints "<parameters> {type}"; without one it prints "NULL
            // {type}".
            if (type != null)
                result = '{' + type.ToString() + '}';
            else result = string.Empty;

            string dimension;
            if (adimension == null)
                dimension = "NULL";
            else
                dimension = '<' + adimension.ToParameters() + '>';  

            result = dimension + " " + result;
            return result;            
        }

        #endregion

	}
}
