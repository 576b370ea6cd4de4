using System;
using System.Globalization;
using System.Text;
using PABCSystem;

namespace PABCSystemImplementation
{
/// <summary>
/// The runtime's set-up and the helpers behind its reads, writes and sets.
/// </summary>
public class PABCSystemImplementation
{
    /// <summary>
    /// Whether the console is there for reads and writes.
    /// </summary>
    public static Boolean console_alloc;
    
    /// <summary>
    /// Number format with '.' as the decimal separator, whatever the culture.
    /// </summary>
    public static NumberFormatInfo nfi;
    
    /// <summary>
    /// Sets the runtime going: the number format, the console IO system, and the console as
    /// present for a console application.
    /// </summary>
    public static void Initialize()
    {
        nfi = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
        nfi.NumberDecimalSeparator = ".";
        global::PABCSystem.PABCSystem.CurrentIOSystem = new IOStandardSystem();
        console_alloc = global::PABCSystem.PABCSystem.IsConsoleApplication;
    }
    
    /// <summary>
    /// Finishes the runtime when the program ends: what was written is flushed.
    /// </summary>
    public static void Finish()
    {
        Console.Out.Flush();
    }
    
    /// <summary>
    /// The process's console is always there on this runtime, so allocating it only marks it.
    /// </summary>
    public static void AllocConsole()
    {
        console_alloc = true;
    }
    
    /// <summary>
    /// Whether input comes from a development environment, as __RunMode recorded it.
    /// </summary>
    public static Boolean IsWDE()
    {
        return __RunModeImplementation.__RunModeImplementation.InputRedirected;
    }
    
    /// <summary>
    /// The next token of the input: leading white space is skipped, and the token ends before the
    /// next white space or the end of input. Empty at the end of input.
    /// </summary>
    public static String read_lexem()
    {
        var io = global::PABCSystem.PABCSystem.CurrentIOSystem;
        var s = new StringBuilder();
        var c = io.Peek();
        while (c != -1 && Char.IsWhiteSpace((Char)c))
        {
            io.read_symbol();
            c = io.Peek();
        }
        while (c != -1 && !Char.IsWhiteSpace((Char)c))
        {
            s.Append(io.read_symbol());
            c = io.Peek();
        }
        return s.ToString();
    }
    
    public static T1[] ConvertAll<T, T1>(T[] a, Func<T, T1> f)
    {
        return Array.ConvertAll(a, new FuncConverter<T, T1>(f).Convert);
    }
    
    /// <summary>
    /// A set's key for an element: an integer of any type becomes an Int32 where it fits and an
    /// Int64 else, so 5 and (byte)5 are one key. Enums and other values stay as they are.
    /// </summary>
    public static Object convert_elem(Object elem)
    {
        var code = Type.GetTypeCode(elem.GetType());
        if (elem.GetType().IsEnum || code < TypeCode.SByte || code > TypeCode.UInt64) return elem;
        var d = Convert.ToDecimal(elem);
        if (d >= Int32.MinValue && d <= Int32.MaxValue) return (Int32)d;
        if (d >= Int64.MinValue && d <= Int64.MaxValue) return (Int64)d;
        return elem;
    }
    
    /// <summary>
    /// One element's text in a set's listing.
    /// </summary>
    public static String FormatStr(Object obj)
    {
        return StructuredObjectToString(obj, 1);
    }
    
    /// <summary>
    /// The text that write prints: nil for null, a set by its own listing, arrays and other
    /// collections as [a,b,c] with each element one level deeper, numbers with nfi.
    /// </summary>
    public static String StructuredObjectToString(Object obj, Int32 level)
    {
        if (obj == null) return "nil";
        if (obj is String || obj is TypedSet) return obj.ToString();
        if (obj is System.Collections.IEnumerable)
        {
            var s = new StringBuilder("[");
            foreach (var elem in (System.Collections.IEnumerable)obj)
            {
                if (s.Length > 1) s.Append(",");
                s.Append(StructuredObjectToString(elem, level + 1));
            }
            return s.Append("]").ToString();
        }
        if (obj is IFormattable) return ((IFormattable)obj).ToString(null, nfi);
        return obj.ToString();
    }
}
}
