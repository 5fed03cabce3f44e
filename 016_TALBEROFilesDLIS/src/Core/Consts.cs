namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Код представления значений
    /// </summary>
    public enum Dlistype : byte
    {
        None,
        FSHORT,
        FSINGL,
        FSING1,
        FSING2,
        ISINGL,
        VSINGL,
        FDOUBL,
        FDOUB1,
        FDOUB2,
        CSINGL,
        CDOUBL,
        SSHORT,
        SNORM,
        SLONG,
        USHORT,
        UNORM,
        ULONG,
        UVARI,
        IDENT,
        ASCII,
        DTIME,
        ORIGIN,
        OBNAME,
        OBJREF,
        ATTREF,
        STATUS,
        UNITS
    }

    /// <summary>
    /// Формат логической записи
    /// </summary>
    public enum Format
    {
        IFLR,
        EFLR
    }
}
