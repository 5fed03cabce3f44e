/*
 * Section records of a line-based text save format. Each section is written between "[BEGIN:NAME]"
 * and "[END:NAME]" lines. The simple VERSION and ATTRIBUTES sections hold name/value property
 * lines and are read back by calling Find to position the reader and then ReadPropertyValues. DATA
 * holds object records. The name from GetName is used both when writing and when matching on load,
 * so it must stay stable.
 */
using System.Collections.Generic;
using System.IO;

namespace TALBERO.Saving
{
	#region Sections 

	
	public abstract class BaseSectionDataRecord : ListDataRecord
	{	
		protected abstract string GetName();
		
		protected override void BeginWrite(StreamWriter target)
		{
			// For the VERSION section this writes "[BEGIN:VERSION]".
			target.WriteLine('['+"BEGIN"+':'+GetName()+']');
		}

		protected override void EndWrite(StreamWriter target)
		{
			target.WriteLine('['+"END"+':'+GetName()+']');
		}
		
        #region Load
		
		/// <summary>
		/// Delegates the search for this section's name to Utilities.FindSection and returns its
		/// result unchanged.
		/// </summary>
		public bool Find(StreamReader reader)
		{
			bool result=Utilities.FindSection(reader,Name);
			return result;
		}
		
		#endregion
		
        #region Properties

        public string Name
        {
        	get {return GetName();}
        }
        
        #endregion
        
        #region Constructors

        protected BaseSectionDataRecord() 
        {        	
        }       
        #endregion 
	}
	
	public abstract class SimpleSectionDataRecord:BaseSectionDataRecord
	{					

        #region Constructors

        public SimpleSectionDataRecord(List<SimplePropertyDataRecord> properties) 
        {
            // Copies the property list into the base record list. A null list makes the List
            // constructor throw.
            records = new List<BaseDataRecord>(properties);            
        }
        
        public SimpleSectionDataRecord() 
        {        	
        }
        #endregion 
        
        #region Load
		
		/// <summary>
		/// Reads lines until this section's end marker and returns true only when "[END:Name]" is
		/// reached. Another section marker, a line that is not a value line, or the end of the
		/// stream returns false; records read before that point stay in place.
		/// </summary>
		public bool ReadPropertyValues(StreamReader reader )
		{			
			bool result=false;
			
			// Any records held earlier are discarded before reading.
			records=new List<BaseDataRecord>();

			string line;
			while( (line=reader.ReadLine())!=null )
			{
				if( Utilities.IsEmptyLine(line) ) continue;
					
				string val1, val2;							
				if( Utilities.IsSectionConstraint(line,out val1, out val2) )
				{
					// A marker that is not this section's end, for example "[BEGIN:DATA]" or
					// "[END:ATTRIBUTES]" while reading VERSION, stops the read with false.
					if( !(Utilities.IsSectionEnd(val1) && val2==Name) )
					    break;
					else
					{
						result=true;
						break;
					}
				}
					
				if( Utilities.IsValueString(line, out val1, out val2) )
				{
					SimplePropertyDataRecord p=new SimplePropertyDataRecord(val1,val2);
					records.Add(p);
				}
				else
				{
					result=false;
					break;
				}

			}

			return result;
		}
				
		#endregion
		
	}
	
	
	#endregion

	#region Simple Sections

	public class VersionDataRecord : SimpleSectionDataRecord
	{				
		protected override string GetName()
		{
			return "VERSION";
		}
		
        #region Constructors

        public VersionDataRecord(List<SimplePropertyDataRecord> properties) : base(properties) 
        {
        }
		
        public VersionDataRecord() : base() 
        {
        }
        #endregion 

	}

	public class AttributesDataRecord : SimpleSectionDataRecord
	{							

		protected override string GetName()
		{
			return "ATTRIBUTES";
		}
		
        #region Constructors

        public AttributesDataRecord(List<SimplePropertyDataRecord> properties) : base(properties) 
        {
        }
		
        public AttributesDataRecord(): base()
        {
        }
        #endregion 
	}
	
	#endregion
	
    #region Complex Sections


	public class DataDataRecord : BaseSectionDataRecord
	{
		protected override string GetName()
		{
			return "DATA";
		}
		
        #region Constructors

        /// <summary>
        /// Copies the object records into the base record list so the section writes them between
        /// its markers.
        /// </summary>
        public DataDataRecord(List<BaseObjectDataRecord> objects) 
        {
            records = new List<BaseDataRecord>(objects);
        }
		
        public DataDataRecord(): base() 
        {
        }
        #endregion 

	}
	
	#endregion		
}
