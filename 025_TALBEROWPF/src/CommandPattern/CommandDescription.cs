namespace TALBERO.WPF.CommandPattern
{
    /// <summary>
    /// The text that describes a command to the user (menu text, tool tip).
    /// </summary>
    public class CommandDescription
    {
        private readonly string text;

        public CommandDescription(string text)
        {
            this.text = text ?? string.Empty;
        }

        public string Text
        {
            get { return text; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
