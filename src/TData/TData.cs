/*
 * Shared glyph table mapping each character code to an 8 by 12 array of 0/1 cells.
 */
using System.Collections.Generic;

namespace TData
{
    [LetterTableAttribute]
    public class TData
    {
        public static Dictionary<char, byte[,]> Leters = new Dictionary<char, byte[,]>();
    }

    public class LetterTableAttribute : System.Attribute
    {
        public LetterTableAttribute()
        { }
    }
}
