/*
 * Error value whose message is the full text of the given exception.
 */
using System;

namespace TALBERO.Saving
{	
    public class MemberValueException: MemberValueError
    {
        public MemberValueException(Exception ex): base(ex.ToString())
        {        		    
        }
    }
}
