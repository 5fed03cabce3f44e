/*
 * Provides the reflection, text-parsing and stream helpers behind a line-based serialization
 * format. A type's instance fields and properties are walked from the base class down and then
 * filtered by type. Member names, array shapes and generic type names go to and from strings, and
 * primitives are converted with the invariant culture. Sectioned, object and member lines are
 * recognised by fixed tokens and delimiters. Raw UTF-16 string data and binary payloads are copied
 * between a StreamReader/StreamWriter's base stream and other streams. A static constructor fills
 * the shared unsupported-type list and the StreamReader field handles once, before any member
 * runs.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;

namespace TALBERO.Saving
{
    public static class Utilities
    {
        #region Unserializable types

        /// <summary>
        /// Types rejected by TypeNotSupported. It is built once in the static constructor from
        /// GetSystemUnserializable and only read afterwards.
        /// </summary>
        private static List<Type> unserializableTypes;

        /// <summary>
        /// Gathers every type in the System.Runtime.InteropServices namespace of the core library,
        /// which is the assembly that holds int. It then adds every class in any loaded assembly
        /// whose base-class chain reaches one of those types. Interfaces are not followed, only
        /// BaseType links.
        /// </summary>
        private static List<Type> GetSystemUnserializable()
        {
            List<Type> systemUnserializables = new List<Type>();

            // COMUtilities
            Assembly mscorlib = Assembly.GetAssembly(typeof(int));
            // The same array variable is reused for each assembly's types below.
            Type[] allTypes = mscorlib.GetTypes();
            string comNamespace = "System.Runtime.InteropServices";
            for (int i = 0; i < allTypes.Length; i++)
            {
                if (allTypes[i].Namespace == comNamespace) systemUnserializables.Add(allTypes[i]);
            }

            // The scan covers only assemblies already loaded when the static constructor runs;
            // ones loaded later are not included.
            Assembly[] allAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            for (int i = 0; i < allAssemblies.Length; i++)
            {
                // GetTypes can throw for assemblies with unloadable types; the exception is
                // swallowed and the scan goes on.
                try { allTypes = allAssemblies[i].GetTypes(); }
                catch (Exception) { /*ignore reflection errors*/ }
                for (int j = 0; j < allTypes.Length; j++)
                {
                    // find subclasses of types we've found
                    Type currentType = allTypes[j];
                    Type baseType = currentType.BaseType;
                    // Climbs the inheritance chain and stops at object. The first ancestor already
                    // in the list marks the type, and the type is added at most once.
                    while (baseType != null && baseType != typeof(Object))
                    {
                        if (systemUnserializables.Contains(baseType) && !systemUnserializables.Contains(currentType))
                        {
                            systemUnserializables.Add(currentType);
                            break;
                        }
                        baseType = baseType.BaseType;
                    }
                }
            }

            return systemUnserializables;
        }

        #endregion

        #region StreamReader members

        /// <summary>
        /// Reflection handles to non-public StreamReader buffer fields, resolved once by name. The
        /// GetStreamReader* helpers read them so that the base stream position can be matched to
        /// what the reader has actually consumed.
        /// </summary>
        private static readonly Type StreamReaderType;
        private static readonly System.Reflection.FieldInfo StreamReaderCharLenField;
        private static readonly System.Reflection.FieldInfo StreamReaderCharPosField;
        private static readonly System.Reflection.FieldInfo StreamReaderByteLenField;
        private static readonly System.Reflection.FieldInfo StreamReaderBytePosField;

        #endregion

        #region Construction

        /// <summary>
        /// The StreamReader field handles are fetched first and the unsupported-type list is built
        /// second. Both must exist before TypeNotSupported or the stream helpers are called.
        /// </summary>
        static Utilities()
        {
            StreamReaderType = typeof(StreamReader);
            StreamReaderCharLenField = StreamReaderType.GetField("_charLen", BindingFlags.Instance | BindingFlags.NonPublic);
            StreamReaderCharPosField = StreamReaderType.GetField("_charPos", BindingFlags.Instance | BindingFlags.NonPublic);
            StreamReaderByteLenField = StreamReaderType.GetField("_byteLen", BindingFlags.Instance | BindingFlags.NonPublic);
            StreamReaderBytePosField = StreamReaderType.GetField("_bytePos", BindingFlags.Instance | BindingFlags.NonPublic);

            unserializableTypes = new List<Type>();
            List<Type> systemUnserializable = GetSystemUnserializable();
            unserializableTypes.AddRange(systemUnserializable);
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Returns false for delegates, exceptions, attributes and EventHandler subclasses, and
        /// true otherwise. IsSubclassOf excludes the type itself, so typeof(Exception) alone
        /// returns true.
        /// </summary>
        public static bool NeededForSerialization(Type t)
        {
            bool rc = true;
            if (t.IsSubclassOf(typeof(Delegate)))
                rc = false;
            else if (t.IsSubclassOf(typeof(Exception)))
                rc = false;
            else if (t.IsSubclassOf(typeof(Attribute)))
                rc = false;
            else if (t.IsSubclassOf(typeof(EventHandler)))
                rc = false;
            return rc;
        }

        /// <summary>
        /// Lists only the fields and properties declared directly on this type, public or not,
        /// including compiler-generated backing fields. members stays null when the type declares
        /// no instance members at all. It is an empty list with a count of 0 when members exist but
        /// none is a field or property.
        /// </summary>
        public static int GetTypeDataMembers(Type type, out List<MemberInfo> members)
        {
            int count = 0;
            members = null;
            MemberInfo[] info = type.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (info != null && info.Length > 0)
            {
                members = new List<MemberInfo>();
                for (int i = 0; i < info.Length; ++i)
                {
                    var mtype = info[i].MemberType;
                    if (mtype == MemberTypes.Field || mtype == MemberTypes.Property)
                    {
                        members.Add(info[i]);
                        ++count;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Walks from target up to, but not including, object, and stops there. The result holds
        /// inherited members too, with base-class members placed first.
        /// </summary>
        public static int GetAllTypeDataMembers(Type target, out List<MemberInfo> members)
        {
            int     count;
            Type    type;
            members = null;
            // access to the fields and properties starting from the bottom
            if (target != null)
            {
                type = target;
                while (type != null && type != typeof(object))
                {
                    List<MemberInfo> childInfos;
                    int childCount;
                    childCount = GetTypeDataMembers(type, out childInfos);
                    if (childCount > 0)
                    {
                        // The list is created lazily, so members stays null when no level in the
                        // hierarchy contributes a field or property.
                        if (members == null) members = new List<MemberInfo>();
                        // Each level's members are inserted at the front in their own order. For
                        // Derived:Base, Derived gives [d1,d2], then Base's [b1] goes at index 0,
                        // giving [b1,d1,d2].
                        int index = 0;
                        for (int i = 0; i < childInfos.Count; ++i, ++index)
                        {
                            members.Insert(index, childInfos[i]);
                        }
                    }
                    type = type.BaseType;
                }
            }
            // The count is taken from the merged list rather than summed, so it always equals
            // members.Count, or 0 when members is null.
            if (members != null) count = members.Count; else count = 0;
            return count;
        }

        /// <summary>
        /// Same result as GetAllTypeDataMembers on the runtime type of source. Returns 0 with
        /// members null when source is null.
        /// </summary>
        public static int GetAllDataMembers(Object source, out List<MemberInfo> members)
        {
            int         count;
            Type        type;
            members = null;
            // sanity check
            count = 0;
            if (source != null)
            {
                // work with data through reflection
                type = source.GetType();
                count = GetAllTypeDataMembers(type, out members);
            }
            return count;
        }

        // fragile - depends on the actual name of backing fields generated by C# compiler
        public static bool IsBackingField(MemberInfo info, out string PropertyName)
        {
            // Recognises names of the form "<Name>k__BackingField". The text between a leading '<'
            // and the first '>' becomes PropertyName, for example "Name". Non-field members always
            // return false.
            PropertyName = null;
            FieldInfo fInfo = info as FieldInfo;
            if(fInfo != null)
            {
                string fname = fInfo.Name;
                int li = fname.IndexOf('<');
                int ri = fname.IndexOf('>');
                // This is the back field of the property
                if (li == 0 && ri > 0)
                {
                    PropertyName = fname.Substring(li + 1, ri - li - 1);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lets a backing field and its property share the same stored name.
        /// "&lt;Age&gt;k__BackingField" maps to "Age", and any other member keeps its own Name.
        /// </summary>
        public static string GetMemberName(MemberInfo info)
        {
            string name;
            if (IsBackingField(info, out name))
            {
                return name;
            }
            else
            {
                return info.Name;
            }
        }

        /// <summary>
        /// Only delegate-derived types are excluded here; everything else counts as storable at
        /// this level.
        /// </summary>
        public static bool TypeNotStored(Type type)
        {
            bool rc;
            rc = type.IsSubclassOf(typeof(Delegate));
            return rc;
        }

        /// <summary>
        /// Pointers, IntPtr, UIntPtr and any type found by the static constructor's interop scan
        /// are rejected.
        /// </summary>
        public static bool TypeNotSupported(Type type)
        {
            bool rc;
            rc = type.IsPointer
                || type == typeof(IntPtr) || type == typeof(UIntPtr)
                || unserializableTypes.Contains(type)
                ;
            return rc;
        }

        /// <summary>
        /// A type is stored only when it passes both TypeNotStored and TypeNotSupported.
        /// </summary>
        public static bool TypeIsStored(Type type)
        {
            bool rc;
            rc = !TypeNotStored(type) && !TypeNotSupported(type);
            return rc;
        }

        /// <summary>
        /// Keeps fields whose type is storable and which lack the NonSerialized attribute;
        /// IsNotSerialized reflects that flag. fields stays null when nothing is kept, and the
        /// returned count matches fields.Count.
        /// </summary>
        public static int SelectStoredFields(List<MemberInfo> members, out List<FieldInfo> fields)
        {
            int         count = 0;
            fields = null;
            if (members != null && members.Count > 0)
            {
                for (int i = 0; i < members.Count; ++i)
                {
                    FieldInfo finfo = members[i] as FieldInfo;
                    if (finfo != null && TypeIsStored(finfo.FieldType) && finfo.IsNotSerialized == false)
                    {
                        if (fields == null) fields = new List<FieldInfo>();
                        fields.Add(finfo);
                        ++count;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// A property is kept only if its type is storable, it has no index parameters, and both
        /// accessors are public and non-abstract. GetGetMethod and GetSetMethod with no arguments
        /// return null for non-public accessors, so read-only, write-only and privately-set
        /// properties drop out here. properties stays null when none qualify.
        /// </summary>
        public static int SelectStoredProperties(List<MemberInfo> members, out List<PropertyInfo> properties)
        {
            int         count = 0;
            properties = null;
            if (members != null && members.Count > 0)
            {
                for (int i = 0; i < members.Count; ++i)
                {
                    PropertyInfo pinfo = members[i] as PropertyInfo;
                    if (pinfo != null && TypeIsStored(pinfo.PropertyType))
                    {
                        MethodInfo getMethod = pinfo.GetGetMethod();
                        MethodInfo setMethod = pinfo.GetSetMethod();
                        if (getMethod != null && setMethod != null && pinfo.GetIndexParameters().Length == 0)
                        {
                            if (getMethod.IsPublic && setMethod.IsPublic && getMethod.IsAbstract == false && setMethod.IsAbstract == false)
                            {
                                if (properties == null) properties = new List<PropertyInfo>();
                                properties.Add(pinfo);
                                ++count;
                            }
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Keeps every field regardless of its type or serialization attributes, unlike
        /// SelectStoredFields.
        /// </summary>
        public static int SelectFields(List<MemberInfo> members, out List<FieldInfo> fields)
        {
            int         count = 0;
            fields = null;
            if (members != null && members.Count > 0)
            {
                for (int i = 0; i < members.Count; ++i)
                {
                    FieldInfo finfo = members[i] as FieldInfo;
                    if (finfo != null)
                    {
                        if (fields == null) fields = new List<FieldInfo>();
                        fields.Add(finfo);
                        ++count;
                    }
                }
            }
            return count;
        }

        // find stored properties that can be accessed and modified (have public setters and getters)
        public static int GetStoredProperties(Object source, out List<PropertyInfo> properties)
        {
            int                 count;
            List<MemberInfo>    infos;
            properties = null;
            count = GetAllDataMembers(source, out infos);
            if (count > 0)
            {
                count = SelectStoredProperties(infos, out properties);
            }
            return count;
        }

        /// <summary>
        /// Works from a Type rather than an instance. The returned count is that of the filtered
        /// fields, so it can be 0 even when the type has members.
        /// </summary>
        public static int GetStoredFields(Type target, out List<FieldInfo> fields)
        {
            int                 count;
            List<MemberInfo>    infos;
            fields = null;
            count = GetAllTypeDataMembers(target, out infos);
            if (count > 0)
            {
                count = SelectStoredFields(infos, out fields);
            }
            return count;
        }

        /// <summary>
        /// Includes backing fields and fields of types that TypeIsStored would reject, in
        /// base-to-derived order.
        /// </summary>
        public static int GetAllFields(Type target, out List<FieldInfo> fields)
        {
            int                 count;
            List<MemberInfo>    infos;
            fields = null;
            count = GetAllTypeDataMembers(target, out infos);
            if (count > 0)
            {
                count = SelectFields(infos, out fields);
            }
            return count;
        }

        /// <summary>
        /// Returns the first property whose Name matches exactly, case-sensitively. It returns null
        /// for a null or empty list or when nothing matches.
        /// </summary>
        public static PropertyInfo FindProperty(List<PropertyInfo> properties, string name)
        {
            PropertyInfo    info;
            info = null;
            if (properties != null && properties.Count > 0)
            {
                info = properties.Find(p => (p.Name == name));
            }
            return info;
        }

        /// <summary>
        /// Strips the generic arity suffix, so "List`1" becomes "List". A '`' at position 0 leaves
        /// the name unchanged because index must be greater than 0.
        /// </summary>
        public static void RemoveAfterGeneric(ref string name)
        {
            int index = name.IndexOf('`');
            if (index > 0)
                name = name.Substring(0, index);
        }

        /// <summary>
        /// Keeps only the part before the first '+'. "NS.Outer+Inner" becomes "NS.Outer";
        /// ExtractTypeName later appends the nested type's own name.
        /// </summary>
        public static void RemoveAfterNested(ref string name)
        {
            int index = name.IndexOf('+');
            if (index > 0)
                name = name.Substring(0, index);
        }

        // expects trimmed name
        public static bool ExtractArrayIndexes(string name, out string etype, out string indexes)
        {
            // Splits a trailing run of brackets and commas off a type name. It scans backwards
            // from the final ']', and levcount tracks bracket depth. For "int[,][]" the scan sees
            // '[' at 6, ']' at 5, ',' at 4 and '[' at 3, then stops at 't'. That gives etype "int"
            // and indexes "[,][]".
            string      type;
            string      inds;
            int         len;
            int         levcount;
            bool        rc = false;
            type = null;
            inds = null;
            if(string.IsNullOrEmpty(name) == false && name.Length >= 2)
            {
                len = name.Length - 1;
                if(name[len] == ']')
                {
                    int start = -1;
                    levcount = 1;
                    for (int i = len - 1; i >= 0; --i)
                    {
                        // Commas only separate dimensions inside one bracket pair, so they do not
                        // change the depth.
                        if (name[i] == ',')
                        {
                            continue;
                        }
                        if (name[i] == '[')
                        {
                            --levcount;
                        }
                        else if (name[i] == ']')
                        {
                            ++levcount;
                        }
                        else
                        {
                            // Any other character ends the index suffix, which is where the
                            // element type name begins.
                            break;
                        }
                        // Depth 2 would mean a bracket nested inside another, which this suffix
                        // form does not allow, so scanning stops and keeps the last start found.
                        if (levcount >= 2 || levcount < 0) break;
                        // Every time depth returns to 0 a complete "[...]" group has closed, so
                        // start moves left to the beginning of that group.
                        if (levcount == 0)
                        {
                            start = i;
                        }
                    }
                    if (start >= 0)
                    {
                        inds = name.Substring(start);
                        // When the whole string is brackets, for example "[]", etype stays null
                        // and the method still returns true.
                        if (start > 0)
                            type = name.Substring(0, start);
                        rc = true;
                    }
                }
            }
            etype = type;
            indexes = inds;
            return rc;
        }

        /// <summary>
        /// Builds the bracket suffix for an array shape. Rank 3 Regular gives "[,,]", and rank 3
        /// Irregular gives "[][][]". Rank 0 or below returns an empty string without checking the
        /// array type.
        /// </summary>
        public static string GetArrayIndexes(int rank, ArrayType at)
        {
            string inds = string.Empty;
            if (rank > 0)
            {
                switch (at)
                {
                    case ArrayType.Regular:
                        {
                            inds += '[';
                            // One comma per dimension beyond the first, so rank 1 gives "[]".
                            for (int i = 2; i <= rank; ++i) inds += ',';
                            inds += ']';
                        }
                        break;
                    case ArrayType.Irregular:
                        {
                            for (int i = 1; i <= rank; ++i)
                            {
                                inds += '[';
                                inds += ']';
                            }
                        }
                        break;
                    default:
                        throw new ArgumentException("Unsupported array type " + at);
                }
            }
            return inds;
        }

        // expects trimmed data
        public static bool GetArrayType(string indexes, out int rank, out ArrayType aType)
        {
            int         len;
            #region Use of temp variables required due to exception handling and refs
            bool        rc = false;
            int         tempRank = -1;
            ArrayType   tempAType = ArrayType.Unknown;
            #endregion
            if (string.IsNullOrEmpty(indexes) == false && indexes.Length >= 2)
            {
                len = indexes.Length - 1;
                int pos = indexes.IndexOf(',');
                // A comma anywhere means the one-bracket multidimensional form; pos is at least 1
                // because a valid string starts with '['.
                if (pos > 0)
                {
                    rc = indexes[0] == '[' && indexes[len] == ']';
                    if (rc)
                    {
                        tempRank = 1;
                        // Every character between the outer brackets must be a comma. The rank is
                        // one more than the number of commas, so "[,]" gives 2.
                        for (int i = 1; i < len; ++i)
                        {
                            if (indexes[i] == ',')
                                tempRank++;
                            else
                            {
                                rc = false;
                                break;
                            }
                        }
                        if (rc)
                        {
                            tempAType = ArrayType.Regular;
                        }
                    }
                }
                else
                {
                    // The jagged form "[][]..." always has an even length, so the last index len
                    // must be odd. len then becomes the index of the last pair. For "[][]", len 3
                    // becomes 1, and pairs 0 and 1 are checked.
                    rc = len % 2 == 1;
                    if (rc)
                    {
                        len /= 2;
                        tempRank = 0;
                        for (int i = 0; i <= len; ++i)
                        {
                            if (indexes[2*i] == '[' && indexes[2*i + 1] == ']')
                                tempRank++;
                            else
                            {
                                rc = false;
                                break;
                            }
                        }

                        if (rc)
                        {
                            // A single "[]" pair is reported as Regular, matching what
                            // GetArrayIndexes writes for rank 1 Regular.
                            if (tempRank > 1)
                                tempAType = ArrayType.Irregular;
                            else
                                tempAType = ArrayType.Regular;
                        }
                    }
                }
            }
            // use of temp variables
            rank = tempRank; aType = tempAType;
            return rc;
        }

        /// <summary>
        /// Regular rank 1 uses MakeArrayType() to get a vector type such as int[]. MakeArrayType(1)
        /// would give a multidimensional rank-1 type that is not the same. Irregular wraps the
        /// element type once per rank, so rank 2 with int gives int[][]. For Irregular with rank 0
        /// or below the loop never runs and null is returned.
        /// </summary>
        public static System.Type GenerateArrayType(int rank, ArrayType aType, Type eType)
        {
            Type arrayType = null;
            switch (aType)
            {
                case ArrayType.Regular:
                    arrayType = rank == 1 ? eType.MakeArrayType() : eType.MakeArrayType(rank);
                    break;
                case ArrayType.Irregular:
                    {
                        Type ctype = eType;
                        for (int r = 1; r <= rank; ++r)
                        {
                            arrayType = ctype.MakeArrayType();
                            ctype = arrayType;
                        }
                    }
                    break;
                default:
                    throw new NotImplementedException("Generate array type: " + aType);
            }
            return arrayType;
        }

        #endregion

        #region Primitive type checks, casts and conversions

        /// <summary>
        /// Produces the short type names used in the text format. Types in the System namespace,
        /// and object, use the bare Name, such as "Int32"; others use FullName. Generic names lose
        /// their arity and argument list, so List&lt;int&gt; becomes
        /// "System.Collections.Generic.List". Arrays are reduced to their element type's name, so
        /// int[] becomes "Int32". Nested types become "NS.Outer.Inner".
        /// </summary>
        public static string ExtractTypeName(Type type)
        {
            if (type == null) return null;
            string name = string.Empty;
            if (type == typeof(object) || type.Namespace == "System")
            {
                name = type.Name;
            }
            else
            {
                name = type.FullName;
            }
            if (type.IsNested) RemoveAfterNested(ref name);
            if (type.IsGenericType)
            {
                RemoveAfterGeneric(ref name);
            }
            else if (IsArray(type))
            {
                Type elementType = type.GetElementType();
                // Recursion handles jagged arrays: int[][] resolves to int[] and then to "Int32".
                if (elementType != null) name = ExtractTypeName(elementType);
            }
            // Uses '.' instead of the runtime '+' separator between the outer and nested type
            // names.
            if (type.IsNested)
            {
                name += '.' + type.Name;
            }
            return name;
        }

        /// <summary>
        /// Removes one outer pair only when the first and last characters match opening and
        /// closing, so "(x)" becomes "x". value is left unchanged when it returns false.
        /// </summary>
        public static bool DeleteEnclosePair(char opening, char closing, ref string value)
        {
            bool        rc;
            rc = string.IsNullOrEmpty(value) == false
                    && value.Length >= 2
                    && value[0] == opening
                    && value[value.Length - 1] == closing
                 ;
            if (rc)
            {
                value = value.Substring(1, value.Length - 2);
            }
            return rc;
        }

        /// <summary>
        /// Repeats DeleteEnclosePair until no pair remains, so "((x))" becomes "x". Returns true if
        /// at least one pair was removed.
        /// </summary>
        public static bool DeleteAllEnclosePairs(char opening, char closing, ref string value)
        {
            bool        rc = false;
            while(DeleteEnclosePair(opening, closing, ref value))
            {
                rc = true;
            }
            return rc;
        }

        // Assumes valid multilevel serialized data of a level 1 or greater
        public static string[] SplitMultilevel(string value, char separator, char opening, char closing)
        {
            // Splits value on separators that sit at bracket depth 0 only. "a:b<c:d>:e" with ':'
            // and '<' '>' gives "a", "b<c:d>" and "e". Empty segments, as in "a::b", become empty
            // strings.
            int         level;
            int         total;
            int         pos;
            string[]    values = null;
            List<int>   gaps;
            gaps = new List<int>();
            // Sentinels at -1 and value.Length let every segment be cut the same way, as the text
            // between consecutive gap positions.
            gaps.Add(-1);
            level = 0;
            for (int i = 0; i < value.Length; ++i)
            {
                if (value[i] == opening)
                {
                    ++level;
                }
                else if (value[i] == closing)
                {
                    --level;
                }
                else if (value[i] == separator && level == 0)
                {
                    gaps.Add(i);
                }
            }
            gaps.Add(value.Length);
            total = gaps.Count;
            values = new string[total - 1];
            for (int i = 0; i < values.Length; ++i)
            {
                pos = gaps[i + 1] - gaps[i] - 1;
                if (pos > 0)
                    values[i] = value.Substring(gaps[i] + 1, pos);
                else
                    values[i] = string.Empty;
            }
            return values;
        }

        /// <summary>
        /// Detects Nullable&lt;T&gt; by comparing simple type names ("Nullable`1") rather than the
        /// generic definition. On a match vtype is the single generic argument, such as int for
        /// int?.
        /// </summary>
        public static bool IsNullable(Type t, out Type vtype)
        {
            bool rc;
            vtype = null;
            rc = typeof(System.Nullable<>).Name == t.Name;
            if (rc)
            {
                vtype = t.GetGenericArguments()[0];
            }
            return rc;
        }

        /// <summary>
        /// Covers CLR primitives, enums and whatever Types.Primitives lists. Nullable wrappers are
        /// unwrapped and checked again, so int? counts as primitive.
        /// </summary>
        public static bool IsPrimitiveType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || Types.Primitives.Contains(t))
            {
                return true;
            }
            else
            {
                Type vtype;
                bool rc = IsNullable(t, out vtype);
                if (rc)
                {
                    return IsPrimitiveType(vtype);
                }
            }
            return false;
        }

        /// <summary>
        /// Also accepts typeof(System.Array) itself, which IsArray alone reports as false.
        /// </summary>
        public static bool IsArray(System.Type type)
        {
            return type.IsArray || type == typeof(System.Array);
        }

        public static bool IsStream(System.Type type)
        {
            return typeof(System.IO.Stream).IsAssignableFrom(type);
        }

        /// <summary>
        /// True for user structs and for non-primitive value types. It is false for enums and for
        /// primitives such as int.
        /// </summary>
        public static bool IsStruct(System.Type type)
        {
            return type.IsValueType && !type.IsEnum && !type.IsPrimitive;
        }

        /// <summary>
        /// Nullable&lt;T&gt; is unwrapped first, so Nullable of a struct is structured but int? is
        /// not. Classes, including string and arrays, and interfaces also count.
        /// </summary>
        public static bool IsStructured(System.Type type)
        {
            bool rc;
            Type vtype;
            if (IsNullable(type, out vtype))
            {
                rc = IsStructured(vtype);
            }
            else
            {
                rc = type.IsClass || IsStruct(type) || type.IsInterface;
            }
            return rc;
        }

        /// <summary>
        /// Collapses jagged arrays into an element type plus depth. int[][] gives etype int, rank 2
        /// and Irregular. int[,] stays Regular with rank 2. Unwrapping happens only when the outer
        /// rank is 1, so int[,][] returns rank 2 Regular with etype int[].
        /// </summary>
        public static void GetArrayType(Type type, out Type etype, out int rank, out ArrayType atype)
        {
            atype = ArrayType.Regular;
            etype = type.GetElementType();
            rank = type.GetArrayRank();
            if (rank == 1)
            {
                while (IsArray(etype))
                {
                    atype = ArrayType.Irregular;
                    ++rank;
                    etype = etype.GetElementType();
                }
            }
        }

        /// <summary>
        /// Returns each dimension's length, so new int[2,3] gives {2,3}. A null array gives null.
        /// </summary>
        public static int[] GetArrayDimensions(Array x)
        {
            int[]       dims = null;
	        if (x != null)
	        {
		        dims = new int[x.Rank];
		        for (int i = 0; i < dims.Length; ++i)
		        {
			        dims[i] = x.GetLength(i);
		        }
	        }
	        return dims;
        }

        /// <summary>
        /// Order matters because the categories overlap. String is tested before Structured because
        /// string is a class. Arrays and streams are also classes, so they are tested before
        /// Structured. Enums and nullable primitives land in Primitive. A null type returns
        /// Unknown.
        /// </summary>
        public static StorageType GetStorageType(Type t)
        {
            if (t != null)
            {
                if (t == typeof(string))
                {
                    return StorageType.String;
                }
                else if (IsPrimitiveType(t))
                {
                    return StorageType.Primitive;
                }
                else if (IsArray(t))
                {
                    return StorageType.Array;
                }
                else if (IsStream(t))
                {
                    return StorageType.Stream;
                }
                else if (IsStructured(t))
                {
                    return StorageType.Structured;
                }
            }
            return StorageType.Unknown;
        }

        /// <summary>
        /// Only primitives are treated as value elements. Strings and structured types are
        /// references, while Array, Stream and Unknown all map to Unknown.
        /// </summary>
        public static ArrayElementType StorageToArrayElementType(StorageType st)
        {
            switch (st)
            {
                case StorageType.Primitive:
                    return ArrayElementType.Value;
                case StorageType.String:
                case StorageType.Structured:
                    return ArrayElementType.Reference;
                default:
                    return ArrayElementType.Unknown;
            }
        }

        /// <summary>
        /// Null becomes the literal "NULL", which StringToPrimitive maps back to null. IConvertible
        /// values use the invariant culture, so 1.5 is always written as "1.5".
        /// </summary>
        public static string PrimitiveToString(object value)
        {
            if (value == null)
            {
                return "NULL";
            }
            else
            {
                IConvertible ic = value as IConvertible;
                if (ic != null)
                {
                    return ic.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            return value.ToString();
        }

        /// <summary>
        /// Enum.Parse with this overload is case-sensitive and throws on names that do not match.
        /// </summary>
        public static System.Enum StringToEnum(string value, Type t)
        {
            return (Enum)Enum.Parse(t, value);
        }

        /// <summary>
        /// Inverse of PrimitiveToString. Empty text or "NULL" gives null for any target type.
        /// </summary>
        public static object StringToPrimitive(string value, Type t)
        {
            if(string.IsNullOrEmpty(value) || value == "NULL")
            {
                return null;
            }
            else if (t.IsEnum)
            {
                return StringToEnum(value, t);
            }

            // conversion
            Type vtype;
            object obj;
            // The interface is looked up by its simple name. Nullable<T> does not implement
            // IConvertible, so int? falls through to the nullable branch and is converted as int.
            if (t.GetInterface(typeof(IConvertible).Name) != null)
            {
                obj = Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
                return obj;
            }
            else if (IsNullable(t, out vtype))
            {
                return StringToPrimitive(value, vtype);
            }
            // Reached for non-convertible, non-nullable, non-enum types.
            throw new NotImplementedException("String to primitive type conversion " + t.Name);
        }

        /// <summary>
        /// Any failure in conversion or assignment is turned into a false return; the property may
        /// be left unchanged in that case.
        /// </summary>
        public static bool SetPrimitivePropertyValue(object target, System.Reflection.PropertyInfo info, string value)
        {
            bool rc = false;
            try
            {
                object val = StringToPrimitive(value, info.PropertyType);
                info.SetValue(target, val, null);
                rc = true;
            }
            catch(Exception)
            {
                rc = false;
            }
            return rc;
        }
        #endregion

        #region Parsing

        // GENERIC PARSERS

        public static bool IsEmptyLine(string line)
        {
            bool rc;
            rc = string.IsNullOrWhiteSpace(line);
            return rc;
        }

        // all lines are expected to be properly trimmed out for whitespaces
        public static bool IsSectionConstraint(string line, out string constraint, out string name)
        {
            int         len;
            int         pos;
            bool        rc;
            constraint = null;
            name = null;
            rc = string.IsNullOrEmpty(line) == false;
            if (rc)
            {
                len = line.Length;
                rc = len >= 5;
                if (rc)
                {
                    rc = line[0] == '[' && line[len - 1] == ']';
                    if (rc)
                    {
                        pos = line.IndexOf(':');
                        rc = pos >= 2 && pos < len - 2;
                        if (rc)
                        {
                            constraint = line.Substring(1, pos - 1);
                            name = line.Substring(pos + 1, len - pos - 2);
                        }
                    }
                }
            }
            return rc;
        }

        public static bool IsSectionBegin(string constraint)
        {
            return constraint == "BEGIN";
        }

        public static bool IsSectionEnd(string constraint)
        {
            return constraint == "END";
        }

        /// <summary>
        /// Splits on the first '=' into a non-empty name and a non-empty value, so "x=5" gives "x"
        /// and "5". "x=" and "=5" are rejected.
        /// </summary>
        public static bool IsValueString(string line, 
            out string name, out string value)
        {
            int     len;
            int     pos;
            bool    rc;
            name = null;
            value = null;
            rc = string.IsNullOrEmpty(line) == false;
            if (rc)
            {
                len = line.Length;
                rc = len >= 3;
                if (rc)
                {
                    pos = line.IndexOf('=');
                    rc = pos > 0 && pos < len - 1;
                    if (rc)
                    {
                        name = line.Substring(0, pos);
                        value = line.Substring(pos + 1, len - pos - 1);
                    }
                }
            }
            return rc;
        }

        // expects properly trimmed data
        public static bool IsObjectString(string line, out string id, out string type)
        {
            int         tlen;
            int         len;
            int         dpos, lpos, rpos;
            string      otoken;
            bool        rc;
            id = null;
            type = null;
            rc = string.IsNullOrEmpty(line) == false;
            if (rc)
            {
                otoken = "OBJECT";
                rc = line.StartsWith(otoken + '#');
                if (rc)
                {
                    tlen = otoken.Length;
                    dpos = line.IndexOf(':');
                    lpos = line.IndexOf('<');
                    rpos = line.IndexOf('>');
                    rc = dpos > tlen && (lpos < 0 && rpos < 0 || lpos > dpos && rpos > lpos);
                    if (rc)
                    {
                        len = line.Length;
                        id = line.Substring(tlen + 1, dpos - tlen - 1);
                        type = line.Substring(dpos + 1, len - dpos - 1);
                    }
                }
            }
            return rc;
        }

        public static bool IsValidTypeString(string type)
        {
            bool rc = true;
            return rc;
        }

        /// <summary>
        /// The object and member delimiters must each stand alone on a line, so a trimmed "{"
        /// matches but "{ " or "{x" does not.
        /// </summary>
        public static bool IsObjectBegin(string line)
        {
            return string.IsNullOrEmpty(line) == false
                && line.Length == 1 && line[0] == '{';
        }

        public static bool IsObjectEnd(string line)
        {
            return string.IsNullOrEmpty(line) == false
                && line.Length == 1 && line[0] == '}';
        }

        public static bool IsMemberBegin(string line)
        {
            return string.IsNullOrEmpty(line) == false
                && line.Length == 1 && line[0] == '(';
        }

        public static bool IsMemberEnd(string line)
        {
            return string.IsNullOrEmpty(line) == false
                && line.Length == 1 && line[0] == ')';
        }

        /// <summary>
        /// Exact, case-sensitive tokens; anything else returns false with Unknown.
        /// </summary>
        public static bool IsDataMemberType(string x, out DataMemberType mtype)
        {
            bool rc;
            mtype = DataMemberType.Unknown;
            rc = false;
            if (x == "FIELD")
            {
                rc = true;
                mtype = DataMemberType.Field;
            }
            else if (x == "PROPERTY")
            {
                rc = true;
                mtype = DataMemberType.Property;
            }
            return rc;
        }

        /// <summary>
        /// Parses "FIELD name:type" or "PROPERTY name:type". "FIELD count:System.Int32" gives
        /// Field, "count" and "System.Int32". The first space ends the token and the first colon
        /// after it ends the name, so the type keeps any later colons.
        /// </summary>
        public static bool IsMemberString(string line,
                out DataMemberType mtype, out string name, out string type)
        {
            int                 len;
            int                 spos, dpos;
            bool                rc;
            // init output variable
            mtype = DataMemberType.Unknown; name = null; type = null;
            // check
            rc = string.IsNullOrEmpty(line) == false;
            if (rc)
            {
                // the string may be wrong and have no data members defined
                spos = line.IndexOf(' ');
                dpos = line.IndexOf(':');
                rc = spos > 0 && dpos > spos;
                if (rc)
                {
                    len = line.Length;
                    string otoken = line.Substring(0, spos);
                    // check
                    rc = IsDataMemberType(otoken, out mtype);
                    if (rc)
                    {
                        name = line.Substring(spos + 1, dpos - spos - 1);
                        type = line.Substring(dpos + 1, len - dpos - 1);
                    }
                }
            }
            // done
            return rc;
        }

        /// <summary>
        /// Maps the value-kind token at the start of a member value line. Tokens are
        /// case-sensitive, and unknown ones give Unknown with false.
        /// </summary>
        public static bool StringToValueType(string x, out ValueType vt)
        {
            bool rc = true;
            switch(x)
            {
                case "VALUE":
                    vt = ValueType.Value;
                    break;
                case "REFERENCE":
                    vt = ValueType.Reference;
                    break;
                case "ARRAY":
                    vt = ValueType.Array;
                    break;
                case "REFARRAY":
                    vt = ValueType.ReferenceArray;
                    break;
                case "BINARY":
                    vt = ValueType.Binary;
                    break;
                case "EXTERNAL":
                    vt = ValueType.External;
                    break;
                default:
                    vt = ValueType.Unknown;
                    rc = false;
                    break;
            }
            return rc;
        }

        /// <summary>
        /// Parses "KIND=value" or "KIND&lt;params&gt;=value". "REFERENCE=17" gives Reference, null
        /// parameters and "17". "BINARY&lt;100:0&gt;=" gives Binary, parameters "100:0" and an
        /// empty value. The split happens at the first '=', and a value may be empty.
        /// </summary>
        public static bool IsMemberValueLine(string line,
            out ValueType vtype, out string parameters, out string value)
        {
            int     len;
            int     pos;
            int     lp, rp;
            bool    rc;
            string  type;
            string  pars;
            string  val;
            vtype = ValueType.Unknown;
            parameters = null;
            value = null;
            rc = string.IsNullOrEmpty(line) == false;
            if (rc)
            {
                pos = line.IndexOf('=');
                rc = pos > 0;
                if (rc)
                {
                    len = line.Length;
                    type = line.Substring(0, pos);
                    val = line.Substring(pos + 1, len - pos - 1);
                    lp = type.IndexOf('<');
                    rp = type.LastIndexOf('>');
                    len = type.Length;
                    // Brackets are allowed only when '<' follows at least one character and the
                    // last '>' closes the whole kind part.
                    rc = (lp < 0 && rp < 0) || (lp > 0 && rp > lp && rp == len - 1);
                    if (rc)
                    {
                        pars = null;
                        if (lp > 0)
                        {
                            pars = type.Substring(lp + 1, len - lp - 2);
                            type = type.Substring(0, lp);
                        }
                        rc = StringToValueType(type, out vtype);
                        if (rc)
                        {
                            parameters = pars;
                            value = val;
                        }
                    }
                }
            }
            return rc;
        }

        /// <summary>
        /// Splits a textual generic such as "Dictionary&lt;K:V&lt;X:Y&gt;&gt;" into "Dictionary"
        /// and {"K","V&lt;X:Y&gt;"}. Arguments are separated by ':' at the top bracket level only,
        /// via SplitMultilevel.
        /// </summary>
        public static bool IsGenericType(string type, out string generic, out string[] parameters)
        {
            int     len;
            int     lp, rp;
            bool    rc;
            string  pars;
            generic = null;
            parameters = null;
            rc = string.IsNullOrEmpty(type) == false;
            if (rc)
            {
                lp = type.IndexOf('<');
                rp = type.LastIndexOf('>');
                len = type.Length;
                rc = lp > 0 && rp > lp && rp == len - 1;
                if (rc)
                {
                    generic = type.Substring(0, lp);
                    pars = type.Substring(lp + 1, len - lp - 2);
                    parameters = SplitMultilevel(pars, ':',
                            '<',
                            '>'
                            );
                    rc = parameters != null && parameters.Length > 0;
                }
            }
            return rc;
        }

        /// <summary>
        /// Skips blank lines and then judges only the first non-blank line. It returns true only if
        /// that line is "[BEGIN:name]". The line is consumed either way, and no further lines are
        /// searched.
        /// </summary>
        public static bool FindSection(StreamReader reader, string name)
        {
            string      line;
            string      constraint;
            string      sname;
            bool        rc = false;
            while ((line = reader.ReadLine()) != null)
            {
                if (IsEmptyLine(line)) continue;
                rc = IsSectionConstraint(line, out constraint, out sname);
                if (rc) rc = IsSectionBegin(constraint) && name == sname;
                break;
            }
            return rc;
        }
        #endregion

        #region Stream operations

        /// <summary>
        /// Expects exactly "length:pos" in unsigned decimal, so "100:0" gives length 100 and pos 0.
        /// Any other count of parts or a parse failure returns false.
        /// </summary>
        public static bool ParseStreamParameters(string parameters, out ulong length, out ulong pos)
        {
            length = 0UL;
            pos = 0UL;
            string[] res = parameters.Split(':');
            bool rc = res != null && res.Length == 2;
            if (rc)
            {
                rc = UInt64.TryParse(res[0], out length) && UInt64.TryParse(res[1], out pos);
            }
            return rc;
        }

        // work with StreamReader private data - reader's buffer

        private static int GetStreamReaderCharLen(StreamReader reader)
        {
            int temp = (int)StreamReaderCharLenField.GetValue(reader);
            return temp;
        }

        private static int GetStreamReaderCharPos(StreamReader reader)
        {
            int temp = (int)StreamReaderCharPosField.GetValue(reader);
            return temp;
        }

        private static int GetStreamReaderByteLen(StreamReader reader)
        {
            int temp = (int)StreamReaderByteLenField.GetValue(reader);
            return temp;
        }

        private static int GetStreamReaderBytePos(StreamReader reader)
        {
            int temp = (int)StreamReaderBytePosField.GetValue(reader);
            return temp;
        }

        // http://stackoverflow.com/questions/2863911/streamreader-positioning
        private static Int64 GetBaseStreamActualPosition(StreamReader reader)
        {
            //We need to take the buffered data into account
            int charLen = GetStreamReaderCharLen(reader); //This is the size of char[] buffer
            int charPos = GetStreamReaderCharPos(reader); //This is the position within that buffer
            //How many bytes have we actually read from the stream to get here?
            Int64 actualStreamPosition = (reader.BaseStream.Position - ((charLen - charPos) * 2));
            return actualStreamPosition;
        }

        /// <summary>
        /// Moves the base stream back to where the reader's consumed text ends, so raw bytes can be
        /// read from there. A negative estimate leaves the stream where it is.
        /// </summary>
        private static void SetBaseActualPos(ref StreamReader reader)
        {
            Int64 actualBasePosition = GetBaseStreamActualPosition(reader);
            if (actualBasePosition >= 0)
            {
                reader.BaseStream.Seek(actualBasePosition, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// The reader's buffer is discarded before the base stream is repositioned. Otherwise later
        /// ReadLine calls would return stale buffered text from before the raw read.
        /// </summary>
        private static void SetBasePos(ref StreamReader reader, Int64 pos)
        {
            reader.DiscardBufferedData();
            reader.BaseStream.Position = pos;
        }

        /// <summary>
        /// Copies length raw bytes from the point the reader has reached into dest, in chunks of at
        /// most Values.BUFFERSIZE. Afterwards the reader resumes just past the payload, and dest is
        /// left at pos. dest is written from position 0.
        /// </summary>
        public static void CopyValueToStream(StreamReader source, ulong length, ulong pos, Stream dest)
        {
            int         chunk;
            byte[]      buffer = new byte[Values.BUFFERSIZE];
            ulong       left = length;
            dest.Position = 0L;
            SetBaseActualPos(ref source);
            Int64 startPos = source.BaseStream.Position;
            try
            {
                while (left > 0UL)
                {
                    if (left < Values.BUFFERSIZE) chunk = (int)left;
                    else chunk = Values.BUFFERSIZE;
                    // The return value of Read is not checked, so each chunk is assumed to be
                    // filled completely.
                    source.BaseStream.Read(buffer, 0, chunk);
                    dest.Write(buffer, 0, chunk);
                    left -= (ulong)chunk;
                }
            }
            finally
            {
                // Runs even if copying throws. The reader is placed at startPos + length whether
                // or not every byte was copied.
                SetBasePos(ref source, startPos + (Int64)length);
                dest.Position = (long)pos;
            }
        }

        // Expects Stream to be connected to source dependency in memory only
        public static void CopyStreamValue(Stream source, StreamWriter dest)
        {
            // Writes the whole source stream from its start straight into the writer's base
            // stream. The source position is restored afterwards, so the caller's stream position
            // is unchanged.
            Int64 pos = source.Position;
            try
            {
                source.Position = 0L;
                // Flushing first makes text already queued in the writer land before the raw
                // bytes, which keeps the output in order.
                dest.Flush();
                source.CopyTo(dest.BaseStream);
            }
            finally
            {
                source.Position = pos;
            }
        }

        /// <summary>
        /// Writes the string as raw UTF-16 little-endian bytes with no length prefix or preamble,
        /// so a reader must know the char count. Null or empty strings write nothing.
        /// </summary>
        public static void WriteStringValue(string data, StreamWriter dest)
        {
            if (string.IsNullOrEmpty(data))
            {
                // nothing to do
            }
            else
            {
                dest.Flush();
                byte[] buffer = System.Text.Encoding.Unicode.GetBytes(data);
                dest.BaseStream.Write(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Reads length UTF-16 chars, which is 2 × length bytes, starting where the reader's
        /// consumed text ends. For length 5, ten bytes are read. The reader is then left just after
        /// those bytes, and a length of 0 or less gives an empty string.
        /// </summary>
        public static void ReadStringValue(StreamReader source, int length, out string value)
        {
            value = string.Empty;
            if (length <= 0) return;

            int vlen = length * 2;       // unicode 16 bit symbols
            byte[] buffer = new byte[vlen];
            SetBaseActualPos(ref source);
            Int64 startPos = source.BaseStream.Position;
            try
            {
                // The number of bytes returned by Read is not checked, so fewer bytes leave zeros
                // in the tail of the buffer.
                source.BaseStream.Read(buffer, 0, vlen);
                value = System.Text.Encoding.Unicode.GetString(buffer);
            }
            finally
            {
                // Placed in finally so that the reader skips past the string bytes even if reading
                // or decoding throws.
                SetBasePos(ref source, startPos + vlen);
            }
        }
        #endregion
    }
}
