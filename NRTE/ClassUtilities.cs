using System.Text;

namespace NRTE
{
	public static class ClassUtilities
	{
		/// <summary>
		/// Splits a name at its capitals: "DarkBlue" gives "Dark Blue".
		/// </summary>
		public static string DividedByWords(string name)
		{
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < name.Length; i++)
			{
				if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1]) && name[i - 1] != ' ')
					result.Append(' ');
				result.Append(name[i]);
			}
			return result.ToString();
		}
	}
}
