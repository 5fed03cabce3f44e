/*
 * Turns an object's browsable properties into a tree of Property and PropertyCategory items. A
 * property appears only if its CLR property carries NameAttribute. A property with a category goes
 * into one PropertyCategory per category name, created on first use; the others go directly into
 * Items. A FlatAttribute property is not shown itself; instead, the object FlatAttribute.GetObject
 * returns for it is expanded recursively into the flat property's category. For an
 * ObjectPropertyWrapper, the properties of its attachable objects are added too and kept in step
 * through its ObjectAttached and ObjectRemoved events.
 */
using System;
using System.ComponentModel;
using TALBERO.Base;

namespace TALBERO.WPF.PropertyGrid
{
   public class PropertyCollection : CompositeItem
   {
      /// <summary>
      /// Maps each category name to its node so the node is created once; an entry is dropped when
      /// its category empties after an object is removed.
      /// </summary>
      private System.Collections.Generic.Dictionary<string, PropertyCategory> groups = new System.Collections.Generic.Dictionary<string, PropertyCategory>();

      public PropertyCollection()
      {
      }

      /// <summary>
      /// Throws for null. The parameterless constructor leaves the collection empty, and
      /// PropertyCategory relies on that form.
      /// </summary>
      public PropertyCollection(object instance)
      {
         if (instance == null)
         {
            throw new ArgumentNullException("instance");
         }

         AddProperties(instance);

         ObjectPropertyWrapper objectPropertyWrapper = instance as ObjectPropertyWrapper;
         if (objectPropertyWrapper != null)
         {
            AttachObjects(objectPropertyWrapper);
         }
      }

      private void AddProperties(object instance)
      {
         PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(instance);
         foreach (PropertyDescriptor descriptor in properties)
         {
            CollectProperties(instance, descriptor, null);
         }
      }

      /// <summary>
      /// Add properties for attachable objects
      /// </summary>
      /// <param name="objectPropertyWrapper">ObjectPropertyWrapper instance</param>
      private void AttachObjects(ObjectPropertyWrapper objectPropertyWrapper)
      {
         foreach (object instance in objectPropertyWrapper.AttachableObjects)
         {
            AddProperties(instance);
         }
         // Later attachments and removals update Items through these handlers.
         objectPropertyWrapper.ObjectAttached += new EventHandler<AttachObjectChangedEventArgs>(this.objectPropertyWrapper_ObjectAttached);
         objectPropertyWrapper.ObjectRemoved += new EventHandler<AttachObjectChangedEventArgs>(this.objectPropertyWrapper_ObjectRemoved);
      }

      /// <summary>
      /// Removes each Property whose WrapperInstance is the removed object, both at the top level
      /// and inside categories, and drops categories left empty along with their groups entry.
      /// Removals are collected first and applied after the loops because an ObservableCollection
      /// cannot be changed while it is being enumerated.
      /// </summary>
      private void objectPropertyWrapper_ObjectRemoved(object sender, AttachObjectChangedEventArgs e)
      {
         System.Collections.Generic.List<Item> ToRemove = new System.Collections.Generic.List<Item>();
         foreach (Item item in Items)
         {
            Property prop = item as Property;
            if (prop != null)
            {
               if (prop.WrapperInstance == e.Object)
               {
                  ToRemove.Add(prop);
               }
            }
            else
            {
               PropertyCategory propCat = item as PropertyCategory;
               if (propCat != null)
               {
                  System.Collections.Generic.List<Item> localToRemove = new System.Collections.Generic.List<Item>();
                  foreach (Item itemProp in propCat.Items)
                  {
                     Property propItem = itemProp as Property;
                     if (propItem != null && propItem.WrapperInstance == e.Object)
                     {
                        localToRemove.Add(propItem);
                     }
                  }
                  foreach (Item itemProp in localToRemove)
                  {
                     propCat.Items.Remove(itemProp);
                  }
                  if (propCat.Items.Count == 0)
                  {
                     ToRemove.Add(propCat);
                     if (propCat.Category != null)
                     {
                        groups.Remove(propCat.Category);
                     }
                  }
               }
            }
         }
         foreach (Item item in ToRemove)
         {
            Items.Remove(item);
         }
      }

      private void objectPropertyWrapper_ObjectAttached(object sender, AttachObjectChangedEventArgs e)
      {
         if (e.Object != null)
         {
            AddProperties(e.Object);
         }
      }

      /// <summary>
      /// propertyCategory is the category of an enclosing flat property; it is used only when the
      /// property has no category of its own.
      /// </summary>
      private void CollectProperties(object instance, PropertyDescriptor descriptor, PropertyCategory propertyCategory)
      {
         if (descriptor.Attributes[typeof(FlatAttribute)] == null)
         {
            if (descriptor.IsBrowsable)
            {
               // The CLR property is looked up by the descriptor's name, and only one whose
               // declaration carries NameAttribute is shown.
               if (instance.GetType().GetProperty(descriptor.Name).GetCustomAttributes(typeof(NameAttribute), false).Length > 0)
               {
                  Property property = new Property(instance, descriptor);
                  PropertyCategory category = GetCategory(property);
                  if (category != null)
                  {
                     category.Items.Add(property);
                  }
                  else
                  {
                     if (propertyCategory == null)
                     {
                        Items.Add(property);
                     }
                     else
                     {
                        propertyCategory.Items.Add(property);
                     }
                  }
               }
            }
         }
         else
         {
            FlatAttribute ce = (FlatAttribute)descriptor.Attributes[typeof(FlatAttribute)];
            ObjectPropertyWrapper ObjectPropertyW = instance as ObjectPropertyWrapper;
            object obj = null;
            // For a wrapper, a flat property that also has WrapperAttribute reads its value from
            // the wrapped Instance, using WrapperName or, when that is empty, the descriptor's own
            // name.
            if (ObjectPropertyW != null &&  descriptor.Attributes[typeof(WrapperAttribute)] != null)
            {
               string wrName = (descriptor.Attributes[typeof(WrapperAttribute)] as WrapperAttribute).WrapperName;
               if (string.IsNullOrEmpty(wrName))
               {
                  wrName = descriptor.Name;
               }
               object objInst = ObjectPropertyW.Instance;
               PropertyDescriptor pd = TypeDescriptor.GetProperties(objInst)[wrName];
               obj = ce.GetObject(pd.GetValue(objInst));
            }
            else
            {
               obj = ce.GetObject(descriptor.GetValue(instance));
            }
            if (obj != null)
            {
               PropertyDescriptorCollection childProperties = TypeDescriptor.GetProperties(obj);
               // This Property exists only to resolve the flat property's category and is disposed
               // once the children are collected; a nested flat property recurses again from obj.
               using (Property property = new Property(instance, descriptor))
               {
                  PropertyCategory cat = GetCategory(property);
                  foreach (PropertyDescriptor childDescriptor in childProperties)
                  {
                     CollectProperties(obj, childDescriptor, cat);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Returns null for a property with no category; otherwise it returns the existing node, or a
      /// new node appended to Items, so categories keep the order in which they were first seen.
      /// </summary>
      private PropertyCategory GetCategory(Property property)
      {
         if (string.IsNullOrEmpty(property.Category))
         {
            return null;
         }
         if (groups.ContainsKey(property.Category))
         {
            return groups[property.Category];
         }
         PropertyCategory category = new PropertyCategory(property.Category);
         groups[property.Category] = category;
         Items.Add(category);

         return category;
      }
   }

   /// <summary>
   /// A category node that holds its properties in the inherited Items. The parameterless
   /// constructor names it "Misc".
   /// </summary>
   public class PropertyCategory : PropertyCollection
   {
      private readonly string _categoryName;

      public PropertyCategory()
      {
         _categoryName = "Misc";
      }

      public PropertyCategory(string categoryName)
      {
         _categoryName = categoryName;
      }

      public string Category
      {
         get { return _categoryName; }
      }
   }
}
