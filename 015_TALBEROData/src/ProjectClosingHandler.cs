namespace TALBERO.Data
{
    /// <summary>
    /// Represents a method to invoke when closing project.
    /// </summary>
    public delegate void ProjectClosingHandler(object sender, ProjectClosingEventArgs args);
}
