using System;
using System.Runtime.Serialization;
using System.IO;
using System.Windows;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Soap;

namespace TALBERO.Base
{
    /// <summary>
    /// Deserialization which tries all loaded assemblies
    /// </summary>
    public sealed class ApplicationDomainDeserializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type result = null;
            // Only assemblies already loaded in the current domain are searched.
            Assembly[] a = AppDomain.CurrentDomain.GetAssemblies();
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    // The name must equal FullName exactly, version included. If nothing matches,
                    // null is returned and the formatter falls back to its own type lookup.
                    if (a[i].FullName == assemblyName)
                    {
                        result = a[i].GetType(typeName);
                        break;
                    }
                }
            }

            return result;
        }
	}

    /// <summary>
    /// Parent class for all readers and writers
    /// </summary>
    public abstract class ObjectLoader
    {
        /// <summary>
        /// Constructor (allow only derrived classes)
        /// </summary>
        internal ObjectLoader()
        {
        }
    }

    /// <summary>
    /// Class writing and reading objects to formatted target (file, clipboard ...)
    /// </summary>
    public abstract class FormattedObjectLoader
    {
        /// <summary>
        /// Reference to formatter
        /// </summary>
        protected IFormatter formatter;

        internal FormattedObjectLoader(IFormatter formatter)
        {
            if (formatter == null)
                throw new ArgumentNullException("formatter");

            // By default this class will try all types in all loaded assemblies during loading,
            // This will fix issues with changes in assemblies (names, versions, code changes, ...)
            formatter.Binder = new TALBERO.Base.ApplicationDomainDeserializationBinder();

            this.formatter = formatter;
        }
    }

    /// <summary>
    /// Class writing and reading objects to/from streams
    /// </summary>
    public abstract class FileObjectLoader : FormattedObjectLoader
    {
        internal FileObjectLoader(IFormatter formatter)
            : base(formatter)
        {
        }

        /// <summary>
        /// Write object into the file, in XML format
        /// Throws an exception in case of error
        /// </summary>
        /// <param name="filePath">full path to file, can be relative to application</param>
        /// <param name="instance">object to be written</param>
        public void Write(string filePath, object instance)
        {
            if (filePath == null)
                throw new ArgumentNullException("filePath");  
            if (instance == null)
                throw new ArgumentNullException("instance");

            FileStream fs = null;
            try
            {
                // File.Create overwrites an existing file. Failures are rethrown as
                // InvalidOperationException with the cause as inner exception.
                fs = File.Create(filePath);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Cannot create file: " + filePath, ex);
            }

            try
            {
                try
                {
                    // If serialization fails, the file is still created and may hold partial data.
                    formatter.Serialize(fs, instance);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Cannot serialize object", ex);
                }
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Read object from the file, in XML format
        /// Throws an exception in case of error
        /// </summary>
        /// <param name="filePath">full path to file, can be relative to application</param>
        /// <returns>read object</returns>
        public object Read(string filePath)
        {
            if (filePath == null)
                throw new ArgumentNullException("filePath");

            object result = null;
            FileStream fs = null;

            try
            {
                fs = File.OpenRead(filePath);

            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Cannot open read file: " + filePath, ex);
            }

            try
            {
                try
                {
                    result = formatter.Deserialize(fs);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Cannot deserialize data", ex);
                }
            }
            finally
            {
                // The stream is closed on both success and failure. Only the open and deserialize
                // errors are wrapped.
                if (fs != null)
                    fs.Close();
            }
            
            return result;
        }

        /// <summary>
        /// Read object from the file, in XML format and ensure that object is of certain type
        /// Throws an exception in case of error
        /// </summary>
        /// <param name="filePath">full path to file, can be relative to application</param>
        /// <param name="type">requested type</param>
        /// <returns>object of specified type</returns>
        public object Read(string filePath, Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            object o = Read(filePath);

            // Requires the exact type. An instance of a derived type also gives null.
            if (o != null && o.GetType() != type)
                o = null;

            return o;
	    }
    }

    /// <summary>
    /// XML file loader class - uses SOAP format as .Net Compact framework does not support XML for binary serialization
    /// </summary>
	public class XMLFileObjectLoader : FileObjectLoader
    {
        public XMLFileObjectLoader() 
            : base (new SoapFormatter())
        {

        }
    }


	/// <summary>
	/// Class writing and reading objects to/from clipboard
	/// </summary>
	public abstract class ClipboardObjectLoader : ObjectLoader
	{
        internal ClipboardObjectLoader()
			: base()
		{
		}

        /// <summary>
        /// Write object into the clipboard under the name of its type
        /// Throws an exception in case of error
        /// </summary>
        /// <param name="instance">object to be written</param>
        public void Write(object instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");

            // Clearing first leaves only this object's format on the clipboard. WPF clipboard
            // calls need an STA thread.
            Clipboard.Clear();
            // The key is the short type name, so Read must be given Type.Name, not the full name.
            Clipboard.SetData(instance.GetType().Name, instance);
        }

        /// <summary>
        /// Read object from the clipboard stored under the given type name
        /// </summary>
        /// <param name="TypeName">name of the type of the stored object</param>
        ///<returns>Read object or null</returns>
        public object Read(string TypeName)
        {
            object result = null;

            if (Clipboard.ContainsData(TypeName))
            {
                result = Clipboard.GetData(TypeName);
             }

            return result;
        }
	}

	/// <summary>
	/// Standard implementation of clipboard object loader
	/// </summary>
	public class StandardClipboardObjectLoader : ClipboardObjectLoader
	{
		public StandardClipboardObjectLoader()
			: base()
		{
		}
	}
}
