using System;
using System.Collections.Generic;
using _impl = PABCSystemImplementation.PABCSystemImplementation;

namespace PABCSystem
{
/// <summary>
/// The runtime's standard routines: maths, random numbers, output and the program's settings.
/// </summary>
public class PABCSystem
{
    public static Boolean IsConsoleApplication;
    
    /// <summary>
    /// Settings of the program, such as "locale".
    /// </summary>
    public static Dictionary<String, Object> __CONFIG__ = new Dictionary<String, Object>();
    
    /// <summary>
    /// The IO system that reads and writes go through; set by PABCSystemImplementation.Initialize.
    /// </summary>
    public static IOSystem CurrentIOSystem;
    
    internal static System.Random rnd = new System.Random();
    
    /// <summary>
    /// A value in [0, 1).
    /// </summary>
    public static Double Random()
    {
        return rnd.NextDouble();
    }
    
    /// <summary>
    /// A value in 0..n-1.
    /// </summary>
    public static Int32 Random(Int32 n)
    {
        return rnd.Next(n);
    }
    
    /// <summary>
    /// A value in a..b, both ends included.
    /// </summary>
    public static Int32 Random(Int32 a, Int32 b)
    {
        return rnd.Next(a, b + 1);
    }
    
    public static Double Cos(Double x) => Math.Cos(x);
    
    public static Double Sin(Double x) => Math.Sin(x);
    
    public static Double Sqrt(Double x) => Math.Sqrt(x);
    
    public static Double Sqr(Double x) => x * x;
    
    public static Double Power(Double x, Double y) => Math.Pow(x, y);
    
    public static Double Abs(Double x) => Math.Abs(x);
    
    public static Int32 Sign(Int32 x) => Math.Sign(x);
    
    public static UInt32 Max(UInt32 a, UInt32 b) => Math.Max(a, b);
    
    /// <summary>
    /// Rounds half away from zero: 2.5 gives 3 and -2.5 gives -3.
    /// </summary>
    public static Int32 Round(Double x)
    {
        return (Int32)Math.Round(x, MidpointRounding.AwayFromZero);
    }
    
    /// <summary>
    /// Writes the value through the current IO system and ends the line.
    /// </summary>
    public static void Writeln(Object obj)
    {
        CurrentIOSystem.write(obj);
        CurrentIOSystem.writeln();
    }
    
    /// <summary>
    /// The text that write prints for the value.
    /// </summary>
    public static String _ObjectToString(Object obj)
    {
        return _impl.StructuredObjectToString(obj, 0);
    }
    
    /// <summary>
    /// The named resource embedded in the program's own assembly, or null when there is none.
    /// </summary>
    public static System.IO.Stream GetResourceStream(String name)
    {
        return typeof(PABCSystem).Assembly.GetManifestResourceStream(name);
    }
    
    /// <summary>
    /// Bytes of one element in a typed file: Boolean 1, Char 2, other primitives their size, an
    /// enum its base type's, a struct the sum of its fields'.
    /// </summary>
    public static Int32 RunTimeSizeOf(Type t)
    {
        if (t.IsEnum) t = Enum.GetUnderlyingType(t);
        if (t == typeof(Boolean)) return 1;
        if (t == typeof(Char)) return 2;
        if (t.IsPrimitive) return System.Runtime.InteropServices.Marshal.SizeOf(t);
        var size = 0;
        foreach (var field in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            size += RunTimeSizeOf(field.FieldType);
        return size;
    }
    
    /// <summary>
    /// The initial value of a variable of the kind that code names: code 1 is a string, which
    /// starts empty instead of null; any other kind keeps the value given.
    /// </summary>
    public static Object RuntimeInitialize(Byte code, Object value)
    {
        if (code == 1) return "";
        return value;
    }
    
    /// <summary>
    /// The address in hexadecimal after a dollar sign, as in $1F40.
    /// </summary>
    public static unsafe String PointerToString(void* p)
    {
        return "$" + ((Int64)p).ToString("X");
    }
}
}
