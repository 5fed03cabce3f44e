using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TALBERO.Saving.Wrappers;


namespace TALBERO.Saving
{
    /// <summary>
    /// Declares components for structure reading as well as an structure reading procedures.
    /// </summary>
    public class ReadStructure : BaseStructure
    {
        #region ReadStructure fields and properties

        /// <summary>
        /// Dictionary, where the keys are id64 addresses of referenced objects data and values are object data item references.
        /// </summary>
        protected Dictionary<UInt64, ObjectDataItem> references;

        /// <summary>
        /// 'Instantiatializer' instance to create object instances.
        /// </summary>
        protected Instantiatializer instantializer;

        /// <summary>
        /// Flags of used items.
        /// </summary>
        protected bool[] usedItems;

        #endregion

        #region Initialization functions

        /// <summary>
        /// Clear the structure, free the resources.
        /// </summary>
        protected override void ClearStructure()
        {
            base.ClearStructure();
            // A fresh dictionary on every Read, so ids from an earlier read cannot resolve.
            this.references = new Dictionary<ulong, ObjectDataItem>();
        }

        #endregion

        /// <summary>
        /// Reads the structured data from text file, restore the object graph.
        /// </summary>
        /// <param name="reader">An instance of 'StreamReader' class.</param>
        /// <param name="tp">'TypeProvider' instance to resolve types.</param>
        /// <param name="i">'Instantiatializer' instance to generate objects.</param>
        /// <returns>Returns true in a case of successful reading, false otherwise.</returns>
        public bool Read(StreamReader reader, TypeProvider tp, Instantiatializer i)
        {
            this.ClearStructure();
            this.typeProvider = tp;
            this.instantializer = i;
            bool result = false; // Unsuccessful operation by default.

            DataDataRecord dataRecord = new DataDataRecord(); // Structured data record helper
            result = dataRecord.Find(reader); // Find the record
            // if the data record header is found
            if (result == true)
            {
                // Parse the header
                string name, value;
                bool ok;

                // Read the lines one-by-one
                string line; // Current line
                while ((line = reader.ReadLine()) != null)
                {
                    if (Utilities.IsEmptyLine(line) == true) continue; // skip empty lines

                    // if the end of file has been reached
                    if (Utilities.IsSectionConstraint(line, out name, out value) == true)
                    {
                        ok = Utilities.IsSectionEnd(name);
                        if (ok == true)
                        {
                            // check if the dataRecord header is the same as record footer declares
                            ok = value == dataRecord.Name;
                        }
                        if (ok == true)
                        {
                            // Only a matching footer sets true here, whatever the earlier
                            // ReadAndAddObject calls returned. Objects that failed to read remain
                            // in items as error items and are skipped by later passes.
                            result = true; // we are done.
                        }
                        // Any section line ends the loop, not only the matching footer. A
                        // different section name or a footer for another record leaves result
                        // false.
                        break;
                    }

                    // make sure, this is the object begining
                    UInt64 id64;
                    if (Utilities.IsObjectString(line, out name, out value) == true &&
                        UInt64.TryParse(name, out id64) == true &&
                        Utilities.IsValidTypeString(value) == true)
                    {
                        // A failed object does not stop the loop. Its error item still takes its
                        // id slot, and reading carries on with the next object line.
                        result = ReadAndAddObject(reader, id64, value);
                    }
                    else
                    {
                        // Object line expected, but not found
                        // the file must be corrupted
                        break;
                    }
                }
            }

            // if parsing was successful, process the data
            if (result == true)
            {
                result = this.AnalizeUnassignedItems(); // Check for unassigned items
            }

            return result;
        }

        /// <summary>
        /// Analyze the items that were not assigned while reading.
        /// </summary>
        /// <returns>Returns true in a case of successful analysis, false otherwise.</returns>
        protected virtual bool AnalizeUnassignedItems()
        {
            bool result = true;
            return result;
        }

        /// <summary>
        /// Get 'TypeDescriptor' instance for a type by it's name.
        /// </summary>
        /// <param name="type">Type of object in the storage.</param>
        /// <param name="descriptor">'TypeDescriptor' of the type.</param>
        /// <returns>Returns true in a case of successful retrieve, false otherwise.</returns>
        protected bool GetTypeDescriptor(string type, out TypeDescriptor descriptor)
        {
            descriptor = null;
            bool result = false;

            Type systemType;
            // Lookup order: standard types first, then descriptors already registered, then
            // generation of array or generic types. An ErrorTypeDescriptor found in the registry
            // is returned but counts as a failure.
            if (this.typeProvider.Standard(type, out systemType) == true)
            {
                descriptor = base.GetTypeDescriptor(systemType);
                result = true;
            }
            else
            {
                descriptor = FindTypeDescriptor(type);
                if (descriptor != null)
                {
                    result = !(descriptor is ErrorTypeDescriptor);
                }
                else
                {
                    descriptor = GenerateParametricDescriptor(type);
                    // Any non-null descriptor counts as success here, including an
                    // ArrayTypeDescriptor or TypeNotFoundDescriptor produced by
                    // GenerateParametricDescriptor.
                    result = descriptor != null;
                    if (result == false)
                    {
                        // A name that cannot be resolved is registered as a TypeNotFoundDescriptor
                        // with Unknown storage. Callers always get a non-null descriptor, even on
                        // false.
                        descriptor = new TypeNotFoundDescriptor(type, StorageType.Unknown);
                        base.AddTypeDescriptor(descriptor);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Generate type descriptor for C#-language "parametric" types.
        /// Examples:
        /// List&lt;MyClass&gt;, 
        /// Dictionary&lt;MyKeyClass, Myvalueclass&gt;,
        /// MyClass[][], 
        /// MyClass[,][,,] .
        /// </summary>
        /// <param name="type">Type string.</param>
        /// <returns>Returns newly generated type descriptor if succeeded, null otherwise (type generation can fail).</returns>
        protected virtual TypeDescriptor GenerateParametricDescriptor(string type)
        {
            TypeDescriptor td = null;
            string ntype;
            string arr;
            if (Utilities.ExtractArrayIndexes(type, out ntype, out arr))
            {
                TypeDescriptor etd;
                int rank;
                ArrayType at;
                // The element type is resolved through GetTypeDescriptor, so nested forms such as
                // List<int>[] recurse through both branches. If the element cannot be resolved, td
                // stays null and the caller registers a TypeNotFoundDescriptor.
                if (this.GetTypeDescriptor(ntype, out etd) && Utilities.GetArrayType(arr, out rank, out at))
                {
                    Type atype = Utilities.GenerateArrayType(rank, at, etd.TargetType);
                    if (atype != null)
                    {
                        td = new ArrayTypeDescriptor(atype);
                    }
                    else
                    {
                        td = new TypeNotFoundDescriptor(type, StorageType.Array);
                    }
                }
            }
            else
            {
                string name;
                string[] genericParams;
                if (Utilities.IsGenericType(type, out name, out genericParams))
                {
                    int paramCount = genericParams.Length;
                    Type[] genericTypes = new Type[paramCount];
                    TypeDescriptor ntd;
                    bool res = true;
                    // All parameters are looked up even after one fails. This way each of them
                    // gets its own descriptor registered.
                    for (int i = 0; i < paramCount; i++)
                    {
                        if (this.GetTypeDescriptor(genericParams[i], out ntd))
                        {
                            genericTypes[i] = ntd.TargetType;
                        }
                        else
                        {
                            res = false;
                        }
                    }
                    if (res == true)
                    {
                        Type gType;
                        res = this.typeProvider.Generic(name, out gType);
                        if (res == true)
                        {
                            try
                            {
                                if (gType.IsNested == false)
                                {
                                    if (gType.ReflectedType != null)
                                    {
                                        gType = gType.ReflectedType;
                                    }
                                }
                                // MakeGenericType throws when the argument count or constraints do
                                // not match the definition. The exception is kept in a
                                // TypeExceptionDescriptor instead of being passed to the reader.
                                Type tt = gType.MakeGenericType(genericTypes);
                                td = TypeDescriptor.CreateTypeDescriptor(tt);
                            }
                            catch (Exception e)
                            {
                                td = new TypeExceptionDescriptor(type, e);
                            }
                        }
                    }
                }
            }
            if (td != null)
            {
                base.AddTypeDescriptor(td);
            }
            return td;
        }

        /// <summary>
        /// Read the object item from it's beginning to the end and add it to known objects collection.
        /// Create ObjectDataItem and prepare it.
        /// </summary>
        /// <param name="reader">An instance of 'StreamReader'.</param>
        /// <param name="id">Object id64 address.</param>
        /// <param name="type">Type name of an object being read.</param>
        /// <returns>Returns true in a case of successful reading, false otherwise.</returns>
        protected bool ReadAndAddObject(StreamReader reader, UInt64 id, string type)
        {
            TypeDescriptor tdescr;
            bool result = GetTypeDescriptor(type, out tdescr);
            BaseObjectDataItem oditem;
            if (result == true)
            {
                // Both branches read the body even when the type lookup failed. This moves the
                // reader past the object and keeps an error item in the id slot. A failed lookup
                // still yields a descriptor, for example TypeNotFoundDescriptor with
                // StorageType.Unknown, which ReadObjectItem reads as an error item.
                result = ReadObjectItem(reader, id, tdescr, out oditem);
                this.SetObjectItem(oditem);
            }
            else
            {
                result = ReadObjectItem(reader, id, tdescr, out oditem);
                this.SetObjectItem(oditem);
            }

            return result;
        }

        /// <summary>
        /// Read the object data item.
        /// </summary>
        /// <param name="reader">'StreamReader' instance.</param>
        /// <param name="type">Object type.</param>
        /// <param name="item">Read data item.</param>
        /// <returns></returns>
        protected bool ReadObjectItem(StreamReader reader, UInt64 id, TypeDescriptor type, out BaseObjectDataItem item)
        {
            item = null;
            bool result = false;

            switch (type.StorageType)
            {
                case StorageType.String:
                    // Read string data item
                    result = ReadStringItem(reader, id, type, out item);
                    break;
                case StorageType.Structured:
                    // Read structured data item
                    result = ReadStructuredItem(reader, id, type, out item);
                    break;
                case StorageType.Primitive:
                    // Read primitive data item
                    result = ReadPrimitiveItem(reader, id, type, out item);
                    break;
                // Unknown storage is still parsed member by member, so the object's lines are
                // consumed and its reference fields keep their id64 addresses.
                case StorageType.Unknown:
                    // Read as an error item
                    result = ReadStructuredItem(reader, id, type, out item, true);
                    break;
                default:
                    // Nothing is read from the stream here. The outer loop in Read then meets this
                    // object's body instead of an object line and stops.
                    item = new UnsupportedErrorObjectDataItem(id, type);
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Read a structured data item.
        /// </summary>
        /// <param name="reader">'StreamReader'.</param>
        /// <param name="id">Data item id64.</param>
        /// <param name="type">Data item type.</param>
        /// <param name="item">Read data item.</param>
        /// <param name="error">Read as error item.</param>
        /// <returns></returns>
        protected bool ReadStructuredItem(StreamReader reader, UInt64 id, TypeDescriptor type, out BaseObjectDataItem item, bool error = false)
        {
            item = null;
            string line;
            bool result;

            // Check if the object data item begins
            line = reader.ReadLine(); // Read a line
            result = Utilities.IsObjectBegin(line);
            // if the item begins
            if (result == true)
            {
                // Create proper object item
                if (error == true)
                {
                    item = new ErrorObjectDataItem(id, type);
                }
                else
                {
                    item = new ObjectDataItem(id, type);
                }
                // Work with it
                ObjectDataItem ditem = item as ObjectDataItem;

                // Read member declarations
                while ((line = reader.ReadLine()) != null)
                {
                    // Check if the object item ends
                    if (Utilities.IsObjectEnd(line) == true) break;
                    // else

                    // Parse the member declaration line
                    DataMemberType memberType;
                    string memberName;
                    string memberTypeName;
                    result = Utilities.IsMemberString(line, out memberType, out memberName, out memberTypeName);
                    // if the member declaration is valid
                    if (result == true)
                    {
                        if (memberType == DataMemberType.Field)
                        {
                            // make sure, the declared member type is contained in a single line
                            result = Utilities.IsValidTypeString(memberTypeName);
                            if (result == true)
                            {
                                TypeDescriptor ft;
                                bool fok; // result of field read
                                // Get member type descriptor
                                bool found = GetTypeDescriptor(memberTypeName, out ft);
                                try
                                {
                                    // Read a member data
                                    FieldDataItem f = null;
                                    if (found == true)
                                    {
                                        fok = ReadFieldItem(reader, memberName, ft, out f);
                                        if (fok == true)
                                        {
                                            ditem.Fields.Add(f);
                                        }
                                        else
                                        {
                                            // A partly read field that still carries an error
                                            // value is kept, so the failure remains visible on the
                                            // object. The rest of the member is then skipped so
                                            // the next declaration can be read.
                                            if (f != null)
                                            {
                                                ditem.Fields.Add(f);
                                            }
                                            fok = ReadOutFieldData(reader);
                                            if (fok == true)
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                result = false;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The member's type could not be resolved, so its value is
                                        // skipped. References are the exception: they are still
                                        // parsed in ReadOutFieldItem.
                                        fok = ReadOutFieldItem(reader, memberName, ft, out f);
                                        if (fok == true)
                                        {
                                            ditem.Fields.Add(f);
                                        }
                                        else
                                        {
                                            result = false;
                                            break;
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Skips to the member end so the object can go on with its
                                    // next member. The failure is recorded as a
                                    // FieldDataItemError, which ReconstructObjectData skips.
                                    fok = ReadOutFieldData(reader);
                                    FieldDataItemError f = new FieldDataItemError(memberName, ft, e.ToString());
                                    ditem.Fields.Add(f);
                                    if (fok == true) continue;
                                    else
                                    {
                                        result = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Member data must be in a single line.
                                result = false;
                                break;
                            }
                        }
                        else
                        {
                            // Unsupported member type
                            // Must not occur...
                            result = false;
                            break;
                        }
                    }
                    else
                    {
                        // The unparseable line is kept with an empty member name and a null type,
                        // and the object stops at this point.
                        FieldDataItem mdi = new FieldDataItemFormatError("", null, line);
                        ditem.Fields.Add(mdi);
                        // Member declaration expected, but not found...
                        // something went wrong:
                        // invalid type member ('F'), invalid member name, invalid member type, ...
                        result = false; // unsupported member type
                        break;
                    }
                }
            }

            return result;
        }

        ///  ***   BaseObjectDataItem ReadStringItem() related stuff   ***

        /// <summary>
        /// Read a string data item by stream.
        /// </summary>
        /// <param name="reader">'StreamReader' instance to read data.</param>
        /// <param name="id">Data item id64 address.</param>
        /// <param name="type">Data item type.</param>
        /// <param name="item">Read data item.</param>
        /// <returns>Returns true in a case of successful read, false otherwise.</returns>
        protected bool ReadStringItem(StreamReader reader, UInt64 id, TypeDescriptor type, out BaseObjectDataItem item)
        {
            item = null;
            string line;
            bool result;

            // Check if the object data item begins
            line = reader.ReadLine(); // Read a line
            result = Utilities.IsObjectBegin(line);
            // if the item begins
            if (result == true)
            {
                line = reader.ReadLine(); // Read a line

                // Parse the read value
                ValueType valueType;
                string parameters;
                string value;
                int length = 0;
                result = Utilities.IsMemberValueLine(line, out valueType, out parameters, out value);
                if (result == true)
                {
                    // A string value line has an empty value, and its parameters hold the
                    // character length. That many characters follow, starting on the next line.
                    result = valueType == ValueType.Value && string.IsNullOrEmpty(value) && int.TryParse(parameters, out length);
                    if (result == true)
                    {
                        // Convert the string value read to a string

                        // Read the string
                        string str;
                        Utilities.ReadStringValue(reader, length, out str);
                        // After string ending, there must be a new line character,
                        // But will be not if length == 0 and the string is empty.
                        if (length > 0)
                        {
                            // Move to a new line
                            reader.ReadLine();
                        }

                        // Check for the data item end
                        line = reader.ReadLine(); // Read a line
                        result = Utilities.IsObjectEnd(line);
                        // The item ends
                        if (result == true)
                        {
                            // Create string data item
                            item = new StringDataItem(id, str, type);
                        }
                    }
                }
            }
            // On error occured
            if (result == false && item == null)
            {
                item = new ErrorObjectDataItem(id, type);
            }
            return result;
        }

        ///  ***   BaseObjectDataItem ReadPrimitiveItem() related stuff   ***

        /// <summary>
        /// Read a primitive data item by stream.
        /// </summary>
        /// <param name="reader">'StreamReader' instance to read data.</param>
        /// <param name="id">Data item id64 address.</param>
        /// <param name="type">Data item type.</param>
        /// <param name="item">Read data item.</param>
        /// <returns>Returns true in a case of successful read, false otherwise.</returns>
        protected bool ReadPrimitiveItem(StreamReader reader, UInt64 id, TypeDescriptor type, out BaseObjectDataItem item)
        {
            item = null;
            string line;
            bool result;

            // Check if the object data item begins
            line = reader.ReadLine(); // Read a line
            result = Utilities.IsObjectBegin(line);
            // if the item begins
            if (result == true)
            {
                line = reader.ReadLine(); // Read a line

                // Parse the read value
                ValueType valueType;
                string parameters;
                string value;
                result = Utilities.IsMemberValueLine(line, out valueType, out parameters, out value);
                if (result == true)
                {
                    // A primitive needs a non-empty value and no parameters, so a string-like or
                    // length-carrying line is rejected.
                    result = valueType == ValueType.Value && !string.IsNullOrEmpty(value) && string.IsNullOrEmpty(parameters);
                    if (result == true)
                    {
                        object primitive = null;

                        // Check for the data item end
                        line = reader.ReadLine(); // Read a line
                        result = Utilities.IsObjectEnd(line);
                        // The item ends
                        if (result == true)
                        {
                            // Create primitive data item
                            try
                            {
                                // A conversion failure still returns true, because the syntax was
                                // valid. The failure is carried by the
                                // ExceptionErrorObjectDataItem, which InstantiateObjects skips.
                                primitive = Utilities.StringToPrimitive(value, type.TargetType);
                                item = new PrimitiveObjectDataItem(id, primitive, type);
                            }
                            catch (Exception e)
                            {
                                item = new ExceptionErrorObjectDataItem(id, type, e);
                            }
                        }
                    }
                }
            }
            if (result == false && item == null)
            {
                item = new ErrorObjectDataItem(id, type);
            }
            return result;
        }

        ///  ***   MemberDataItem ReadFieldItem() related stuff   ***

        // ***   Read structured field   ***

        /// <summary>
        /// Read the field member with item data.
        /// </summary>
        /// <param name="reader">'StreamReader' instance to read data.</param>
        /// <param name="name">Field name.</param>
        /// <param name="type">Field type descriptor.</param>
        /// <param name="mitem">Read member item.</param>
        /// <returns>Returns true if succeeded, false otherwise.</returns>
        protected bool ReadFieldItem(StreamReader reader, string name, TypeDescriptor descriptor, out FieldDataItem mitem)
        {
            mitem = null;
            bool result = false;
            // Read a field member item

            // Check if the member data item begins
            string line = reader.ReadLine(); // Read a line
            result = Utilities.IsMemberBegin(line);
            // if the item begins
            if (result == true)
            {
                line = reader.ReadLine(); // Read a line

                // Parse the read value
                ValueType valueType;
                string parameters;
                string value;
                result = Utilities.IsMemberValueLine(line, out valueType, out parameters, out value);
                if (result == true)
                {
                    MemberValueDataItem mv = null;
                    switch (valueType)
                    {
                        case ValueType.Value:
                            result = ReadMemberValueValue(reader, descriptor, parameters, value, out mv);
                            break;
                        case ValueType.Reference:
                            result = ReadMemberValueReference(reader, descriptor, parameters, value, out mv);
                            break;
                        case ValueType.Array:
                            result = ReadMemberValueArray(reader, descriptor, parameters, value, out mv);
                            break;
                        case ValueType.ReferenceArray:
                            result = ReadMemberValueReferenceArray(reader, descriptor, parameters, value, out mv);
                            break;
                        case ValueType.Binary:
                            result = ReadMemberValueBinary(reader, descriptor, parameters, value, out mv);
                            break;
                        case ValueType.External:
                            result = ReadMemberValueExternal(reader, descriptor, parameters, value, out mv);
                            break;
                        default:
                            result = false;
                            // Unsupported member value type
                            break;
                    }
                    // A non-null mv is kept even on failure, for example a MemberValueSyntaxError
                    // or MemberValueException, so the caller can store the field together with its
                    // error.
                    if (result == true || mv != null)
                    {
                        mitem = new FieldDataItem(name, descriptor, mv);
                    }
                    else
                    {
                        mitem = new FieldDataItemFormatError(name, descriptor, line);
                    }
                }
                else
                {
                    mitem = new FieldDataItemFormatError(name, descriptor, line);
                }
            }
            else
            {
                mitem = new FieldDataItemFormatError(name, descriptor, line);
            }

            return result;
        }

        /// <summary>
        /// Read the field member with item data.
        /// </summary>
        /// <param name="reader">'StreamReader' instance to read data.</param>
        /// <param name="name">Field name.</param>
        /// <param name="type">Field type descriptor.</param>
        /// <param name="mitem">Read member item.</param>
        /// <returns>Returns true if succeeded, false otherwise.</returns>
        protected bool ReadOutFieldItem(StreamReader reader, string name, TypeDescriptor descriptor, out FieldDataItem mitem)
        {
            mitem = null;
            bool result = false;
            // Read a field member item

            // Check if the member data item begins
            string line = reader.ReadLine(); // Read a line
            result = Utilities.IsMemberBegin(line);
            // if the item begins
            if (result == true)
            {
                line = reader.ReadLine(); // Read a line

                // Parse the read value
                ValueType valueType;
                string parameters;
                string value;
                result = Utilities.IsMemberValueLine(line, out valueType, out parameters, out value);
                if (result == true)
                {
                    MemberValueDataItem mv = null;
                    switch (valueType)
                    {
                        // Only references are parsed for an unresolved type, because their id64
                        // can still be matched against items. All other value kinds are skipped up
                        // to the member end. On failure mitem stays null.
                        case ValueType.Reference:
                            result = ReadMemberValueReference(reader, descriptor, parameters, value, out mv);
                            break;
                        default: // other fields case:
                            result = ReadOutFieldData(reader);
                            break;
                    }
                    if (result == true)
                    {
                        // dummy field creation

                        if (mv != null)
                        {
                            mitem = new FieldDataItemError(name, descriptor, mv);
                        }
                        else
                        {
                            mitem = new FieldDataItemError(name, descriptor, line);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Read any additional data from the field section for malformed section case.
        /// </summary>
        /// <param name="reader">'StreamReader' instance used to read data.</param>
        /// <returns>Returns true in a case of successful read operation, false otherwise
        /// (end of file).</returns>
        private bool ReadOutFieldData(StreamReader reader)
        {
            bool result = false;
            string line;
            // Returns true only when a member end is found. A blank line or any object or member
            // boundary stops the scan with false, and that line has already been consumed. The end
            // marker must therefore come before any blank line.
            while ((line = reader.ReadLine()) != null)
            {
                if (Utilities.IsMemberEnd(line) == true)
                {
                    result = true;
                    break;
                }
                if (Utilities.IsEmptyLine(line) == true || 
                    Utilities.IsMemberBegin(line) == true || 
                    Utilities.IsObjectBegin(line) == true || 
                    Utilities.IsObjectEnd(line) == true)
                {
                    break;
                }
            }
            return result;
        }

        // ***   Member Value comlex section content   ***

        /// <summary>
        /// Read the term value field data item.
        /// </summary>
        /// <param name="reader">'StreamReader' instance used to read data.</param>
        /// <param name="descriptor">'TypeDescriptor' of the field value.</param>
        /// <param name="parameters">Member value line parameters.</param>
        /// <param name="value">Value represented by string.</param>
        /// <param name="item">Field value item.</param>
        /// <returns>Returns true if succeeded, false otherwise.</returns>
        private bool ReadMemberValueValue(StreamReader reader, TypeDescriptor descriptor, string parameters, string value, out MemberValueDataItem x)
        {
            x = null;
            string line = reader.ReadLine();
            // The value line must be followed directly by the member end. A conversion failure is
            // stored as a MemberValueException, while result stays true.
            bool result = Utilities.IsMemberEnd(line);
            if (result)
            {
                try
                {
                    object v = Utilities.StringToPrimitive(value, descriptor.TargetType);
                    x = new MemberValueValue(descriptor, v);
                }
                catch (Exception e)
                {
                    x = new MemberValueException(e);
                }
            }
            else
            {
                x = new MemberValueSyntaxError(line);
            }
            return result;
        }

        /// <summary>
        /// Create a proper member reference value.
        /// </summary>
        /// <param name="descriptor">Value type descriptor.</param>
        /// <param name="value">Value as a string.</param>
        /// <returns>Returns a new member reference value instance.</returns>
        private MemberValueReference GetMemberValueReference(TypeDescriptor descriptor, string value)
        {
            // "NULL" yields no MemberValueReference at all, so the field carries a null member
            // value.
            if (value == "NULL") { return null; }

            // Parse throws FormatException or OverflowException on a bad id. The caller turns this
            // into a MemberValueException. The data items created below carry only the id and
            // descriptor, and are swapped for the real items from items during restoration.
            UInt64 vid64 = UInt64.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            switch (descriptor.StorageType)
            {
                case StorageType.String:
                    StringDataItem sd = new StringDataItem(vid64, descriptor);
                    return new MemberValueReference(descriptor, sd);
                case StorageType.Structured:
                    ObjectDataItem sdi = new ObjectDataItem(vid64, descriptor);
                    return new MemberValueReference(descriptor, sdi);
                case StorageType.Unknown:
                    ErrorObjectDataItem eoi = new ErrorObjectDataItem(vid64, descriptor);
                    return new MemberValueReference(descriptor, eoi);
                // Primitives and other storage kinds cannot be referenced. The exception is caught
                // by the caller.
                default:
                    throw new NotImplementedException("reference " + descriptor.StorageType.ToString());
            }
        }

        /// <summary>
        /// Read the reference value field data item.
        /// </summary>
        /// <param name="reader">'StreamReader' instance used to read data.</param>
        /// <param name="descriptor">'TypeDescriptor' of the field value.</param>
        /// <param name="parameters">Member value line parameters.</param>
        /// <param name="value">Value represented by string.</param>
        /// <param name="item">Field value item.</param>
        /// <returns>Returns true if succeeded, false otherwise.</returns>
        private bool ReadMemberValueReference(StreamReader reader, TypeDescriptor descriptor, string parameters, string value, out MemberValueDataItem x)
        {
            x = null;
            string line = reader.ReadLine();
            bool result = Utilities.IsMemberEnd(line);
            if (result)
            {
                try
                {
                    x = GetMemberValueReference(descriptor, value);
                }
                catch (Exception e)
                {
                    // Unlike a value, a bad reference fails the field. The MemberValueException
                    // still lets ReadFieldItem build a field that holds it.
                    result = false;
                    x = new MemberValueException(e);
                }
            }
            return result;
        }

        /// <summary>
        /// Read array from external allocated array reference.
        /// </summary>
        /// <param name="reader">An instance of 'StreamReader'.</param>
        /// <param name="type">Array element type.</param>
        /// <param name="converter">Delegate instance that convert a value from string to object instance.</param>
        /// <param name="dimension">Read array 'ArrayDimension' instance.</param>
        /// <param name="target">Array instance allocated outside of this method.</param>
        /// <returns></returns>
        private bool ReadArrayData(StreamReader reader, Type type, StringToObjectConverter converter, ArrayDimension dimension, ref Array target)
        {
            bool result = true;
            int[] indexes = dimension.CreateIndexes();
            string line; // read line
            string[] values;
            int valueCount;
            object value;
            char[] sep = new char[] { ' ' };
            ulong itemCount = dimension.CalculateTotalItemCount();
            // Values are laid out in index order, separated by spaces, across any number of lines.
            // Line breaks carry no meaning. For example, a 2x3 array needs exactly 6 values,
            // written as "1 2 3" and "4 5 6" or as a single line. An empty array expects the
            // member end straight away.
            bool ended = itemCount == 0;

            while ((line = reader.ReadLine()) != null)
            {
                if (Utilities.IsEmptyLine(line) == true) { continue; }

                if (Utilities.IsMemberEnd(line) == true)
                {
                    // ended ? end : error!
                    result = ended;
                    break;
                }
                if (Utilities.IsMemberBegin(line) == true ||
                    Utilities.IsObjectBegin(line) == true ||
                    Utilities.IsObjectEnd(line) == true)
                {
                    // Syntax error:
                    // Should be ST, but got 'S' or 'O'.
                    result = false;
                    break;
                }
                // We got a values line, not the end of section

                // Separate values
                values = line.Split(sep, StringSplitOptions.RemoveEmptyEntries);

                // convert values and write them to the target array
                valueCount = values.Length;
                for (int i = 0; i < valueCount; i++)
                {
                    // A value left over after the last index fails the whole member.
                    if (ended == true) // an extra item in an array member
                    {
                        result = false;
                        break;
                    }
                    value = converter(values[i], type);
                    result = dimension.SetItem(target, indexes, value);
                    if (result == false)
                    {
                        break;
                    }

                    // IncreaseIndex returns false once the last index has been passed. From then
                    // on, only the member end may follow.
                    ended = dimension.IncreaseIndex(ref indexes) == false;
                }

                if (result == false)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Read member value array initialization parameters and the array itself.
        /// </summary>
        /// <param name="reader">An instance of 'StreamReader'.</param>
        /// <param name="ad">Array 'TypeDescriptor'.</param>
        /// <param name="target">Array element 'TypeDescriptor' target value type.</param>
        /// <param name="converter">Delegate instance that convert a value from string to object instance.</param>
        /// <param name="parameters">String containing array initialization parameters.</param>
        /// <param name="value">Member value line value ('NULL').</param>
        /// <param name="data">Data array read.</param>
        /// <param name="dimension">Array 'ArrayDimension' instance.</param>
        /// <returns></returns>
        private bool ReadArray(StreamReader reader, ArrayTypeDescriptor ad, Type target, StringToObjectConverter converter, string parameters, string value, out Array data, out ArrayDimension dimension)
        {
            data = null;
            dimension = null;
            bool result = false;

            // in a case of single null reference
            if (string.IsNullOrEmpty(parameters) && value == "NULL")
            {
                string line = reader.ReadLine();
                result =Utilities.IsMemberEnd(line);
            }
            // else other field member case
            else  if (string.IsNullOrEmpty(parameters) == false && value != "NULL")
            {
                // parse parameters string
                result = ArrayDimension.ParseParameters(parameters, ad.ArrayType, ad.ArrayRank, out dimension);
                    
                if (result == true)
                {
                    data = dimension.CreateCopyContainer(target);
                    result = ReadArrayData(reader, target, converter, dimension, ref data);
                }
            }

            return result;
        }

        /// <summary>
        /// Read member value array.
        /// </summary>
        /// <param name="reader">'StreamReader' instance used to read data.</param>
        /// <param name="descriptor">'TypeDescriptor' of the field value.</param>
        /// <param name="parameters">Member value line parameters.</param>
        /// <param name="value">Value represented by string.</param>
        /// <param name="item">Field value item.</param>
        /// <returns>Returns true if succeeded, false otherwise.</returns>
        private bool ReadMemberValueArray(StreamReader reader, TypeDescriptor descriptor, string parameters, string value, out MemberValueDataItem x)
        {
            x = null;

            ArrayTypeDescriptor ad = descriptor as ArrayTypeDescriptor;
            Array data;
            ArrayDimension dimension;
            bool result;
            try
            {
                // If descriptor is not an ArrayTypeDescriptor, ad is null. The resulting exception
                // is caught and stored as a MemberValueException.
                result = ReadArray(reader, ad, ad.ElementTypeDescriptor.TargetType, Utilities.StringToPrimitive, parameters, value, out data, out dimension);
                if (result)
                {
                    x = new MemberValueArray(ad, dimension, data, false);
                }
            }
            catch (Exception e)
            {
                result = false;
                x = new MemberValueException(e);
            }

            return result;
        }

        /// <summary>
        /// Read member value reference array.
        /// </summary>
        /// <param name="reader">'StreamReader' instance used to read data.</param>
        /// <param name="descriptor">'TypeDescriptor' of the field value.</param>
        /// <param name="parameters">Member value line parameters.</param>
        /// <param name="value">Value represented by string.</param>
        /// <param name="item">Field value item.</param>
        /// <returns>Returns true if succeeded, false otherwise.</returns>
        private bool ReadMemberValueReferenceArray(StreamReader reader, TypeDescriptor descriptor, string parameters, string value, out MemberValueDataItem x)
        {
            x = null;

            ArrayTypeDescriptor ad = descriptor as ArrayTypeDescriptor;
            Array data;
            ArrayDimension dimension;
            bool result;
            try
            {
                // Elements are read as ID64 addresses rather than objects. The true flag marks the
                // array for resolution in RestoreReferenceArray.
                result = ReadArray(reader, ad, typeof(ID64), ID64.StringConverter, parameters, value, out data, out dimension);
                if (result)
                {
                    x = new MemberValueArray(ad, dimension, data, true);
                }
            }
            catch (Exception e)
            {
                result = false;
                x = new MemberValueException(e);
            }

            return result;
        }

        private bool ReadStream(StreamReader reader, StreamTypeDescriptor sd, string parameters, string value, out Stream data)
        {
            data = null;
            bool result = false;

            // in a case of single null reference
            if (string.IsNullOrEmpty(parameters) && value == "NULL")
            {
                string line = reader.ReadLine();
                result = Utilities.IsMemberEnd(line);
            }
            // else other field member case
            else if (string.IsNullOrEmpty(parameters) == false && value != "NULL")
            {
                // parse parameters string
                UInt64 length, pos;
                result = Utilities.ParseStreamParameters(parameters, out length, out pos);

                if (result == true)
                {
                    // create an instance of stream
                    object vdata;
                    // The stream instance comes from the Instantiatializer and must be a Stream.
                    // Any other object fails the member.
                    result = this.instantializer.Instantiate(sd, out vdata);
                    if (result == true)
                    {
                        data = vdata as Stream;
                        result = data != null;
                        if (result == true)
                        {
                            result = this.ReadStreamData(reader, length, pos, ref data);
                            if (result == true)
                            {
                                string line = reader.ReadLine();
                                result = Utilities.IsMemberEnd(line);
                            }
                        }
                    }
                }
            }

            return result;
        }

        private bool ReadStreamData(StreamReader reader, UInt64 length, UInt64 pos, ref Stream data)
        {
            // With a length of zero there is no data line, so the next line read must be the
            // member end.
            if (length == 0) return true;
            // Copy Base64 decoded data to the stream, start from 'pos'
            Utilities.CopyValueToStream(reader, length, pos, data);
            // move to the end of line
            reader.ReadLine();
            return true;
        }

        private bool ReadMemberValueBinary(StreamReader reader, TypeDescriptor descriptor, string parameters, string value, out MemberValueDataItem x)
        {
            x = null;

            StreamTypeDescriptor sd = descriptor as StreamTypeDescriptor;
            Stream data;
            bool result;
            try
            {
                result = ReadStream(reader, sd, parameters, value, out data);
                if (result)
                {
                    x = new MemberValueStream(sd, data);
                }
            }
            catch (Exception e)
            {
                result = false;
                x = new MemberValueException(e);
            }

            return result;
        }

        private bool ReadMemberValueExternal(StreamReader reader, TypeDescriptor descriptor, string parameters, string value, out MemberValueDataItem x)
        {
            throw new NotImplementedException("ReadMemberValueExternal");
        }

        #region ReadStructure restoration control

        protected bool SetItemsLength(UInt64 id)
        {
            bool result = false;

            if (this.items == null)
            {
                this.items = new List<BaseObjectDataItem>();
                result = true;
            }

            // The list is indexed by int, so ids at or above int.MaxValue cannot have a slot and
            // are rejected.
            if (id >= int.MaxValue)
            {
                return false;
            }

            // The return value is true only when the list was just created or has grown. An id
            // already inside the list returns false even though the slot exists.
            UInt64 idc = (UInt64)(this.items.Count);
            if (id >= idc)
            {
                result = true;
                // Fills every missing slot up to and including id with a placeholder, so items can
                // arrive out of order. For example, with Count 2 and id 5, slots 2 to 5 are added
                // and Count becomes 6. A later item with an id already in range simply overwrites
                // its slot, so with duplicate ids the last one read wins.
                for (UInt64 i = idc; i <= id; i++)
                {
                    BaseObjectDataItem item = new UnassignedErrorObjectDataItem(i, null);
                    this.items.Add(item);
                }
            }

            return result;
        }

        protected void SetObjectItem(BaseObjectDataItem item)
        {
            // A null item leaves its slot untouched. This happens, for example, when an object's
            // begin line was missing. The slot then keeps whatever placeholder SetItemsLength put
            // there, if any.
            if (item == null || item.ID64 >= int.MaxValue)
            {
                return;
            }

            this.SetItemsLength(item.ID64);
            this.items[(int)item.ID64] = item;
        }

        #endregion

        #region Object construction logic

        /// <summary>
        /// Restore object and it's inner reference fields for all items.
        /// This method can fail leaving ReadStructure in a partially restored mode.
        /// </summary>
        /// <returns>Returns true in a case of successful restoration, false otherwise.</returns>
        public bool Reconstruct()
        {
            // Three passes in a fixed order. Every object is created first so that any reference
            // can point at a live instance. Non-reference fields are assigned next. References are
            // resolved last, once every Source exists. Swapping the passes would assign null or
            // stale instances.
            bool result = this.ItemCount != 0;
            if (result == true)
            {
                // Instantiating objects
                UInt64 analyzedObjectsCount = this.InstantiateObjects();
                // Restoration needs at least one instance. With none, the later passes are skipped
                // and false is returned.
                result = analyzedObjectsCount != 0;
                if (result == true)
                {
                    // Reconstructing instantiated objects
                    this.ReconstructObjects();

                    // Restoring references
                    this.RestoreReferenceData();
                }
            }
            return result;
        }

        protected virtual UInt64 InstantiateObjects()
        {
            UInt64 analyzedObjectsCount = 0;
            int itemCount = (int)this.ItemCount;
            for (int i = 0; i < itemCount; i++)
            {
                ObjectDataItem totalItem = items[i] as ObjectDataItem;
                // Strings and primitives hold their values already, so only structured items are
                // instantiated. Error items and items with error types are left out.
                if (totalItem == null || totalItem is ErrorObjectDataItem) { continue; }
                TypeDescriptor itemTotalType = totalItem.Type;
                if (itemTotalType is ErrorTypeDescriptor) { continue; }

                bool wrapped = false;
                Type wrappedType = null;
                TypeDescriptor wrappedDescriptor = null;
                ObjectWrapper itemWrapper = null;

                object newWrapperInstance;
                // When the type provider supplies a wrapper type, fields are assigned to the
                // wrapper instance. AssignDataToObject later copies them onto the object. If the
                // wrapper cannot be built, the object is filled directly.
                if (typeProvider != null && typeProvider.Wrapper != null)
                {
                    wrapped = typeProvider.Wrapper(itemTotalType.TargetType, out wrappedType);
                    if (wrapped == true)
                    {
                        wrappedDescriptor = GetTypeDescriptor(wrappedType);
                        wrapped = wrappedDescriptor != null;
                        if (wrapped == true)
                        {
                            wrapped = instantializer.Instantiate(wrappedDescriptor, out newWrapperInstance); // instantiable type descriptor
                            if (wrapped == true)
                            {
                                itemWrapper = newWrapperInstance as ObjectWrapper;
                                wrapped = newWrapperInstance != null;
                            }
                        }
                    }
                }
                object newInstance;
                bool instantiated = instantializer.Instantiate(itemTotalType, out newInstance);
                if (instantiated == true)
                {
                    totalItem.Source = newInstance;
                    if (wrapped == true)
                    {
                        totalItem.Wrapper = itemWrapper;
                        totalItem.WrapperType = wrappedDescriptor;
                    }
                    analyzedObjectsCount++;
                }
                else
                {
                    // The slot is replaced so that later passes and references see that this
                    // object has no instance.
                    this.items[i] = new NotInstantiatedErrorObjectDataItem(totalItem);
                    continue;
                }
            }
            return analyzedObjectsCount;
        }

        protected virtual UInt64 ReconstructObjects()
        {
            UInt64 restoredFields = 0;
            // Counts the items that had at least one field assigned.
            int itemCount = (int)this.ItemCount;
            for (int i = 0; i < itemCount; i++)
            {
                ObjectDataItem totalItem = items[i] as ObjectDataItem;
                if (totalItem == null) { continue; }

                if (ReconstructObjectData(totalItem) == true)
                {
                    restoredFields++;
                }
            }
            return restoredFields;
        }

        protected virtual UInt64 RestoreObjectReferenceData(ObjectDataItem item)
        {
            if (item == null || item.ReferencesRestored == true) return 0;
            UInt64 count = 0;

            // The flag is set before any field is visited, so a cycle such as A referencing B
            // referencing A stops at the second visit instead of recursing without end. Recursion
            // depth still grows with the length of a reference chain.
            item.ReferencesRestored = true; // Mark as restored

            StructuredTypeDescriptor std;
            object targetItem;
            if (item.IsWrapped == true)
            {
                targetItem = item.Wrapper;
                std = item.WrapperType as StructuredTypeDescriptor;
            }
            else
            {
                targetItem = item.Source;
                std = item.Type as StructuredTypeDescriptor;
            }
            if (std != null && targetItem != null)
            {
                int fieldCount = item.Fields.Count;
                if (fieldCount > 0)
                {
                    int memberCount = std.FieldCount;
                    if (memberCount > 0)
                    {
                        for (int i = 0; i < fieldCount; i++)
                        {
                            try
                            {
                                // Reference field
                                {
                                    MemberValueReference mvu = item.Fields[i].MemberValue as MemberValueReference;
                                    if (mvu != null)
                                    {
                                        bool ok = true;
                                        if (mvu.MemberReference != null)
                                        {
                                            BaseObjectDataItem bodi = FindDataItem(mvu.MemberReference.ID64);
                                            if (bodi != null)
                                            {
                                                mvu.MemberReference = bodi;
                                                ObjectDataItem odi = bodi as ObjectDataItem;
                                                if (odi != null) 
                                                {
                                                    // Restore the referenced object as well
                                                    if (odi is ErrorObjectDataItem == false && odi.ReferencesRestored == false)
                                                    {
                                                        // The referenced item is restored first so that, if
                                                        // it is wrapped, AssignDataToObject has already run
                                                        // and possibly replaced its Source. The field below
                                                        // then receives the final instance.
                                                        count += RestoreObjectReferenceData(odi);
                                                    }
                                                }
                                                // A reference to an error item leaves the field
                                                // unassigned.
                                                if (odi is ErrorObjectDataItem)
                                                {
                                                    ok = false;
                                                }
                                            }
                                            else
                                            {
                                                ok = false;
                                                // An id with no slot is recorded as not found, and
                                                // the field keeps its default value.
                                                mvu.MemberReference = new ReferenceNotFoundErrorObjectDataItem(mvu.MemberReference.ID64, mvu.MemberReference.Type);
                                            }
                                        }
                                        if (ok == true)
                                        {
                                            FieldInfo finfo;
                                            if (FindField(item.Fields[i].MemberName, std, out finfo) == true)
                                            {
                                                if (AssignField(targetItem, item.Fields[i], finfo) == true)
                                                {
                                                    count++;
                                                }
                                            }
                                            else
                                            {
                                                item.Fields[i] = new FieldDataItemNotFoundError(item.Fields[i] as FieldDataItem);
                                            }
                                        }
                                    }
                                }

                                // Reference array
                                {
                                    MemberValueArray mva = item.Fields[i].MemberValue as MemberValueArray;
                                    if (mva != null)
                                    {
                                        // The array instance was created empty and assigned to the
                                        // field during ReconstructObjectData. This pass fills that
                                        // same instance in place, so the field sees the resolved
                                        // elements without a second assignment.
                                        count += RestoreReferenceArray(mva);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // A failure in one field replaces only that field with an error,
                                // and the loop goes on with the remaining fields.
                                item.Fields[i] = new FieldDataItemExceptionError(e);
                            }
                        }
                    }
                }
                // Runs once per item, after all its fields have been assigned to the wrapper. The
                // object may be replaced, for example when a value type is re-boxed, so Source is
                // updated.
                if (item.IsWrapped == true)
                {
                    object targetObject = item.Source;
                    item.Wrapper.AssignDataToObject(ref targetObject);
                    if (item.Source != targetObject)
                    {
                        item.Source = targetObject;
                    }
                }
            }

            return count;
        }

        protected virtual UInt64 RestoreReferenceData()
        {
            UInt64 count = 0;
            if (this.items != null)
            {
                foreach (BaseObjectDataItem dataItem in this.items)
                {
                    ObjectDataItem obitem = dataItem as ObjectDataItem;
                    if (obitem == null) continue;
                    count += RestoreObjectReferenceData(obitem);
                }
            }
            return count;
        }

        protected virtual bool FindField(string name, StructuredTypeDescriptor type, out FieldInfo field)
        {
            field = null;
            // Member names must match a key of the descriptor's Fields dictionary exactly.
            bool ok = type.Fields.ContainsKey(name);
            if (ok == true)
            {
                field = type.Fields[name];
            }

            return ok;
        }

        /// <summary>
        /// Restore inner references in object data.
        /// </summary>
        /// <returns>Returns true in a case of successful reconstruction, false otherwise.</returns>
        protected virtual bool ReconstructObjectData(ObjectDataItem item)
        {
            bool result = false; // unsuccessful under default conditions

            StructuredTypeDescriptor std;
            object targetItem;
            if (item.IsWrapped == true)
            {
                std = item.WrapperType as StructuredTypeDescriptor;
                targetItem = item.Wrapper;
            }
            else
            {
                std = item.Type as StructuredTypeDescriptor;
                targetItem = item.Source;
            }

            if (std != null && targetItem != null)
            {
                int fieldCount = item.Fields.Count;
                if (fieldCount > 0)
                {
                    int memberCount = std.FieldCount;
                    if (memberCount > 0)
                    {
                        for (int i = 0; i < fieldCount; i++)
                        {
                            try
                            {
                                // Fields that failed while reading are never assigned, so the
                                // object field keeps its default value.
                                if (item.Fields[i] is FieldDataItemError == false)
                                {
                                    // References are skipped here because their targets are
                                    // resolved in RestoreReferenceData. Reference arrays carry a
                                    // MemberValueArray rather than a MemberValueReference, so they
                                    // pass this test and are assigned now as an empty container.
                                    if (item.Fields[i].MemberValue as MemberValueReference == null)
                                    {
                                        FieldInfo finfo;
                                        if (FindField(item.Fields[i].MemberName, std, out finfo) == true)
                                        {
                                            if (AssignField(targetItem, item.Fields[i], finfo) == true)
                                            {
                                                // True when at least one field was assigned.
                                                result = true;
                                            }
                                        }
                                        else
                                        {
                                            item.Fields[i] = new FieldDataItemNotFoundError(item.Fields[i] as FieldDataItem);
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Look for a 'ReferenceObjectDataItem' by id64 address in inner references dictionary.
        /// </summary>
        /// <param name="id">Id64 address of an object.</param>
        /// <returns>Found reference data item or null.</returns>
        protected ObjectDataItem FindReference(UInt64 id)
        {
            ObjectDataItem refData = null;
            if (references.ContainsKey(id) == true)
            {
                refData = references[id];
            }
            return refData;
        }

        /// <summary>
        /// Find referenced data item by id64 address.
        /// </summary>
        /// <param name="id">Id64 address of an object.</param>
        /// <returns>Found reference data item or null.</returns>
        protected BaseObjectDataItem FindDataItem(UInt64 id)
        {
            BaseObjectDataItem dataitem = null;
            // Ids beyond the list return null. Ids inside it may return a placeholder or an error
            // item.
            if (id < this.ItemCount)
            {
                dataitem = this.items[(int)id];
            }
            return dataitem;
        }

        /// <summary>
        /// Add object data item to inner references dictionary.
        /// </summary>
        /// <param name="reference"></param>
        protected void AddReference(ObjectDataItem reference)
        {
            // Dictionary.Add throws ArgumentException when an id is already present.
            this.references.Add(reference.ID64, reference);
        }

        /// <summary>
        /// Restore references inside reference array.
        /// </summary>
        /// <param name="refArray">Member value array holding reference id64 addresses and the target array.</param>
        /// <returns>Returns references restored.</returns>
        protected virtual UInt64 RestoreReferenceArray(MemberValueArray refArray)
        {
            UInt64 count = 0;
            Array targetArray = null;

            if (refArray.Dimension != null)
            {
                Type elType = (refArray.Type as ArrayTypeDescriptor).ElementTypeDescriptor.TargetType;
                targetArray = refArray.SourceArray;

                if (targetArray != null)
                {
                    int[] indexes = refArray.Dimension.CreateIndexes();
                    // Walks every index of the address container. A null address, an unknown id or
                    // an Unassigned slot leaves that element at its default value.
                    bool ended = refArray.ReferencesContainer == null || refArray.ReferencesContainer.LongLength <= 0;

                    while (ended == false)
                    {
                        object vobj;
                        bool vok = refArray.Dimension.GetItem(refArray.ReferencesContainer, indexes, out vobj);
                        if (vok == true)
                        {
                            ID64 refAddr = vobj as ID64;
                            vobj = null;
                            bool rok = false;
                            if (refAddr != null)
                            {
                                BaseObjectDataItem refrDataItem = FindDataItem(refAddr.ID);
                                if (refrDataItem != null && refrDataItem != BaseObjectDataItem.Unassigned)
                                {
                                    ObjectDataItem refObjDataItem = refrDataItem as ObjectDataItem;
                                    if (refObjDataItem != null && refObjDataItem is ErrorObjectDataItem == false)
                                    {
                                        if (refObjDataItem.ReferencesRestored == false)
                                        {
                                            // The referenced item is restored first, so a wrapped
                                            // item's final Source is what gets stored in the
                                            // array.
                                            count += RestoreObjectReferenceData(refObjDataItem);
                                        }
                                    }
                                    // Error items found under an address still store their Source
                                    // in the array.
                                    vobj = refrDataItem.Source;
                                    rok = true;
                                }
                            }
                            if (rok == true)
                            {
                                if (refArray.Dimension.SetItem(targetArray, indexes, vobj) == true)
                                {
                                    count++;
                                }
                            }
                        }

                        ended = refArray.Dimension.IncreaseIndex(ref indexes) == false;
                    }
                }
            }

            return count;
        }

        protected virtual bool AssignField(object target, MemberDataItem fieldData, FieldInfo field)
        {
            bool result = false;

            switch (fieldData.Type.StorageType)
            {
                case StorageType.Primitive:
                    {
                        MemberValueValue mvd = fieldData.MemberValue as MemberValueValue;
                        result = mvd != null;
                        if (result == true)
                        {
                            result = AssignPrimitiveField(target, mvd, field);
                        }
                    }
                    break;
                case StorageType.String:
                    {
                        MemberValueReference mvr = fieldData.MemberValue as MemberValueReference;
                        if (mvr != null)
                        {
                            StringDataItem sd = mvr.MemberReference as StringDataItem;
                            if (sd == null)
                            {
                                this.AssignNullFieldValue(target, field);
                                result = true;
                            }
                            else
                            {
                                // The placeholder built while reading is swapped for the real item
                                // stored under that id. Only a StringDataItem in that slot can be
                                // assigned. Any other type throws InvalidCastException, which the
                                // caller catches.
                                BaseObjectDataItem fdata = this.FindDataItem(sd.ID64);
                                if (fdata != null)
                                {
                                    result = true;
                                    mvr.MemberReference = fdata;

                                    if (fdata != BaseObjectDataItem.Unassigned)
                                    {
                                        StringDataItem sode = (StringDataItem)fdata;
                                        result = this.AssignStringField(target, sode, field);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case StorageType.Structured:
                    {
                        MemberValueReference mvr = fieldData.MemberValue as MemberValueReference;
                        if (mvr != null)
                        {
                            BaseObjectDataItem sd = mvr.MemberReference;
                            if (sd == null)
                            {
                                this.AssignNullFieldValue(target, field);
                                result = true;
                            }
                            else
                            {
                                // The references dictionary is consulted first. The items list is
                                // searched only when the id is not there.
                                BaseObjectDataItem fdata = this.FindReference(sd.ID64);
                                if (fdata == null)
                                {
                                    fdata = this.FindDataItem(sd.ID64);
                                    if (fdata != null)
                                    {
                                        mvr.MemberReference = fdata;

                                        // Placeholders and error items are linked but not
                                        // assigned, and result stays false.
                                        if (fdata != BaseObjectDataItem.Unassigned && (fdata is ErrorObjectDataItem) == false)
                                        {
                                            result = this.AssignReferenceField(target, fdata, field);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                case StorageType.Array:
                    {
                        MemberValueArray mva = fieldData.MemberValue as MemberValueArray;
                        if (mva != null)
                        {
                            switch (mva.ElementType)
                            {
                                case ArrayElementType.Reference:
                                    if (mva.Dimension != null)
                                    {
                                        Type elType = (mva.Type as ArrayTypeDescriptor).ElementTypeDescriptor.TargetType;
                                        // A reference array gets a fresh container of the element
                                        // type sized from the parsed dimension. It is assigned to
                                        // the field now while still holding default values, and
                                        // RestoreReferenceArray fills it later from the id64
                                        // addresses in ReferencesContainer.
                                        Array array = mva.Dimension.CreateCopyContainer(elType);
                                        mva.SourceArray = array;
                                    }
                                    result = AssignArrayField(target, mva, field);
                                    break;
                                case ArrayElementType.Value:
                                    result = AssignArrayField(target, mva, field);
                                    break;
                                default:
                                    throw new NotImplementedException("Array element type = " + mva.ElementType.ToString());
                            }
                        }
                    }
                    break;
                case StorageType.Stream:
                    {
                        MemberValueStream mvs = fieldData.MemberValue as MemberValueStream;
                        if (mvs != null)
                        {
                            result = this.AssignStreamField(target, mvs, field);
                        }
                    }
                    break;
                default:
                    throw new NotImplementedException("Assign field: storage type = " + fieldData.Type.StorageType.ToString());
            }

            return result;
        }

        protected virtual bool AssignPrimitiveField(object target, MemberValueValue memberValue, FieldInfo field)
        {
            bool result = true;

            // FieldInfo.SetValue throws ArgumentException when the value does not match the field
            // type. On a boxed value-type target it changes the boxed copy held in Source.
            field.SetValue(target, memberValue.MemberValue);

            return result;
        }

        protected virtual void DisposeFieldValue(object target, FieldInfo field)
        {
            // Disposes the current value when it is IDisposable. The field itself keeps its
            // reference.
            object fieldValue = field.GetValue(target);
            if (fieldValue != null)
            {
                IDisposable disp = fieldValue as IDisposable;
                if (disp != null)
                {
                    disp.Dispose();
                }
            }
        }

        protected virtual void AssignNullFieldValue(object target, FieldInfo field)
        {
            field.SetValue(target, null);
        }

        protected virtual bool AssignStringField(object target, StringDataItem sref, FieldInfo field)
        {
            bool result = true;

            field.SetValue(target, sref.SourceString);

            return result;
        }

        protected virtual bool AssignReferenceField(object target, BaseObjectDataItem reference, FieldInfo field)
        {
            bool result = true;

            field.SetValue(target, reference.Source);

            return result;
        }

        protected virtual bool AssignArrayField(object target, MemberValueArray memberArray, FieldInfo field)
        {
            bool result = true;

            field.SetValue(target, memberArray.SourceArray);

            return result;
        }

        protected virtual bool AssignStreamField(object target, MemberValueStream memberStream, FieldInfo field)
        {
            bool result = true;

            field.SetValue(target, memberStream.MemberStream);

            return result;
        }

        /// <summary>
        /// Get the root object instance.
        /// </summary>
        public object RootObject
        {
            get
            {
                // The item with id 0 is taken as the root and must be an ObjectDataItem.
                if (this.items == null || this.items.Count == 0)
                {
                    return null;
                }
                return (this.items[0] as ObjectDataItem).Source;
            }
        }
        #endregion
    }
}
