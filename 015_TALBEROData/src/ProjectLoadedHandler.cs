namespace TALBERO.Data
{
    /// <summary>
    /// Represents a method to invoke when loaded project.
    /// </summary>
    public delegate void ProjectLoadedHandler(object sender, ProjectLoadedEventArgs args);
}
