namespace TALBERO.Saving
{
    /// <summary>
    /// Integer limits; as consts, their values are compiled into each caller.
    /// </summary>
    public static class Values
    {
        public const int BUFFERSIZE = 1024;
        public const int MAXVALUESFORLINE = 100;
    }
}
