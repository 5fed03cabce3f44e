/*
 * Flattens an object graph into a list of data items numbered by position, then builds a record
 * for each item and writes the records out. CreateStructure clears the state and starts a
 * recursive walk at the root: AddStructureElement visits fields and array elements. For objects of
 * reference type, AddReference checks an identity dictionary, so an object that is shared or part
 * of a cycle gets one item and is then only linked. CreateDataRecords must run before
 * WriteDataRecords or GetRecords, because both read each item's ItemDataRecord. All three skip
 * error items.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

using TALBERO.Saving.Wrappers;

namespace TALBERO.Saving {

public class WriteStructure : BaseStructure {

	// Protected
	protected Dictionary<object, ObjectDataItem> references;

	protected override void ClearStructure() {
		base.ClearStructure();
		// The identity comparer keeps two distinct objects apart even when they override Equals.
		// It also lets a cycle find the object it has already visited.
		this.references = new Dictionary<object, ObjectDataItem>(ReferenceEqualityComparer.Instance);				
	}

	protected ObjectDataItem FindReference(object value) {
		ObjectDataItem result = null;
		if (references.ContainsKey(value)) {
			result = references[value];
		}
		return result;
	}
	
	/// <summary>
	/// The ID is the count before the Add, so it matches the item's index. With three items (IDs 0
	/// to 2), the next item gets 3 and is stored at index 3.
	/// </summary>
	protected ulong GetNextID() {
		if (this.items == null) {
			return 0;
		}
		return (ulong)(this.items.Count);
	}

	protected TypeDescriptor GetTypeByInfo(MemberInfo info) {
		TypeDescriptor result = null;
		if (info is FieldInfo) {
			result = GetTypeDescriptor((info as FieldInfo).FieldType);
		}
		else if (info is PropertyInfo) {
			result =GetTypeDescriptor((info as PropertyInfo).PropertyType);
		}
		return result;
	}

	protected MemberDataItem GetMemberByInfo(MemberInfo info, MemberValueDataItem value) {
		MemberDataItem result = null;
		TypeDescriptor memberType = GetTypeByInfo(info);
		if (info is FieldInfo) {
			result = new FieldDataItem(Utilities.GetMemberName(info), memberType, value);
		}
		else if (info is PropertyInfo) {
			result = new PropertyDataItem(Utilities.GetMemberName(info), memberType, value);
		}
		return result;
	}


	/// <summary>
	/// Returns true only when a new item was created, which tells the caller to walk its fields.
	/// Structs are not looked up, so each struct value always gets its own item. When root is
	/// given, a member that refers to the item is added to root. If node is null, that member
	/// refers to null.
	/// </summary>
	protected bool AddReference(object node, TypeDescriptor t, MemberInfo info, ObjectDataItem root, out ObjectDataItem item) {
		item = null;
		bool result = false;
		if (node != null) {
			bool isReference = !Utilities.IsStruct(t.TargetType);
			if (isReference) {
				item = this.FindReference(node);
			}
			if (item == null) {
				item = new ObjectDataItem(this.GetNextID(), node, t);
				this.items.Add(item);
				result = true;
				if (isReference) {
					this.references.Add(node, item);
				}
			}
		}
		if (root != null) {
			MemberValueReference valueReference = new MemberValueReference(t, item);
			MemberDataItem itemMember = this.GetMemberByInfo(info, valueReference);
			root.Fields.Add(itemMember);
		}
		return result;
	}


	protected BaseObjectDataItem AddStructureElement(object node, Type type, Type dtype, MemberInfo info, ObjectDataItem root) {
		BaseObjectDataItem result = null;

		TypeDescriptor t = this.GetTypeDescriptor(type);
		TypeDescriptor dt = this.GetTypeDescriptor(dtype);

		switch (t.StorageType) {
		case StorageType.Structured:
			{
				ObjectDataItem item = null;
				bool newItem = AddReference(node, t, info, root, out item);

				result = item;
				
				// An object seen again is only linked, not walked again, which is what ends
				// recursion on cycles.
				if (newItem && node != null) {
					List<FieldInfo> fields;
					Type ti = t.TargetType;
					object tn = node;
					Type wrap;
					ObjectWrapper objectWrapper;
					// If the type provider maps the type to a wrapper, the wrapper is built around
					// node, and the wrapper's fields are read instead of node's fields.
					if (this.typeProvider != null && this.typeProvider.Wrapper != null && this.typeProvider.Wrapper(ti, out wrap)) {
						objectWrapper = Activator.CreateInstance(wrap, new object[] { node }) as ObjectWrapper;
						tn = objectWrapper;
						ti = wrap;
					}
					int fieldCount = Utilities.GetAllFields(ti, out fields);
					if (fieldCount > 0) {
						for (int i = 0; i < fields.Count; ++i) {
							try {
								object v = fields[i].GetValue(tn);
								Type type2 = fields[i].FieldType;
								Type type3;
								// A non-null value is stored as its runtime type, so a field
								// declared as a base type keeps its real type. The declared type
								// is passed on separately as dtype.
								if (v != null) {
									type3 = v.GetType();
								}
								else {
									type3 = type2;
								}
								if (Utilities.TypeNotStored(type3)) {
									continue;
								}
								if (Utilities.TypeNotSupported(type3)) {
									TypeDescriptor tt = GetTypeDescriptor(type3);
									FieldDataItemUnsupportedTypeError unsupportedTypeField = new FieldDataItemUnsupportedTypeError(Utilities.GetMemberName(fields[i]), tt, tt.ToString());
									item.Fields.Add(unsupportedTypeField);
								}
								else if (!fields[i].IsNotSerialized) {
									AddStructureElement(v, type3, type2, fields[i], item);
								}
							}
							catch (Exception ex) {
								if (item != null) {
									FieldDataItemExceptionError exceptionField = new FieldDataItemExceptionError(ex);
									item.Fields.Add(exceptionField);
								}
							}
						}
					}
				}
			}
				break;

			case StorageType.Stream:
			{
				if (root != null) {
					MemberValueStream valueStream = new MemberValueStream(t, node as Stream);
					MemberDataItem streamMember = this.GetMemberByInfo(info, valueStream);
					root.Fields.Add(streamMember);
				}
			}
				break;

			case StorageType.Array:
			{
				ArrayTypeDescriptor at = t as ArrayTypeDescriptor;
				if (root != null) {
					Array na = node as Array;
					MemberValueArray valueArray = new MemberValueArray(at, na);
					MemberDataItem arrayMember = this.GetMemberByInfo(info, valueArray);
					root.Fields.Add(arrayMember);

					// Each element is walked with no info and no root, so no member is added for
					// it. The item it returns is stored at the same indexes in the references
					// container. The loop stops when IncreaseIndex returns false, or at once when
					// the container is empty.
					if (valueArray.ReferencesContainer != null) {
						int[] indexer = valueArray.Dimension.CreateIndexes();
						bool loop = valueArray.ReferencesContainer.LongLength > 0;
						Type elementType = at.ElementTypeDescriptor.TargetType;
						while (loop) {
							object val;
							if (valueArray.Dimension.GetItem(na, indexer, out val)) {
								Type elementValueType;
								if (val == null) {
									elementValueType = elementType;
								}
								else {
									elementValueType = val.GetType();
								}
								BaseObjectDataItem value = AddStructureElement(val, elementValueType, elementType, null, null);
								valueArray.Dimension.SetItem(valueArray.ReferencesContainer, indexer, value);
							}
							loop = valueArray.Dimension.IncreaseIndex(ref indexer);
						}
					}
				}
			}
				break;

			case StorageType.String:
			{
				StringDataItem item = null;
				if (node != null) {
					// Strings are not looked up in references, so every string occurrence becomes
					// a separate item.
					item = new StringDataItem(this.GetNextID(), node as string, t);
					result = item;
					this.items.Add(item);
				}
				if (root != null) {
					MemberValueReference stringValue = new MemberValueReference(t, item);
					MemberDataItem stringMember = this.GetMemberByInfo(info, stringValue);
					root.Fields.Add(stringMember);
				}
			}
				break;

			case StorageType.Primitive:
			{
				MemberValueDataItem valueMember = null;
				// When the declared type is Structured, the primitive value gets its own item and
				// the member refers to that item. Otherwise the value is stored inline in the
				// member.
				if (dt != null && dt.StorageType == StorageType.Structured) {
					BaseObjectDataItem item = new PrimitiveObjectDataItem(this.GetNextID(), node, t);
					result = item;
					this.items.Add(item);
					valueMember = new MemberValueReference(dt, item);
				}
				else {						
					valueMember = new MemberValueValue(t, node);
				}

				if (root != null) {
					MemberDataItem primitiveMember = this.GetMemberByInfo(info, valueMember);
					root.Fields.Add(primitiveMember);
				}
			}
				break;
		}

		return result;
	}



	// Public
	public void CreateStructure(object root, TypeProvider tp) {
		this.ClearStructure();
		if (root == null) {
			return;
		}
		this.typeProvider = tp;
		Type type = root.GetType();
		this.AddStructureElement(root, type, type, null, null);
	}

	public void CreateDataRecords() {
		if (ItemCount == 0) {
			return;
		}
		for (int i = 0; i < this.items.Count; ++i) {
			if (!(this.items[i] is ErrorObjectDataItem)) {
				this.items[i].CreateDataRecord();
			}
		}
	}

	public void WriteDataRecords(StreamWriter target) {
		if (ItemCount == 0) {
			return;
		}
		for (int i = 0; i < this.items.Count; ++i) {
			if (!(this.items[i] is ErrorObjectDataItem)) {
				// ItemDataRecord is filled by CreateDataRecords, so that method must be called
				// first.
				this.items[i].ItemDataRecord.Write(target);
			}
		}
	}

	public List<BaseObjectDataRecord> GetRecords() {
		List<BaseObjectDataRecord> result = null;
		// With no items this returns null, not an empty list.
		if (ItemCount != 0) {
			result = new List<BaseObjectDataRecord>();
			for (int i = 0; i < this.items.Count; ++i) {
				if (!(this.items[i] is ErrorObjectDataItem)) {
					// The as cast adds a null entry for any record that is not a
					// BaseObjectDataRecord.
					result.Add(this.items[i].ItemDataRecord as BaseObjectDataRecord);
				}
			}
		}
		return result;
	}

	public string RootTypeName {
		get {		
			if (this.items == null || this.items.Count == 0) {
				return string.Empty;
			}
			// Uses the first item. It is the root only when the root itself was stored as an item
			// (a structured object or a string). A primitive, array or stream root adds no item of
			// its own.
			string typeName = this.items[0].Type.Name;
			return typeName;
		}
	}


}
} // TALBERO.Saving
