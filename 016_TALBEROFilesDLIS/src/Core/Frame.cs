using System ;
using System.Collections.Generic;
using System.Windows ;

namespace TALBERO.Files.DLIS.Core{
  /// <summary>
  /// Описывает структуру выборки (кадра)
  /// </summary>
  public class FRAME {

    internal OBNAME objname=new OBNAME();
    string frameName = "" ;
    IList<LogicalRecord> data = new List<LogicalRecord>();
    IList<OBNAME> channelsname = new List<OBNAME>() ;
    string indextype = "";
    string direction = "" ;
    IList<CHANNL> chanels = new List<CHANNL>() ;
    VALUE spacing;
    VALUE indexmin;
    VALUE indexmax;
    internal bool existSPACING = false;
    internal bool existINDEXMIN = false;
    internal bool existINDEXMAX = false;

    /// <summary>
    /// Длина фрейма.
    /// </summary>
    public Int64 Length { get; set; }

    /// <summary>
    /// Свойство IsChecked (фрейм выделен в дереве или нет)
    /// </summary>
    public bool? IsChecked { get; set; }

    /// <summary>
    /// Список каналов в кадре.
    /// </summary>
    public IList<CHANNL> Chanels {
      get {
        return chanels ;
      }
    }

    /// <summary>
    /// Список логических записей с данными, полученный при чтении кадра.
    /// </summary>
    public IList<LogicalRecord> Data {
      get {
        return data ;
      }
    }

    /// <summary>
    /// Имя фрейма.
    /// </summary>
    public string Name {
      get {
        return frameName ;
      }
    }

    /// <summary>
    /// Идентификатор логического файла.
    /// </summary>
    public int Origin {
      get {
        return objname.Origin.Value ;
      }
    }

    /// <summary>
    ///Значение атрибута, которое содержит направление, в котором увеличиваются значения каналов.
    /// </summary>
    public string DIRECTION {
      get {
        return direction ;
      }
    }

    /// <summary>
    /// Значения атрибута, содержащее тип индекса и его единицу измерения, измеренные в индексах фрейма.
    /// </summary>
    public string INDEXTYPE {
      get {
        return indextype ;
      }
    }

    /// <summary>
    /// Строка представления атрибута SPACING + единица измерения
    /// </summary>
    public string SpacingToString {
      get {
        double d=0;
        // Rounded to 5 decimals for display, for example 0.152399998 gives "0.1524 (m)". It
        // returns an empty string when SPACING is absent or cannot be read as a number.
        if(existSPACING && SPACING.ParseTodouble(out d)){

          d=Math.Round(d,5);
          return d.ToString()+" ("+SPACING.Units+")"; 
        }

        return "";
      }
    }

    /// <summary>
    /// Атрибут SPACING + единица измерения
    /// </summary>
    internal VALUE SPACING {
      get {
        return spacing ;
      }
    }

    /// <summary>
    /// A numeric copy of the spacing, set only by the constructor used for writing.
    /// </summary>
    internal float Spacing { get; set; }

    /// <summary>
    /// Атрибут INDEXMIN + единица измерения
    /// </summary>
    internal VALUE INDEXMIN {
      get {
        return indexmin ;
      }
    }

    /// <summary>
    /// Строка представления атрибута INDEXMIN + единица измерения
    /// </summary>
    public string Indexmin {
      get {
        double d=0;
        if(existINDEXMIN && INDEXMIN.ParseTodouble(out d)){

          d=Math.Round(d,5);
          return d.ToString()+" ("+INDEXMIN.Units+")"; 
        }

        return "";
      }
    }

    /// <summary>
    /// Атрибут INDEXMAX + единица измерения
    /// </summary>
    internal VALUE INDEXMAX {
      get {
        return indexmax ;
      }
    }

    /// <summary>
    /// Строка представления атрибута INDEXMAX + единица измерения
    /// </summary>
    public string Indexmax {
      get {
        double d=0;
        if(existINDEXMAX && INDEXMAX.ParseTodouble(out d)){

          d=Math.Round(d,5);
          return d.ToString()+" ("+INDEXMAX.Units+")"; 
        }

        return "";
      }
    }

    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    public FRAME() {

    }

    ///<summary>
    /// Конструктор для создания кадра для записи в файл.
    /// </summary>
    /// <param name="name">Имя кадра</param>
    /// <param name="canals">Каналы кадра</param>
    /// <param name="frameSpacing">Шаг кадра</param>
    public FRAME(string name, IList<CHANNL> canals, float frameSpacing) {
      // Builds a frame for writing, indexed by borehole drift in decreasing direction, with the
      // spacing stored as a single-precision value in metres.
      frameName = name ;
      objname.Text = new IDENT(name) ;
      chanels = canals ;
      indextype = DlisIdentifierResource.BOREHOLEDRIFT ;
      direction = DlisIdentifierResource.DECREASING ;
      spacing = new VALUE() ;
      spacing.Units = DlisIdentifierResource.m;
      VSINGL sp = new VSINGL(frameSpacing) ;
      spacing.SetValue(sp) ;
      spacing.Representation_Code = Dlistype.VSINGL ;

      Spacing = frameSpacing;
    }

    internal FRAME(Component_OBJECT Obj, IList<CHANNL> CHANNL) {
      IsChecked = true ;
      objname = new OBNAME(Obj.Objname) ;
      frameName = objname.Name ;
      Length = 0 ;

      // When an attribute carries no label of its own, the label is taken from the template entry
      // at the same position, so Attributes and TEMPLATE must line up.
      for(int i = 0 ; i < Obj.Attributes.Count ; i++) {
        string label = "";

        if(Obj.Attributes[i].Descriptor.L) {
          label = Obj.Attributes[i].Lable.Value ;
        }
        else {
          label = Obj.TEMPLATE[i].Lable.Value ;
        }

        VALUE value = Obj.Attributes[i].Value ;
        if(value != null ) {
          if(label == DlisIdentifierResource.CHANNELS ) {
            for(int j = 0 ; j < Obj.Attributes[i].component.Value.Values.Count ; j++) {
              OBNAME obn = new OBNAME((OBNAME)Obj.Attributes[i].component.Value.Values[j]) ;
              channelsname.Add(obn) ;
              
              // A channel is matched by both name and copy number; channel names with no matching
              // CHANNL are still recorded in channelsname but are not added to Chanels.
              for(int indexC = 0; indexC < CHANNL.Count; indexC++ ) {
                if(CHANNL[indexC].Objname.Name == obn.Name && CHANNL[indexC].Objname.CopyNumber == obn.CopyNumber ) {
                Chanels.Add(CHANNL[indexC]) ;
                }
              }
            }
          }          

          if(label == DlisIdentifierResource.DIRECTION ) {
            // DIRECTION and INDEXTYPE are expected to hold IDENT values; any other type makes the
            // cast throw.
            direction = ((IDENT)value.Value).Value ;
          }

          if(label == DlisIdentifierResource.INDEXTYPE ) {
            indextype = ((IDENT)value.Value).Value ;
          }

          if(label == DlisIdentifierResource.SPACING ) {
            spacing = value;
            existSPACING = true;
          }
          if(label == DlisIdentifierResource.INDEXMIN ) {
            indexmin = value;
            existINDEXMIN = true;
          }
          if(label == DlisIdentifierResource.INDEXMAX ) {
            indexmax = value;
            existINDEXMAX = true;
          }

        }
      }
    }

    /// <summary>
    /// Проверяет есть ли среди каналов 2D каналы, которые можно загружать
    /// </summary>
    public bool ExistLoadable2DCanals() {
      foreach(CHANNL canal in Chanels ) {
        // Counts a channel as 2D when its first dimension is greater than 1; IsChecked must have a
        // value, or reading .Value throws.
        if(canal.DIMENSION[0] > 1) {
          if(canal.IsChecked.Value ) {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Выбирает каналы нужного типа
    /// </summary>
    public IEnumerable<CHANNL> Select2DCanals() {
      IList<CHANNL> c2d = new List<CHANNL>();
      foreach(CHANNL canal in Chanels ) {
        if(canal.DIMENSION[0] > 1 ) {
          if(canal.IsChecked.Value ) {
            c2d.Add(canal);
          }
        }
      }

      return c2d;
    }
  }
}
