/*
 * Builds the view models that show a DLIS logical file's static data in a tree with tables.
 * StaticElementViewModel adds a child node for each non-empty category: parameters, equipment,
 * tools and zones. Each of these copies its records into a read-only DataTable, or into a
 * TableViewModel for parameters. Message, comment and absent-value view models follow the same
 * pattern but are not created by StaticElementViewModel. The comment model wraps text to lines of
 * at most 80 characters.
 */
using System.Linq;

using TALBERO.Reading;
using TALBERO.Reading.ParametersLoad;
using TALBERO.Files.DLIS.Core;
using TALBERO.Base;
using System.Data;
using System;
using TALBERO.Files.DLIS.Export;

namespace TALBERO.Files.DLIS.Import{
  #region

  internal class StaticElementViewModel : FileElementViewModel{
    /// <summary>
    /// A category with no records gets no node, so a file without static records yields a node with
    /// no children. Children are added in the fixed order parameters, equipment, tools, zones.
    /// </summary>
    public StaticElementViewModel(string name, LogicalFile logicalFile):
    base(name){
      if(logicalFile.PARAMETER.Count > 0){
        ParametrElementViewModel pr = new ParametrElementViewModel(DLISResources.Parameters,logicalFile) ;
        Items.Add(pr) ;
      }

      if(logicalFile.EQUIPMENT.Count > 0 ){
        EquipmentElementViewModel ev = new EquipmentElementViewModel(DLISResources.Equipment, logicalFile) ;
        Items.Add(ev) ;
      }

      if(logicalFile.TOOL.Count > 0 ){
        ToolElementViewModel tl = new ToolElementViewModel(DLISResources.Tools, logicalFile) ;
        Items.Add(tl) ;
      }

      if(logicalFile.ZONE.Count > 0 ){
        ZoneElementViewModel tl = new ZoneElementViewModel(DLISResources.Zones, logicalFile) ;
        Items.Add(tl) ;
      }
    }
  }

  internal class ParametrElementViewModel : ElementViewModel{
    /// <summary>
    /// The base receives a ParamsViewModel built from Parameters, while the table rows below are
    /// filled from the PARAMETER records.
    /// </summary>
    public ParametrElementViewModel(string name, LogicalFile logicalFile):
      base( name,new ParamsViewModel( logicalFile.Parameters, IdentifierResource.Extensions) ) {

      // Each column pairs a localized header with an identifier key and a ColumnKind. Cells are
      // filled positionally in this order.
      TableViewModel table = new TableViewModel(name, DlisIdentifierResource.PARAMETER) ;
      table.Columns.Add(DLISResources.Parameter, DlisIdentifierResource.NAME, ColumnKind.Mnemonic) ;
      table.Columns.Add(DLISResources.LongName, DlisIdentifierResource.LONGNAME, ColumnKind.Parameter) ;
      table.Columns.Add(DLISResources.Value, DlisIdentifierResource.VALUE, ColumnKind.Value) ;
      table.Columns.Add(DLISResources.Units, DlisIdentifierResource.UNITS, ColumnKind.Units) ;
      table.IsColumnKindChanging = false ;

      table.IsOneTable = true ;
      // Each row's id and first cell are both the parameter name, followed by long name, value and
      // units to match the four columns.
      foreach(StaticParameter pr in logicalFile.PARAMETER) {
        table.AddRowId(pr.Name, 
          pr.Name, 
          pr.LONGNAME, 
          pr.Value, 
          pr.Units) ;
      }
      InfoTable = table ;
    }
  }

  internal class EquipmentElementViewModel : TableElementViewModel{
    public EquipmentElementViewModel(string name, LogicalFile logicalFile) :
      base(name) {

      // Rows.Add below fills cells by position, so the order of these eighteen columns must match
      // the order of its arguments.
      DataTable = new DataTable();
      DataTable.Locale = System.Globalization.CultureInfo.CurrentCulture;
      DataTable.Columns.Add(DLISResources.Name, typeof(string));
      DataTable.Columns.Add(DlisIdentifierResource.TRADEMARKNAME,typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.STATUS,typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.TYPE,typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.SERIALNUMBER,typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.LOCATION,typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.HEIGHT,typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.LENGTH,typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.MINIMUMDIAMETR, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.MAXIMUMDIAMETR, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.VOLUME, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.WEIGHT, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.HOLESIZE, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.PRESSURE, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.TEMPERATURE, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.VERTICALDEPTH, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.RADIALDRIFT, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.ANGULARDRIFT, typeof(string) );
      DataTable.SetReadOnly();

      foreach(StaticEquipment obj in logicalFile.EQUIPMENT){
        // Known LOCATION identifiers are shown as localized text. Any other value, null included,
        // leaves the location cell empty.
        String loc ="";
        if(obj.LOCATION ==  DlisIdentifierResource.LoggingSystem) loc = DLISResources.LoggingSystem;
        else if(obj.LOCATION == DlisIdentifierResource.Remote) loc = DLISResources.Remote;
        else if(obj.LOCATION == DlisIdentifierResource.Rig) loc = DLISResources.Rig;
        else if(obj.LOCATION == DlisIdentifierResource.Well) loc = DLISResources.Well;

        // Arguments follow the column order above, with the localized location in the sixth
        // position.
        DataTable.Rows.Add
          ( 
          obj.Name,
          obj.TRADEMARKNAME, 
          obj.STATUS,
          obj.TYPE,
          obj.SERIALNUMBER,
          loc,
          obj.HEIGHT,
          obj.LENGTH,
          obj.MINIMUMDIAMETR,
          obj.MAXIMUMDIAMETR,
          obj.VOLUME,
          obj.WEIGHT,
          obj.HOLESIZE,
          obj.PRESSURE,
          obj.TEMPERATURE,
          obj.VERTICALDEPTH,
          obj.RADIALDRIFT,
          obj.ANGULARDRIFT);
      }
    }
  }

  internal class ToolElementViewModel : TableElementViewModel{
    public ToolElementViewModel(string name, LogicalFile logicalFile) :
      base(name) {

      DataTable = new DataTable();
      DataTable.Locale = System.Globalization.CultureInfo.CurrentCulture;
      DataTable.Columns.Add(DLISResources.Name, typeof( string));
      DataTable.Columns.Add(DlisIdentifierResource.DESCRIPTION, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.TRADEMARKNAME, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.GENERICNAME, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.PARTS,typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.STATUS,typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.CHANNELS,typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.PARAMETERS,typeof(string) );
      DataTable.SetReadOnly();

      // Unlike the other tables, rows here are filled by column name, so the order of assignments
      // does not matter.
      foreach(StaticTool tool in logicalFile.TOOL){
        DataRow row = DataTable.NewRow() ;
        row[DLISResources.Name] = tool.Name ;
        row[DlisIdentifierResource.DESCRIPTION] = tool.DESCRIPTION ;
        row[DlisIdentifierResource.TRADEMARKNAME] = tool.TRADEMARKNAME ;
        row[DlisIdentifierResource.GENERICNAME] = tool.GENERICNAME ;
        foreach(string str in tool.PARTS ) {
          // Multi-valued fields are joined by appending each entry plus a newline. Parts A and B
          // give "A\nB\n" with a trailing newline. Because the cell starts as DBNull, which
          // concatenates as an empty string, an empty list leaves the cell DBNull.
          row[DlisIdentifierResource.PARTS] += str + '\n' ;
        }
        row[DlisIdentifierResource.STATUS] = tool.STATUS ;
        foreach(string str in tool.Canals ){
          row[DlisIdentifierResource.CHANNELS] += str + '\n' ;
        }
        foreach(string str in tool.Parametrs ){
          row[DlisIdentifierResource.PARAMETERS] += str + '\n' ;
        }

        DataTable.Rows.Add(row ) ;
      }
    }
  }

  internal class ZoneElementViewModel : TableElementViewModel{
    public ZoneElementViewModel(string name, LogicalFile logicalFile) :
      base(name) {

      DataTable = new DataTable();
      DataTable.Locale = System.Globalization.CultureInfo.CurrentCulture ;
      DataTable.Columns.Add(DLISResources.Name, typeof( string));
      DataTable.Columns.Add(DlisIdentifierResource.DESCRIPTION, typeof(string) );
      // Headed with the localized interval-type label but filled from each zone's DOMAIN value.
      DataTable.Columns.Add(DLISResources.TypeInterval, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.MAXIMUM, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.MINIMUM,typeof(string) );
      DataTable.SetReadOnly();

      foreach(StaticZone zone in logicalFile.ZONE){
        // Values are positional: name, description, domain, maximum, minimum, matching the column
        // order.
        DataTable.Rows.Add
          ( zone.Name,
          zone.DESCRIPTION, 
          zone.DOMAIN,
          zone.MAXIMUM,
          zone.MINIMUM);
      }
    }
  }

  internal class MessageElementViewModel : TableElementViewModel{
    public MessageElementViewModel(string name, LogicalFile logicalFile) :
      base(name) {

      DataTable = new DataTable();
      DataTable.Locale = System.Globalization.CultureInfo.CurrentCulture;
      DataTable.Columns.Add(DLISResources.Name, typeof( string));
      DataTable.Columns.Add(DLISResources.Type, typeof(string) );
      DataTable.Columns.Add(DLISResources.Time, typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.BOREHOLEDRIFT,typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.VERTICALDEPTH,typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.RADIALDRIFT,typeof(string) );
      DataTable.Columns.Add(DlisIdentifierResource.ANGULARDRIFT,typeof(string) );
      DataTable.Columns.Add(DLISResources.Text,typeof(string) );
      DataTable.SetReadOnly();

      foreach(LRMessage msg in logicalFile.Message){
        // Positional, in the order of the eight columns above, with the text last.
        DataTable.Rows.Add
          ( msg.Name,
          msg.TYPE,
          msg.TIME,
          msg.BOREHOLEDRIFT,
          msg.VERTICALDEPTH,
          msg.RADIALDRIFT,
          msg.ANGULARDRIFT,
          msg.TEXT);
      }
    }
  }

  internal class CommentElementViewModel : TableElementViewModel{
    public CommentElementViewModel(string name, LogicalFile logicalFile) :
      base(name) {

      DataTable = new DataTable();
      DataTable.Locale= System.Globalization.CultureInfo.CurrentCulture ;
      DataTable.Columns.Add(DLISResources.Name, typeof( string));
      DataTable.Columns.Add(DLISResources.Text, typeof(string) );
      DataTable.SetReadOnly();

      foreach(LRComment cm in logicalFile.Comments){
        DataRow row = DataTable.NewRow() ;
        row[DLISResources.Name] = cm.Name ;
        // Comment text is rewrapped before it is stored, so the cell holds newline-separated
        // lines.
        row[DLISResources.Text] = WrapComment(cm.Text) ;

        DataTable.Rows.Add(row );
      }
    }

    /// <summary>
    /// Splits on single spaces and builds lines from words, each followed by one space, so emitted
    /// lines keep a trailing space and stay within length characters including it. Lines are joined
    /// by '\n'. A null comment throws in Split. An empty one yields a single space.
    /// </summary>
    private static string WrapComment(string comment, int length=80){
      string[] words = comment.Split(' ') ;
      string comm = "" ;
      string line = "" ;
      for(int i=0 ; i < words.Count() ; i++) {
        // Adding this word and its space would overflow the line, so the current line is emitted
        // first. With length 80, a 75-character line cannot take a 5-character word, since 75+5+1
        // = 81 > 80.
        if(line.Length + words[i].Length + 1 > length){
          if(line.Length > 0) {
            if(!string.IsNullOrEmpty(comm) ) comm += '\n' ;
            comm += line ;
            line = "" ;
          }

          // A word of length characters or more is cut into length-sized lines. A 170-character
          // word becomes two 80-character lines, and its last 10 characters start the next line.
          while(words[i].Length + 1 > length) {
            if(!string.IsNullOrEmpty(comm) ) comm += '\n' ;
            comm += words[i].Substring(0,length) ;
            words[i] = words[i].Substring(length) ;
          }

          line += words[i] + " " ;
        }
        else {
          line += words[i] + " " ;
          if(line.Length > length) {
            if(!string.IsNullOrEmpty(comm) ) comm += '\n' ;
            comm += line ;
            line = "" ;
          }
        }
      }

      // Emits the last partial line, which the loop leaves pending.
      if(line.Length > 0 ) {
        if(!string.IsNullOrEmpty(comm) ) comm += '\n' ;
        comm += line ;
      }

      return comm;
    }
  }

  internal class AbsentElementViewModel : TableElementViewModel{
    public AbsentElementViewModel(string name, LogicalFile logicalFile) :
      base(name) {

      DataTable = new DataTable();
      DataTable.Locale = System.Globalization.CultureInfo.CurrentCulture;
      DataTable.Columns.Add(DLISResources.Name, typeof( string));
      DataTable.Columns.Add(DLISResources.Value, typeof(string) );
      DataTable.SetReadOnly();

      foreach(LRAbsentValue comment in logicalFile.AbsentValues){
        // The name cell is always the literal text "null", and the second column shows each
        // entry's NullValue.
        DataTable.Rows.Add("null", comment.NullValue ) ;
      }
    }
  }
  #endregion

}
