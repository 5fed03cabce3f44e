/*
 * Converts plain unit text to and from a form whose exponents and subscripts are written with the
 * script characters held in Symbols. The character helpers map digits, plus and minus between
 * plain and script forms and classify characters, using 1 for exponent, -1 for subscript and 0 for
 * neither. ToScripted drops each marker and scripts what follows until a letter, the fraction sign
 * or a space. FromScripted reinserts a marker wherever a scripted run starts or changes kind.
 */
using System;

namespace Physics.Formatting
{
  /// <summary>
  /// Static class containing formatting utilities.
  /// n<sub>2</sub> = n<up>2</up>
  /// </summary>
  public static class Formatter
  {
    public static bool CanBeScripted(char x)
    {
      bool result = char.IsDigit(x) ||(x == '+') || (x == '-');
      return result;
    }
    public static char ToSuperscript(char x)
    {
      char result;
      // A digit's numeric value indexes the digit table, so '3' picks entry 3. Plus and minus have
      // their own symbols, and every other character is returned as is.
      if (char.IsDigit(x))
        result = Symbols.SuperscriptDigits[int.Parse(x.ToString())];
      else
        switch (x)
        {
          case '+': result = Symbols.SuperscriptPlus; break;
          case '-': result = Symbols.SuperscriptMinus; break;
          default: result = x;     break;
        };
      return result;
    }

    public static char ToSubscript(char x)
    {
      char result;
      if (char.IsDigit(x))
        result = Symbols.SubscriptDigits[int.Parse(x.ToString())];
      else
        switch (x)
        {
          case '+': result = Symbols.SubscriptPlus; break;
          case '-': result = Symbols.SubscriptMinus; break;
          default: result = x; break;
        };
      return result;
    }

    public static char FromSuperscript(char x)
    {
      // The character's position in the superscript digit table is its digit value, so a match at
      // position 7 returns '7'. A miss gives -1 and falls through to the sign checks.
      int index = Symbols.SuperscriptDigits.IndexOf(x);
      if (index >= 0)
        return index.ToString()[0];
      else
      {
        if (x == Symbols.SuperscriptPlus)
          return '+';
        else
          if (x == Symbols.SuperscriptMinus)
            return '-';
          else
            return x;
      };
    }

    public static char FromSubscript(char x)
    {
      int index = Symbols.SubscriptDigits.IndexOf(x);
      if (index >= 0)
        return index.ToString()[0];
      else
      {
        if (x == Symbols.SubscriptPlus)
          return '+';
        else
          if (x == Symbols.SubscriptMinus)
            return '-';
          else
            return x;
      }
    }

    /// <summary>
    /// Retorna -1 si caracter indica subindex, 1 si indica exponente o 0 en caso contrario.
    /// </summary>
    public static int IsScriptSymbol(char x)
    {
      int result;
      if (x == Symbols.UnitExponentSign)
        result = 1;
      else
        if (x == Symbols.UnitSubscriptSign)
          result = -1;
        else
          result = 0;
      return result;
    }

    /// <summary>
    /// Retorna el s’mbolo por exponente o subindice segnn el valor pasado por parametro
    /// </summary>
    public static char ToScriptSymbol(int sign)
    {
      switch (sign)
      {
        case -1: return Symbols.UnitSubscriptSign;
        case 1: return Symbols.UnitExponentSign;
        // ScriptFormatError always throws ArgumentException, so any sign other than 1 or -1 ends
        // here and the return below is not reached.
        default: ScriptFormatError(); break;
      }
      return '\0';
    }

    /// <summary>
    /// Retorna -1 si digito es parte de un subindice, 1 si es parte de exponente o 0 en caso contrario.
    /// </summary>
    public static int IsScript(char x)
    {
      int result;
      if (Symbols.SubscriptDigits.Contains(x) || (x == Symbols.SubscriptMinus) || (x == Symbols.SubscriptPlus))
        result = -1;
      else
        if (Symbols.SuperscriptDigits.Contains(x) || (x == Symbols.SuperscriptMinus) || (x == Symbols.SuperscriptPlus))
          result = 1;
        else
          result = 0;
      return result;
    }

    public static void ScriptFormatError()
    {
      throw new System.ArgumentException("Script format error");
    }

    public static char ToScript(char x, int sign)
    {
      switch (sign)
      {
        case 1: x = ToSuperscript(x); break;
        case -1: x = ToSubscript(x); break;
      }
      return x;
    }

    public static char FromScript(char x, int sign)
    {
      switch (sign)
      {
        case 1: x = FromSuperscript(x); break;
        case -1: x = FromSubscript(x); break;
      }
      return x;
    }

    public static string ToScripted(string value)
    {
      if (string.IsNullOrEmpty(value))
        return string.Empty;
      else
      {
        string result = string.Empty;
        // knownsign holds the kind of the current scripted run: 0 outside a run, 1 after an
        // exponent marker and -1 after a subscript marker.
        int knownsign = 0;
        for (int i = 0; i < value.Length; i++)
        {
          char x = value[i];
          int sign = IsScriptSymbol(x);
          if (sign != 0)
          {
            // A marker of the same kind as the run still open is a format error if no letter,
            // fraction sign or space came between; a marker of the other kind just switches the
            // run.
            if ((knownsign != 0) && (sign == knownsign))
              ScriptFormatError();
            knownsign = sign;
          }
          else
          {
            // The reset is checked before conversion, so the ending character itself is copied
            // plain. For example, m, exponent marker, 2, s gives m, superscript 2, s.
            if (char.IsLetter(x) || (x == Symbols.UnitFractionSign) || (x == ' '))
              knownsign = 0;
            if (knownsign != 0)
              x = ToScript(x, knownsign);
            result = result + x;
          }
        }
        return result;
      }
    }

    public static string FromScripted(string scripted)
    {
      if (string.IsNullOrEmpty(scripted))
        return string.Empty;
      else
      {
        string result = string.Empty;
        int knownsign = 0;
        for (int i = 0; i < scripted.Length; i++)
        {
          char x = scripted[i];
          // Input must already be in scripted form, so a raw exponent or subscript marker here is
          // rejected with ArgumentException.
          if (IsScriptSymbol(x) != 0)
            ScriptFormatError();
          int sign = IsScript(x);
          if (sign != 0)
          {
            // A marker is emitted only when a scripted run begins or changes kind, so m followed
            // by superscript 2 and superscript 3 becomes m, exponent marker, 2, 3.
            if ((knownsign == 0) || (sign != knownsign))
              result = result + ToScriptSymbol(sign);
            knownsign = sign;
          }
          if (char.IsLetter(x) || (x == Symbols.UnitFractionSign) || (x ==' '))
            knownsign = 0;
          if (knownsign != 0)
            x = FromScript(x, knownsign);
          result = result + x;
        }
        return result;
      }
    }
  }
}
