/*
 * Names six section kinds; an unset value defaults to Version.
 */
using System;
using System.Linq; using System.Text;

namespace TALBERO.Files.LAS
{
    public enum LasSection
    {
        Version,
        Well,
        Parameter,
        Other,
        Curve,
        Data
    }
}
