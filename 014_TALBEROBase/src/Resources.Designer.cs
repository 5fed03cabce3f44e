namespace TALBERO.Base
{
  using System;
  
  
  /// <summary>
  ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
  /// </summary>
  // Этот класс был автоматически создан средством StronglyTypedResourceBuilder
  // класс с помощью такого средства, как ResGen или Visual Studio.
  // Для добавления или удаления члена измените файл .ResX и снова запустите ResGen
  // с параметром /str или перестройте свой проект VS.
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  public class Resources {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources() {
    }
    
    /// <summary>
    ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Resources.ResourceManager ResourceManager {
      get {
        if (object.ReferenceEquals(resourceMan, null)) {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TALBERO.Base.Resources", typeof(Resources).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }
    
    /// <summary>
    ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
    ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Globalization.CultureInfo Culture {
      get {
        return resourceCulture;
      }
      set {
        resourceCulture = value;
      }
    }
    
    /// <summary>
    ///   Ищет локализованную строку, похожую на Collection can not be empty.
    /// </summary>
    public static string EmptyCollection {
      get {
        return ResourceManager.GetString("EmptyCollection", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Ищет локализованную строку, похожую на Name can not be empty.
    /// </summary>
    public static string EmptyName {
      get {
        return ResourceManager.GetString("EmptyName", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Ищет локализованную строку, похожую на Impossibly load the assembly &quot;{0}&quot;..
    /// </summary>
    public static string ImpossiblyLoadAssembly {
      get {
        return ResourceManager.GetString("ImpossiblyLoadAssembly", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Ищет локализованную строку, похожую на Min value must equal or smaller than max value..
    /// </summary>
    public static string InvalidRange {
      get {
        return ResourceManager.GetString("InvalidRange", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Ищет локализованную строку, похожую на Invalid range &quot;{0}&quot;..
    /// </summary>
    public static string InvalidRangeFormat {
      get {
        return ResourceManager.GetString("InvalidRangeFormat", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Ищет локализованную строку, похожую на {0} already exists..
    /// </summary>
    public static string NameExist {
      get {
        return ResourceManager.GetString("NameExist", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Ищет локализованную строку, похожую на No.
    /// </summary>
    public static string No {
      get {
        return ResourceManager.GetString("No", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Ищет локализованную строку, похожую на {0} {1}.
    /// </summary>
    public static string Object {
      get {
        return ResourceManager.GetString("Object", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Ищет локализованную строку, похожую на RangeCan not be unlimited..
    /// </summary>
    public static string RangeMustBeLimited {
      get {
        return ResourceManager.GetString("RangeMustBeLimited", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Ищет локализованную строку, похожую на Value must be greater or equal than {0}.
    /// </summary>
    public static string ValueMustGreaterOrEqualThan {
      get {
        return ResourceManager.GetString("ValueMustGreaterOrEqualThan", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Ищет локализованную строку, похожую на Value must be greater than {0}.
    /// </summary>
    public static string ValueMustGreaterThan {
      get {
        return ResourceManager.GetString("ValueMustGreaterThan", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Ищет локализованную строку, похожую на Value must be less or equal than {0}.
    /// </summary>
    public static string ValueMustLessOrEqualThan {
      get {
        return ResourceManager.GetString("ValueMustLessOrEqualThan", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Ищет локализованную строку, похожую на Value must be less than {0}.
    /// </summary>
    public static string ValueMustLessThan {
      get {
        return ResourceManager.GetString("ValueMustLessThan", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Ищет локализованную строку, похожую на Yes.
    /// </summary>
    public static string Yes {
      get {
        return ResourceManager.GetString("Yes", resourceCulture);
      }
    }
  }
}
