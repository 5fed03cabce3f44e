/*
 * Writes one name=value line. Nothing is written when the name is null or empty, and a null value
 * leaves the text after the equals sign empty.
 */
using System;
using System.IO;

namespace TALBERO.Saving
{
  public class SimplePropertyDataRecord : BaseDataRecord
  {
    protected String propertyName;
    protected String propertyValue;

    public SimplePropertyDataRecord(String name, String value)
    {
      propertyName = name;
      propertyValue = value;
    }

    public override void Write(System.IO.StreamWriter target)
    {
      if(!String.IsNullOrEmpty(propertyName)) {
        target.WriteLine(propertyName + '=' + propertyValue);
      }
    }

    public String Name { get { return propertyName; } }
    public String Value { get { return propertyValue; } }
  }
}
