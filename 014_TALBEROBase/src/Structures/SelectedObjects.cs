using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace TALBERO.Base.Structures
{
  /// <summary>
  /// Object which include data and status selection
  /// </summary>
  public class SelectedObject<T>
  {
    /// <summary>
    /// New objects are selected unless the constructor says otherwise.
    /// </summary>
    private bool selected = true;

    public SelectedObject(T data)
    {
      Data = data;
      Selected = true;
    }

    public SelectedObject(T data, bool selected)
    {
      Data = data;
      Selected = selected;
    }

    public T Data { get; set; }

    public bool Selected
    {
      get
      {
        return selected;
      }
      set
      {
        selected = value;
      }
    }
  }

  /// <summary>
  /// Collection of <see cref="SelectedObject" />
  /// </summary>
  /// <typeparam name="T">Type of object</typeparam>
  public class SelectedObjectCollection<T> : Collection<SelectedObject<T>>
  {
    /// <summary>
    /// Create collection of <see cref="SelectedObject" /> with Selected = true
    /// </summary>
    /// <param name="collection">Collection of objects</param>
    public SelectedObjectCollection(IEnumerable<T> collection)
    {
      // Every item starts as selected.
      foreach (T obj in collection)
      {
        Add(new SelectedObject<T>(obj));
      }
    }

    /// <summary>
    /// Create collection of <see cref="SelectedObject" /> with define status for each object
    /// </summary>
    /// <param name="collection">Collection of objects</param>
    /// <param name="selectedObjects">Collection of selected objects</param>
    public SelectedObjectCollection(IEnumerable<T> collection, IEnumerable<T> selectedObjects)
    {
      foreach (T obj in collection)
      {
        // Contains uses the default equality of T, and enumerates selectedObjects again for every
        // item.
        if (selectedObjects.Contains(obj))
          Add(new SelectedObject<T>(obj, true));
        else
          Add(new SelectedObject<T>(obj, false));
      }
    }

    /// <summary>
    /// Get collection of selected objects
    /// </summary>
    /// <returns>Collection of <see cref="SelectedObject" /> with Selected = true</returns>
    public IEnumerable<T> GetSelectedObjects()
    {
      // Returns a new collection in the original order; changing it does not change the selection.
      Collection<T> selectedObjects = new Collection<T>();
      
      foreach (SelectedObject<T> obj in this)
      {
        if (obj.Selected) selectedObjects.Add(obj.Data);
      }

      return selectedObjects;
    }
  }
}
