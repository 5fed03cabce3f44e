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

    /// <summary>
    /// Тип логической записи (RP66 v1): типы EFLR под своими кодами 0-11; IFLR (FDATA 0, NOFORMAT 1,
    /// EOD 127) и коды, которые читатель не различает (Reserved), - за пределами байта
    /// </summary>
    public enum LRType
    {
        FHLR, OLR, AXIS, CHANNL, FRAME, STATIC, SCRIPT, UPDATE, UDI, LNAME, SPEC, DICT,
        FILE_HEADER = FHLR,
        FDATA = 256, NOFORMAT, EndOfData, Reserved
    }
}
