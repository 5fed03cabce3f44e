using System ;
using System.Collections.Generic ;
using System.Windows;
namespace TALBERO.Files.DLIS.Core{
  /// <summary>
  /// Логическая запись
  /// </summary>
  public class LogicalRecord {

    /// <summary>
    /// Defaults to EFLR, which is what a record built with the parameterless constructor reports.
    /// </summary>
    Format formatLR = Format.EFLR ;
    LRType typeLR;
    int length;
    int bodyLength ;
    bool encrypt = false;
    IList<Segment> segments = new List<Segment>();
    Component  set;
    IList<Component_ATTRIBUTE> template = new List<Component_ATTRIBUTE>();
    IList<Component_OBJECT>  objects = new List<Component_OBJECT>();

    /// <summary>
    /// Строка с именем набора
    /// </summary>
    public string SetTypeToString {
      get {
        // The set type is read only when the descriptor's T flag shows that the type is present.
        if(set!= null && set.Descriptor.T) {
          return set.Type.Value ;
        }

        return String.Empty ;
      }
    }

    /// <summary>
    /// Свойство Encrypt (зашифрованная запись)
    /// </summary>
    public bool Encrypt {
      get {
        return encrypt;
      }
    }

    /// <summary>
    /// Свойство FormatLR (формат - EFLR или IFLR)
    /// </summary>
    public Format FormatLR {
      get {
        return formatLR;
      }
    }

    /// <summary>
    /// Свойство LRType (тип записи)
    /// </summary>
    public LRType LRType {
      get {
        return typeLR;
      }
    }

    /// <summary>
    /// Свойство Length (длина записи)
    /// </summary>
    public int Length {
      get {
        return length;
      }
    }

    /// <summary>
    /// Свойство SegmentCount (кол-во сегментов)
    /// </summary>
    internal int SegmentCount {
      get {
        if(segments == null ) { return 0 ; }

        return segments.Count ;
      }
    }

    /// <summary>
    /// Свойство Segments (сегменты записи)
    /// </summary>
    internal IList<Segment> Segments {
      get {
        return segments ;
      }
      set {
        segments = value ;
      }
    }

    /// <summary>
    /// Свойство SET (дескриптор записи Set) (заполняется для EFLR)
    /// </summary>
    internal Component SET {
      get {
        return set ;
      }
      set {
        set = value ;
      }
    }

    /// <summary>
    /// Свойство TEMPLATE (контейнер для дескрипторов Template) (заполняется для EFLR)
    /// </summary>
    internal IList<Component_ATTRIBUTE> TEMPLATE {
      get {
        return template ;
      }
    }

    /// <summary>
    /// Свойство OBJECTS (контейнер для дескрипторов Object) (заполняется для EFLR)
    /// </summary>
    internal IList<Component_OBJECT> OBJECTS {
      get {
        return objects ;
      }
    }

    /// <summary>
    /// Конструктор по умолчанию
    /// </summary>
    internal LogicalRecord() {
    }

    /// <summary>
    /// Конструктор по списку сегментов
    /// </summary>
    /// <param name="segments">Сегменты записи</param>
    internal LogicalRecord(IList<Segment> segments ) {
      // Format, encryption flag and record type come from the first segment only. With an empty
      // list the default format is kept and the segment list is left unchanged.
      if(segments.Count > 0) {
        if(segments[0].Attributes.b1_format == true) {
          formatLR = Format.EFLR ;
        }
        else {
          formatLR = Format.IFLR ;
        }

        if(segments[0].Attributes.b4_encript == true) {
          encrypt = true ;
        }

        typeLR = segments[0].Type ;
        Segments = segments ;
      }

      // Length adds up the full length of every segment, while bodyLength counts only their
      // bodies; GetBody relies on bodyLength to size its buffer.
      bodyLength = 0 ;
      length = 0 ;
      for(int i = 0 ; i < SegmentCount ; i++) {
        bodyLength += Segments[i].BodyLength ;
        length += Segments[i].Length ;
      }
    }

    /// <summary>
    /// Метод для получения общего тела LR (всех сегментов из записи)
    /// </summary>
    /// <returns>Возвращает байтовый массив данных</returns>
    internal byte[] GetBody() {
      // Joins the segment bodies in order. Each segment's BodyLength must not exceed the size of
      // its Body array, or Array.Copy throws.
      byte[] array = new byte[bodyLength] ;
      int ct = 0 ;
      for(int i = 0 ; i < SegmentCount ; i++) {
        Array.Copy(Segments[i].Body,0,array,ct,Segments[i].BodyLength) ;
        ct += Segments[i].BodyLength ;
      }

      return array ;
    }
  }
}
