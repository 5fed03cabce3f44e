/*
 * Builds a tree of operation results in which the highest ResultValue rises toward the root.
 * Setting a child's value or attaching it to a parent calls RoutResult. Raising the parent's value
 * goes through the same setter, so the raise cascades up through every ancestor. A lower value
 * never lowers a parent.
 */
using System;
using System.Collections.Generic;

namespace TALBERO.Saving
{
  public class Result
  {
    protected String operation;
    protected String description;
    protected ResultType result;

    protected Result parent;
    protected List<Result> children;

    public Result(String op)
    {
      operation = op; 
    }

    protected List<Result> Children
    {
      get {
        if(children == null) {
          children = new List<Result>();
        }
        return children;
      }
    }

    public static void RoutResult(Result child, Result parent)
    {
      if(child != null && parent != null) {
        if(child.ResultValue > parent.ResultValue) {
          parent.ResultValue = child.ResultValue;
        }
      }
    }

    public ResultType ResultValue
    {
      get { return result; }
      set { result = value; RoutResult(this, parent); }
    }

    public String Description
    {
      get { return description; }
      set { description = value; }
    }

    public Result Parent
    {
      get { return parent; }
      set { parent = value; RoutResult(this, parent); }
    }

    /// <summary>
    /// A null child is ignored.
    /// </summary>
    public void AddChild(Result child)
    {
      if(child != null) {
        Children.Add(child);
        child.Parent = this;
      }
    }    
  }
}
