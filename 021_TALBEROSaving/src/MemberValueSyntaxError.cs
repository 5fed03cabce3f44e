/*
 * Error value for a value line that could not be parsed: the message is "Value Syntax error: "
 * followed by the line.
 */
namespace TALBERO.Saving
{
	public class MemberValueSyntaxError: MemberValueError
	{

		public MemberValueSyntaxError(string line): base("Value Syntax error: "+line)
		{			
		}		
				
	}
}
