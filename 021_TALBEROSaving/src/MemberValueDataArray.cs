/*
 * Writes array contents as text lines of space-separated values. The base class walks the array
 * with index arrays from its dimension object: regular arrays as a fixed grid and irregular ones
 * segment by segment. Subclasses decide how each element becomes text, primitives directly and
 * references through their ID64 number. A null array writes NULL.
 */
using System;
using System.IO;

namespace TALBERO.Saving
{
  public abstract class MemberValueDataArrayBase : MemberValueDataRecord
  {
    protected Array source;
    protected ArrayDimension dimension;
    protected ArrayType atype;

    protected abstract String ValueToString(Object x);

    protected override String GetParameters()
    {
      String result = String.Empty;

      if(dimension != null && source != null) {
        result = dimension.ToParameters();
      }

      return result;
    }

    protected override void WriteValue(StreamWriter target)
    {
      if(source == null) {
        target.WriteLine("NULL");
        return;
      } else {
        target.WriteLine();
      }

      switch(atype) {
        case ArrayType.Regular : WriteRegular(target); break;
        case ArrayType.Irregular : WriteIrregular(target); break;

        default : throw new NotImplementedException("Array type " + atype.ToString());
      }
    }

    /// <summary>
    /// rowCount resets to 0 on the last value of each last-dimension run, which also forces a
    /// flush, so a line never spans two runs. Within a run, a line is flushed every valuesInRow
    /// values. For a last dimension of 5 and a line limit of 2, the lines hold 2, 2 and 1 values.
    /// An empty array skips the loop, so the modulo by a zero length never runs.
    /// </summary>
    private void WriteRegular(StreamWriter target)
    {
      RegularArrayDimension regDimension = dimension as RegularArrayDimension;

      if(regDimension != null) {
        int[] indexes = regDimension.CreateIndexes();
        bool cont = (source.LongLength > 0);
        long rowCount = 1;
        long max = regDimension.Lengths[regDimension.Rank - 1];

        long valuesInRow = Values.MAXVALUESFORLINE;
        if(max < valuesInRow) valuesInRow = max;

        String row = String.Empty;

        while(cont) {
          Object val = source.GetValue(indexes);
          String valStr = ValueToString(val);

          row += valStr + ' ';

          if(rowCount % max == 0) {
            rowCount = 0;
          }

          if(rowCount % valuesInRow == 0) {         
            target.WriteLine(row);
            row = String.Empty;
          }

          cont = regDimension.IncreaseIndex(ref indexes);
          rowCount++;
        }
      }
    }

    /// <summary>
    /// valueCount is tested before the current value is added and reset to 0 on each flush, so with
    /// a limit of 2 each line fills with two values. A new segment reported by IncreaseIndex
    /// flushes the line early. Positions where GetItem finds no item add nothing to the count.
    /// </summary>
    private void WriteIrregular(StreamWriter target)
    {
      IrregularArrayDimension irrDimension = dimension as IrregularArrayDimension;

      if(irrDimension != null) {
        int[] indexes = irrDimension.CreateIndexes();
        bool cont = (source.LongLength > 0);
        long valueCount = 1;
        long valuesInRow = Values.MAXVALUESFORLINE;

        String row = String.Empty;

        while(cont) {
          bool newSegment;
          Object val;
          int toAdd = 0;

          if(irrDimension.GetItem(source, indexes, out val)) {
            String valStr = ValueToString(val);

            row += valStr + ' ';

            toAdd = 1;
          }

          cont = irrDimension.IncreaseIndex(ref indexes, out newSegment);
          if(newSegment || (valueCount % valuesInRow == 0)) {
            target.WriteLine(row);
            row = String.Empty;
            valueCount = 0;
          }

          valueCount += toAdd;
        }
      }
    }
    public MemberValueDataArrayBase(Array x, ArrayType t, ArrayDimension d)
    {
      source = x;
      atype = t;
      dimension = d;
    }
  }

  public class MemberValueDataArray : MemberValueDataArrayBase
  {
    protected override String GetFormatID()
    {
      return "ARRAY";
    }

    protected override String ValueToString(Object x)
    {
      return Utilities.PrimitiveToString(x);
    }

    public MemberValueDataArray(Array x, ArrayType t, ArrayDimension d) : base(x, t, d)
    {
      
    }
  }

  public class MemberValueDataReferenceArray : MemberValueDataArrayBase
  {
    protected override String GetFormatID()
    {
      return "REFARRAY";
    }

    /// <summary>
    /// Any element that is not an ID64, null included, is written as NULL.
    /// </summary>
    protected override String ValueToString(Object x)
    {
      ID64 id = x as ID64;

      if(id == null) {
        return "NULL";
      } else {
        return Utilities.PrimitiveToString(id.ID);
      }
    }

    public MemberValueDataReferenceArray(Array x, ArrayType t, ArrayDimension d) : base(x, t, d)
    {
      
    }
  }
}
