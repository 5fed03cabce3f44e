/*
 * Describes the shape of an array being saved and how to walk, copy and encode it.
 * RegularArrayDimension covers rectangular arrays with one length per rank.
 * IrregularArrayDimension covers jagged arrays as a tree: each node holds its length and, above
 * rank 1, one child node per element (null for a null element). Both encode to a parameter string
 * through ToParameters, which ParseParameters turns back into a dimension. Both walk elements with
 * an int[] holding one index per level: CreateIndexes sets the first valid position, IncreaseIndex
 * advances it, and GetItem and SetItem use it on a source array or on a container from
 * CreateCopyContainer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TALBERO.Saving
{
  /// <summary>
  /// In the index arrays, -1 marks a level with no valid position.
  /// </summary>
  public abstract class ArrayDimension
  {
    protected int rank;
    protected abstract int GetLength();
    protected abstract void GetInitialValidIndexes(int dimindex, ref int[] indexes);

    public int Length { get { return GetLength(); } }
    public int Rank { get { return rank; } }
    /// <summary>
    /// Fills the indexes from level 0 down; a level set to -1 means there is no element to start
    /// from.
    /// </summary>
    public int[] CreateIndexes()
    {
      int[] result = new int[Rank];
      GetInitialValidIndexes(0, ref result);
      return result;
    }
    /// <summary>
    /// Overload that drops the carry flag.
    /// </summary>
    public bool IncreaseIndex(ref int[] indexes) { bool changed; bool result = IncreaseIndex(ref indexes, out changed); return result; }
    public abstract string ToParameters();
    public abstract bool IncreaseIndex(ref int[] indexes, out bool changed);

    public abstract bool GetItem(System.Array source, int[] indexes, out object item);
    public abstract bool SetItem(System.Array target, int[] indexes, object item);
    public abstract System.Array CreateCopyContainer(Type BaseType);
    public abstract ulong CalculateTotalItemCount();
 
    /// <summary>
    /// Splits on ':' into integer lengths, with NULL becoming -1, so "2:NULL:3" gives [2, -1, 3].
    /// int.Parse throws on any other text, and the callers' catch blocks turn that into false.
    /// </summary>
    private static bool Parse1DLengths(string s, out int[] lengths)
    {
      lengths = null;
      bool result;
      string[] xx = s.Split(':');
      result = (xx != null && xx.Length > 0);
      if (result == true)
      {
        lengths = new int[xx.Length];
        for (int jj = 0; jj < xx.Length; jj++)
        {
          if (xx[jj] == "NULL")
          {
            lengths[jj] = -1;
          }
          else
          {
            lengths[jj] = int.Parse(xx[jj], CultureInfo.InvariantCulture);
          }
        }
      }
      return result;
    }
    /// <summary>
    /// The string must hold exactly rank lengths, for example "2:3" for rank 2.
    /// </summary>
    private static bool ParseRegularParameters(string parameters, int rank, out ArrayDimension dimension)
    {
      dimension = null;
      bool result = false;
      try
      {
        int[] lengths;
        result = Parse1DLengths(parameters, out lengths);
        if (result == true)
        {
          result = (lengths.Length == rank);
          if (result == true)
          {
            dimension = new RegularArrayDimension(lengths);
          }
        }
      }
      catch (Exception E)
      {
      }

      return result;
    }
    /// <summary>
    /// Builds one jagged node from its own length, then, above rank 1, takes its children's
    /// parameters from the next level group. dimensions holds one group per level. first =
    /// dimensions.Length - rank + 1 picks the group for this node's children: 1 for the top of a
    /// rank-3 array, 2 for its rank-2 children. counters[first] counts the groups already consumed
    /// at that level, so nodes must be parsed in the depth-first order AddInternalParameters wrote
    /// them.
    /// </summary>
    private static bool ParseIrregularParameters(string parameter, int rank, int[] counters, string[] dimensions, out ArrayDimension dimension)
    {
      dimension = null;
      bool result = false;
      try
      {
        int[] d;
        result = Parse1DLengths(parameter, out d);
        if (result == true)
        {
          result = (d.Length == 1);
          // A NULL length (-1) leaves dimension null with result true, and the parent stores that
          // as a null element.
          if (result == true && d[0] >= 0)
          {
            dimension = new IrregularArrayDimension(d[0], rank);
          }
        }
        if (result == true && rank >= 2 &&
          dimension != null)
        {
          int first = dimensions.Length - rank + 1;
          {
            string s = dimensions[first];
            string[] t = Utilities.SplitMultilevel(s, ':', '<', '>');
            int index = counters[first]++;
            result = t != null && t.Length > index;
            if (result == true)
            {
              string pars = t[index];
              result = Utilities.DeleteEnclosePair('<', '>', ref pars);
              if (result == true)
              {
                string[] subdims = Utilities.SplitMultilevel(pars, ':', '<', '>');
                // One shared value stands for all children of a regular node, so it is copied once
                // per child; "2" for a node of length 3 becomes ["2","2","2"].
                if (subdims != null && subdims.Length == 1 && dimension.Length != 1)
                {
                  string single = subdims[0];
                  subdims = new string[dimension.Length];
                  for (int jj = 0; jj < subdims.Length; jj++)
                  {
                    subdims[jj] = single;
                  }
                }
                result = (subdims != null && subdims.Length == dimension.Length);
                if (result == true)
                {
                  {
                    int nextrank = rank - 1;

                    {
                      int total = subdims.Length;
                      for (int jj = 0; jj < total; jj++)
                      {
                        ArrayDimension subdim;

                        // Each child is one rank lower; a failed child stops the loop and fails
                        // the whole parse.
                        result = ParseIrregularParameters(subdims[jj], nextrank, counters, dimensions, out subdim);

                        if (result == false)
                        {
                          break;
                        }
                        (dimension as IrregularArrayDimension).Dimensions[jj] = (subdim as IrregularArrayDimension);
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }

      catch (Exception E)
      {
      }
      return result;
    }
    /// <summary>
    /// Entry point for jagged parameters: the top-level split must give exactly rank groups, for
    /// example "3:&lt;2&gt;" for an int[][] of three rows of two. Groups from the third on lose one
    /// pair of angle brackets here, matching the extra pair ToParameters puts around them. The
    /// second group keeps its brackets, which the recursive parse strips per node.
    /// </summary>
    private static bool ParseIrregularParameters(string parameters, int rank, out ArrayDimension dimension)
    {
      dimension = null;
      bool result = false;
      try
      {
        string[] dims = Utilities.SplitMultilevel(parameters, ':', '<', '>');
        result = (dims != null && dims.Length == rank);
        if (result == true)
        {
          for (int level = 2; level < dims.Length; level++)
          {
            Utilities.DeleteEnclosePair('<', '>', ref dims[level]);
          }
          result = ParseIrregularParameters(dims[0], rank, new int[dims.Length], dims, out dimension);
        }
      }
      catch (Exception E)
      {
      }

      return result;
    }
    /// <summary>
    /// Any other ArrayType value throws NotSupportedException instead of returning false.
    /// </summary>
    public static bool ParseParameters(string parameters, ArrayType atype, int rank, out ArrayDimension dimension)
    {
      dimension = null;
      bool result = false;
      switch (atype)
      {
        case ArrayType.Regular:
          result = ParseRegularParameters(parameters, rank, out dimension);
          break;
        case ArrayType.Irregular:
          result = ParseIrregularParameters(parameters, rank, out dimension);
          break;
        default:
          throw new NotSupportedException("Parse Parameters - Array Type: " + atype.ToString());
      }
      return result;
    }
  }

  public class RegularArrayDimension : ArrayDimension
  {
    protected int[] lengths;
    public RegularArrayDimension(System.Array x, Type t)
    {
      CreateDimension(x, t);
    }
    public RegularArrayDimension(int[] dlengths)
    {
      CreateDimension(dlengths);
    }
    /// <summary>
    /// Reports only the first dimension's length, or 0 when lengths is null.
    /// </summary>
    protected override int GetLength()
    {
      if (lengths == null)
      {
        return 0;
      }
      return lengths[0];
    }
    /// <summary>
    /// For lengths [2,3] this gives [0,0]. An index becomes -1 when the dimension after it has
    /// length 0 or the next index is already -1.
    /// </summary>
    protected override void GetInitialValidIndexes(int dimindex, ref int[] indexes)
    {
      if (lengths != null && lengths.Length > 0)
      {
        if (lengths[rank - 1] > 0)
        {
          indexes[rank - 1] = 0;
        }
        else
        {
          indexes[rank - 1] = -1;
        }
        for (int jj = rank - 2; jj >= dimindex; jj--)
        {
          if (indexes[jj + 1] >= 0 && lengths[jj + 1] > 0)
          {
            indexes[jj] = 0;
          }
          else
          {
            indexes[jj] = -1;
          }
        }
      }
    }
    /// <summary>
    /// A null array takes its rank from the type but has no lengths, so Length is 0 and
    /// CreateCopyContainer returns null.
    /// </summary>
    private void CreateDimension(System.Array x, Type t)
    {
      if (x == null)
      {
        lengths = null;
        rank = t.GetArrayRank();
        return;
      }
      rank = x.Rank;
      lengths = Utilities.GetArrayDimensions(x);
    }
    private void CreateDimension(int[] dlengths)
    {
      if (dlengths == null)
      {
        lengths = null;
        rank = 0;
        return;
      }
      rank = dlengths.Length;
      lengths = dlengths;
    }

    public int GetLengths(int dim)
    {
      if (lengths == null)
      {
        return 0;
      }
      return lengths[dim];
    }
    public int[] Lengths { get { return lengths; } }
    /// <summary>
    /// Steps like an odometer with the last index fastest: a carry resets a level to 0, sets
    /// changed and moves to the level before. With lengths [2,3], [0,2] becomes [1,0] with changed
    /// true, while [1,2] wraps to [0,0] and returns false, marking the end.
    /// </summary>
    public override bool IncreaseIndex(ref int[] indexes, out bool changed)
    {
      int index = rank - 1;
      changed = false;
      do
      {
        indexes[index]++;
        if (indexes[index] < lengths[index])
        {
          break;
        }
        indexes[index] = 0;
        index--;
        changed = true;
      }
      while (index >= 0);
      return index >= 0;
    }

    /// <summary>
    /// Needs one index per rank; Array.GetValue throws when an index is out of range.
    /// </summary>
    public override bool GetItem(System.Array source, int[] indexes, out object item)
    {
      item = null;
      bool result = false;
      if (source != null &&
          indexes != null && indexes.Length == rank)
      {
        item = source.GetValue(indexes);
        result = true;
      }
      return result;
    }
    public override bool SetItem(System.Array target, int[] indexes, object item)
    {
      bool result = false;
      if (target != null &&
          indexes != null && indexes.Length == rank)
      {
        target.SetValue(item, indexes);
        result = true;
      }
      return result;
    }
    /// <summary>
    /// For example, lengths [2,3] with int as the base type give an empty int[2,3].
    /// </summary>
    public override System.Array CreateCopyContainer(Type BaseType)
    {
      if (lengths == null)
      {
        return null;
      }
      return Array.CreateInstance(BaseType, lengths);
    }
    /// <summary>
    /// Lengths [2,3] give "2:3"; the result is empty when lengths is null.
    /// </summary>
    public override string ToParameters()
    {
      string result = string.Empty;
      if (lengths != null)
      {
        result = Utilities.PrimitiveToString(GetLengths(0));
        for (int jj = 1; jj < this.Rank; jj++)
        {
          result = result + ':' + Utilities.PrimitiveToString(GetLengths(jj));
        }
      }
      return result;
    }

    /// <summary>
    /// The product of all lengths, so [2,3] gives 6; 0 when lengths is null or empty.
    /// </summary>
    public override ulong CalculateTotalItemCount()
    {
      ulong result = 0;
      if (lengths != null &&
        lengths.Length > 0)
      {
        result = 1;
        for (int jj = 0; jj < lengths.Length; jj++)
        {
          result *= (ulong)lengths[jj];
        }
      }
      return result;
    }
  }

  public class IrregularArrayDimension : ArrayDimension
  {
    /// <summary>
    /// Number of elements at this level.
    /// </summary>
    protected int length;
    /// <summary>
    /// Holds one node per element above rank 1, null for a null element. Stays null for rank 1
    /// leaves built from an array, and for null arrays, until the Dimensions property creates an
    /// empty list.
    /// </summary>
    protected List<IrregularArrayDimension> dimensions;
    protected override int GetLength()
    {
      return length;
    }


    /// <summary>
    /// At rank 1, sets this level to 0, or -1 when empty. Above that, picks the first non-empty
    /// child whose own start is valid, once that child has filled the deeper levels; -1 when no
    /// child qualifies.
    /// </summary>
    protected override void GetInitialValidIndexes(int dimindex, ref int[] indexes)
    {
      if (rank == 1)
      {
        if (Length > 0)
        {
          indexes[dimindex] = 0;
        }
        else
        {
          indexes[dimindex] = -1;
        }
      }
      else
      {
        int result = -1;
        if (dimensions != null && dimensions.Count > 0)
        {
          for (int jj = 0; jj < dimensions.Count; jj++)
          {
            if (dimensions[jj] != null && dimensions[jj].Length > 0)
            {
              dimensions[jj].GetInitialValidIndexes(dimindex + 1, ref indexes);
              if (indexes[dimindex + 1] >= 0)
              {
                result = jj;
                break;
              }
            }
          }
        }
        indexes[dimindex] = result;
      }
    }

    public IrregularArrayDimension(System.Array x, Type t)
    {
      CreateDimensions(x, t);
    }
    /// <summary>
    /// Used by the parser: creates length null children to be filled in place, so a child left null
    /// stands for a null element.
    /// </summary>
    public IrregularArrayDimension(int length, int rank)
    {
      this.length = length;
      this.rank = rank;
      this.dimensions = new List<IrregularArrayDimension>(new IrregularArrayDimension[length]); ;
    }
    /// <summary>
    /// The rank comes from the type. Each element of an array of arrays gets its own node built
    /// from the element type, so the tree mirrors the actual row lengths.
    /// </summary>
    private void CreateDimensions(System.Array x, Type t)
    {
      Type base_type;
      ArrayType arraytype;
      Utilities.GetArrayType(t, out base_type, out rank, out arraytype);
      if (x == null)
      {
        dimensions = null;
        length = 0;
        return;
      }
      length = x.Length;
      base_type = t.GetElementType();
      if (Utilities.IsArray(base_type))
      {
        dimensions = new List<IrregularArrayDimension>();

        for (int jj = 0; jj < length; jj++)
        {
          System.Array current = (System.Array)x.GetValue(jj);
          IrregularArrayDimension dim = null;
          if (current != null)
          {
            dim = new IrregularArrayDimension(current, base_type);
          }
          dimensions.Add(dim);
        }
        return;
      }
      dimensions = null;
    }

    public List<IrregularArrayDimension> Dimensions
    {
      get
      {
        if (dimensions == null)
        {
          dimensions = new List<IrregularArrayDimension>();
        }
        return dimensions;
      }
    }

    /// <summary>
    /// Returns the length all children share, -1 when their lengths differ or one is null, and 0
    /// when there is no child list or no element; rows of 2, 2 and 2 give 2.
    /// </summary>
    public int IsRegular()
    {
      if (dimensions != null && length > 0)
      {
        IrregularArrayDimension cdim = dimensions[0];
        if (cdim != null)
        {
          int len = cdim.Length;
          for (int jj = 1; jj < length; jj++)
          {
            IrregularArrayDimension dim = dimensions[jj];
            if (dim == null || dim.Length != len)
            {
              return -1;
            }
          }
          return len;
        }
        else
        {
          // A null first child makes the array irregular, whatever the others hold.
          return -1;
        }
      }
      return 0;
    }

    /// <summary>
    /// Encodes only this node's children: empty at rank 1, NULL without a child list, and one
    /// number when every child has the same length. Otherwise it lists each child's length, or
    /// NULL, separated by ':', so rows of 1, none and 3 give "1:NULL:3".
    /// </summary>
    protected string InternalToParameters()
    {

      if (rank == 1)
      {
        return string.Empty;
      }

      if (dimensions == null)
      {
        return "NULL";
      }
      int reg = IsRegular();
      if (reg >= 0)
      {
        return Utilities.PrimitiveToString(reg);
      }
      if (dimensions.Count > 0)
      {
        ArrayDimension s = dimensions[0];
        string result;
        if (s != null)
        {
          result = Utilities.PrimitiveToString(s.Length);
        }
        else
        {
          result = "NULL";
        }
        for (int index = 1; index < dimensions.Count; index++)
        {
          s = dimensions[index];
          string piece;
          if (s != null)
          {
            piece = Utilities.PrimitiveToString(s.Length);
          }
          else
          {
            piece = "NULL";
          }
          result = result + ':' + piece;
        }
        return result;
      }
      return Utilities.PrimitiveToString(0);
    }
    /// <summary>
    /// target holds one string per level below the top. This node appends its bracketed child
    /// encoding to its level's string, after a ':' when earlier nodes already wrote there. It then
    /// recurses depth-first into its non-null children for the deeper levels, the order the parser
    /// reads them back in.
    /// </summary>
    protected void AddInternalParameters(int index, ref List<string> target)
    {
      if (rank > 1)
      {
        string t = string.Empty;
        if (!string.IsNullOrEmpty(target[index]))
        {
          t += ':';
        }
        target[index] += t + '<' + InternalToParameters() + '>';
        if (rank > 2 && dimensions != null)
        {
          for (int index2 = 0; index2 < dimensions.Count; index2++)
          {
            IrregularArrayDimension dim = dimensions[index2];
            if (dim != null)
            {
              dim.AddInternalParameters(index + 1, ref target);
            }
          }
        }
      }
    }
    /// <summary>
    /// Three rows of two give "3:&lt;2&gt;", and rows of 1, none and 3 give "3:&lt;1:NULL:3&gt;".
    /// Groups beyond the first child level get an extra pair of brackets around the whole group.
    /// </summary>
    public override string ToParameters()
    {
      string result = string.Empty;
      if (dimensions != null)
      {
        result = Utilities.PrimitiveToString(length);
        if (rank > 1)
        {
          List<string> all = new List<string>();
          for (int level = 1; level < rank; level++)
          {
            all.Add(string.Empty);
          }
          AddInternalParameters(0, ref all);
          for (int index3 = 0; index3 < all.Count; index3++)
          {
            result += ':';
            result += index3 == 0 ? all[index3] : '<' + all[index3] + '>';
          }
        }
      }
      else
      {
        result = "NULL";
      }
      return result;
    }
    /// <summary>
    /// At rank 1, steps this level and wraps it to 0 with changed set once it passes the end. Above
    /// that, first asks the current child to advance the deeper levels. When that child is
    /// exhausted, it moves this level to the next non-empty child with a valid start and resets the
    /// deeper levels to that child's start. If none is left, it advances this level, zeroes the
    /// deeper ones and returns false.
    /// </summary>
    protected bool IncreaseIndex(int index, ref int[] indexes, out bool changed)
    {
      bool result = false;
      changed = false;
      if (this.rank == 1)
      {
        indexes[index]++;
        result = (indexes[index] < length);
        if (result == false)
        {
          indexes[index] = 0;
          changed = true;
        }
      }
      else if (dimensions != null && dimensions.Count > 0)
      {
        int ind = indexes[index];
        if (ind >= 0 && ind < length)
        {
          IrregularArrayDimension curr = dimensions[ind];
          if (curr != null)
          {
            result = curr.IncreaseIndex(index + 1, ref indexes, out changed);
            if (result == true)
            {
              indexes[index] = ind;
            }
            else
            {
              for (int jj = ind + 1; jj < dimensions.Count; jj++)
              {
                if (dimensions[jj] != null &&
                    dimensions[jj].Length > 0)
                {
                  indexes[index] = jj;
                  changed = true;
                  dimensions[jj].GetInitialValidIndexes(index + 1, ref indexes);
                  result = indexes[index + 1] >= 0;
                  if (result == true)
                  {
                    break;
                  }
                }
              }
            }
          }
          if (result == false)
          {
            changed = true;
            indexes[index]++;
            for (int jj = index + 1; jj < indexes.Length; jj++)
            {
              indexes[jj] = 0;
            }
          }
        }
      }
      return result;
    }
    public override bool IncreaseIndex(ref int[] indexes, out bool changed)
    {
      bool result = IncreaseIndex(0, ref indexes, out changed);
      return result;
    }
    /// <summary>
    /// Walks down one level per index; false when an index is out of range, or when a node or
    /// sub-array on the way is null.
    /// </summary>
    protected bool GetItem(System.Array source, int index, int[] indexes, out object item)
    {
      bool result = false;
      item = null;
      int ind = indexes[index];
      if (ind >= 0 && ind < this.length)
      {
        if (this.rank == 1)
        {
          item = source.GetValue(ind);
          result = true;
        }
        else
        {
          if (dimensions != null)
          {
            if (dimensions[ind] != null)
            {
              System.Array mid = (System.Array)source.GetValue(ind);
              if (mid != null)
              {
                result = (dimensions[ind].GetItem(mid, index + 1, indexes, out item));
              }
            }
          }
        }
      }
      return result;
    }

    public override bool GetItem(System.Array source, int[] indexes, out object item)
    {
      bool result = GetItem(source, 0, indexes, out item);
      return result;
    }
    public bool SetItem(System.Array target, int index, int[] indexes, object item)
    {
      bool result = false;
      int ind = indexes[index];
      if (ind >= 0 && ind < this.length)
      {
        if (this.rank == 1)
        {
          target.SetValue(item, ind);
          result = true;
        }
        else
        {
          if (dimensions != null)
          {
            if (dimensions[ind] != null)
            {
              System.Array mid = (System.Array)target.GetValue(ind);
              if (mid != null)
              {
                result = (dimensions[ind].SetItem(mid, index + 1, indexes, item));
              }
            }
          }
        }
      }
      return result;
    }
    public override bool SetItem(System.Array target, int[] indexes, object item)
    {
      bool result = SetItem(target, 0, indexes, item);
      return result;
    }
    /// <summary>
    /// Builds empty arrays of the same jagged shape: each level's element type is BaseType nested
    /// rank-1 times, and null children stay null.
    /// </summary>
    public override System.Array CreateCopyContainer(Type BaseType)
    {
      System.Array result = null;
      if (rank == 1)
      {
        result = System.Array.CreateInstance(BaseType, length);
      }
      else
      {
        Type t = Utilities.GenerateArrayType(rank - 1, ArrayType.Irregular, BaseType);
        result = Array.CreateInstance(t, length);
        if (dimensions != null)
        {
          for (int jj = 0; jj < dimensions.Count; jj++)
          {
            System.Array sub = null;
            if (dimensions[jj] != null)
            {
              sub = dimensions[jj].CreateCopyContainer(BaseType);
            }
            result.SetValue(sub, jj);
          }
        }
      }
      return result;
    }
    /// <summary>
    /// The sum of leaf lengths, with null children counting 0; rows of 1, none and 3 give 4.
    /// </summary>
    public override ulong CalculateTotalItemCount()
    {
      ulong result = 0;
      if (rank == 1)
      {
        result = (ulong)length;
      }
      else if (dimensions != null && dimensions.Count > 0)
      {
        for (int jj = 0; jj < dimensions.Count; jj++)
        {
          if (dimensions[jj] != null)
          {
            result += dimensions[jj].CalculateTotalItemCount();
          }
        }
      }
      return result;
    }
  }
}
