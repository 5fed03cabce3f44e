/*
 * Keeps a list of rule delegates per character and checks one position of a string against them.
 * CheckRules passes only when every rule registered for the symbol returns true, and a symbol with
 * no rules always passes. Rules for a character accumulate in the order SetRule is called.
 */
using System;
using System.Collections.Generic;

namespace Analytics.Syntactic
 {
  public class CharacterRuleSet
   {
    protected Dictionary<Char, List<CharacterRule>> rules;

    protected List<CharacterRule> FindRules(Char character)
     {
      List<CharacterRule> result;
      Boolean found = rules.TryGetValue(character, out result);
      if (found)
        return result;
      return null;
     }

    protected void AddRule(Char character, CharacterRule rule)
     {
      // This is called only when no list exists for the character, because Dictionary.Add throws
      // on a duplicate key.
      rules.Add(character, new List<CharacterRule>( new CharacterRule[] { rule } ));
     }

    public CharacterRuleSet()
     {
      rules = new Dictionary<Char, List<CharacterRule>>();
     }

    /// <summary>
    /// Rules are appended and never replaced, despite the name SetRule.
    /// </summary>
    public void SetRule(Char character, CharacterRule rule)
     {
      List<CharacterRule> list = FindRules(character);
      if (list != null)
       {
        list.Add(rule);
       }
      else
       {        
        AddRule(character, rule);
       }
     }

    public Boolean CheckRules(Char symbol, String value, int index)
     {            
      List<CharacterRule> foundRules = FindRules(symbol);
      if (foundRules != null)
       {
        for (int i = 0; i < foundRules.Count; i++)
         {
          // Checking stops at the first failing rule, so later rules do not run.
          if (!foundRules[i](value, index))
           {
            return false;
           }
         }
        return true;
       }
      else
       {                    
        return true;
       }      
     }

   }
 }
