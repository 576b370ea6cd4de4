/*
 * Provides runtime types for a set, typed and untyped binary files, and a function wrapper.
 * TypedSet stores each element as a Hashtable key that maps to itself. It can carry a string
 * length limit (len) or a pair of bounds, and Clip filters the stored elements against whichever
 * is set. AssignSetFrom copies another set's table and then applies this set's own limits.
 * AbstractBinaryFile and its two subclasses only carry file, stream, reader and writer fields plus
 * element size data. FuncConverter wraps a Func and can run a runtime initializer before the call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using _impl = PABCSystemImplementation.PABCSystemImplementation;

namespace PABCSystem
{
public sealed class TypedSet : System.Collections.IEnumerable
{
    /// <summary>
    /// Each key maps to itself, so only the keys matter for membership and enumeration.
    /// </summary>
    internal System.Collections.Hashtable elements;
    
    
    
    /// <summary>
    /// When greater than zero, Clip() truncates the string form of each element to this many
    /// characters instead of range-checking.
    /// </summary>
    internal System.Int32 len;
    
    
    
    /// <summary>
    /// Range checks apply only when both low_bound and upper_bound are non-null.
    /// </summary>
    internal System.Object low_bound;
    
    
    
    internal System.Object upper_bound;
    
    public void InitFields()
        {
            
        }
/// <summary>
/// A null elem throws here, because GetType is called on it. Enum values are looked up as stored.
/// Other values first pass through convert_elem, so they match keys that were stored through the
/// same conversion. A Char that misses also tries its one-character string, so 'a' matches a set
/// holding "a".
/// </summary>
public Boolean Contains(System.Object elem)
    {
        Boolean Result;
        
        if (elem.GetType().IsEnum)    
            Result = elements[elem] != null;
        else
            {
            elem = _impl.convert_elem(elem);
            Result = elements.ContainsKey(elem);
            if (!Result && (elem is System.Char)) Result = elements.ContainsKey(System.Convert.ToString(elem));
            }
        return Result;
        
    }
    
    public TypedSet()
        {
            InitFields();
            elements = new System.Collections.Hashtable();
            
        }
public TypedSet(System.Int32 len)
        {
            InitFields();
            elements = new System.Collections.Hashtable();
            this.len = len;
            
        }
public TypedSet(System.Object low_bound, System.Object upper_bound)
        {
            InitFields();
            elements = new System.Collections.Hashtable();
            this.low_bound = low_bound;
            this.upper_bound = upper_bound;
            
        }
/// <summary>
/// Reads exactly the first 32 bytes as a 256-bit mask, most significant bit first, so bit 7 of byte
/// i is element i*8. For example, vals[1] = 0x81 adds 8 and 15. The elements are stored as boxed
/// Int32 values, and an array shorter than 32 bytes throws.
/// </summary>
public TypedSet(System.Byte[] vals)
        {
            InitFields();
            elements = new System.Collections.Hashtable();
            
            for (int i = 0; i < 32; i++)
            {
                if ((vals[i] & 128) == 128)
                    elements.Add(i * 8, i * 8);
                if ((vals[i] & 64) == 64)
                    elements.Add(i * 8 + 1, i * 8 + 1);
                if ((vals[i] & 32) == 32)
                    elements.Add(i * 8 + 2, i * 8 + 2);
                if ((vals[i] & 16) == 16)
                    elements.Add(i * 8 + 3, i * 8 + 3);
                if ((vals[i] & 8) == 8)
                    elements.Add(i * 8 + 4, i * 8 + 4);
                if ((vals[i] & 4) == 4)
                    elements.Add(i * 8 + 5, i * 8 + 5);
                if ((vals[i] & 2) == 2)
                    elements.Add(i * 8 + 6, i * 8 + 6);
                if ((vals[i] & 1) == 1)
                    elements.Add(i * 8 + 7, i * 8 + 7);
            }
            
        }
/// <summary>
/// Replaces every element with its string form cut to len characters. Truncation can merge
/// elements: with len 2, "abc" and "abd" both become "ab". The indexer assignment keeps one copy
/// instead of throwing on the duplicate.
/// </summary>
public void Clip(System.Int32 len)
    {
        
        System.Collections.Hashtable newht = new System.Collections.Hashtable();
        {
            var keys = elements.Keys;
            foreach (System.Object elem in keys)
            {
                String str = Convert.ToString(elem);
                if (str.Length > len)
                 {
                 String s = str.Substring(0, len);
                 newht[s] = s;
                 }
                else
                 newht[str] = str;
                
            }
        }
        this.elements = newht;
        
    }
    
    /// <summary>
    /// Returns true when either bound is missing, when elem is not IComparable, or when its type
    /// has no case below, such as String or Double. Otherwise it converts both bounds to elem's
    /// type and tests inclusively; with bounds 1 and 10, the value 10 passes. Converting a bound
    /// that does not fit the type, such as 300 for a Byte, throws.
    /// </summary>
    public Boolean IsInDiapason(System.Object elem)
    {
        Boolean Result;
        
        if (low_bound != null && upper_bound != null && (elem is IComparable))
            {
            switch (Type.GetTypeCode(elem.GetType()))
            {
            case TypeCode.Char:
                if ((elem as IComparable).CompareTo(Convert.ToChar(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToChar(upper_bound)) <= 0)
                    Result = true;
                else
                    Result = false;
                break;
            case TypeCode.Int32:
                // Type.GetTypeCode reports an enum's underlying type, so an Int32-based enum
                // reaches this case still boxed as the enum. Converting it to Int32 lets CompareTo
                // accept the Int32 bounds.
                if (!(elem is Int32)) elem = Convert.ToInt32(elem);
                if ((elem as IComparable).CompareTo(Convert.ToInt32(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToInt32(upper_bound)) <= 0)
                    Result = true;
                else
                    Result = false;
                break;
            case TypeCode.Byte:
                if ((elem as IComparable).CompareTo(Convert.ToByte(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToByte(upper_bound)) <= 0)
                    Result = true;
                else
                    Result = false;
                break;
            case TypeCode.SByte:
                if ((elem as IComparable).CompareTo(Convert.ToSByte(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToSByte(upper_bound)) <= 0)
                    Result = true;
                else
                    Result = false;
                break;
            case TypeCode.Int16:
                if ((elem as IComparable).CompareTo(Convert.ToInt16(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToInt16(upper_bound)) <= 0)
                    Result = true;
                else
                    Result = false;
                break;
            case TypeCode.UInt16:
                if ((elem as IComparable).CompareTo(Convert.ToUInt16(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToUInt16(upper_bound)) <= 0)
                    Result = true;
                else
                    Result = false;
                break;
            case TypeCode.UInt32:
                if ((elem as IComparable).CompareTo(Convert.ToUInt32(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToUInt32(upper_bound)) <= 0)
                    Result = true;
                else
                    Result = false;
                break;
            case TypeCode.Int64:
                if ((elem as IComparable).CompareTo(Convert.ToInt64(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToInt64(upper_bound)) <= 0)
                    Result = true;
                else
                    Result = false;
                break;
            case TypeCode.UInt64:
                if ((elem as IComparable).CompareTo(Convert.ToUInt64(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToUInt64(upper_bound)) <= 0)
                    Result = true;
                else
                    Result = false;
                break;
            default:
                if (elem.GetType().IsEnum)
                {
                    if (Convert.ToInt32(elem).CompareTo(Convert.ToInt32(low_bound)) >= 0 && Convert.ToInt32(elem).CompareTo(Convert.ToInt32(upper_bound)) <= 0)
                        Result = true;
                    else
                        Result = false;
                }
                else
                    Result = true;
                break;
            }
            }
        else
            Result = true;
        return Result;
        
    }
    
    /// <summary>
    /// With len set, this delegates to Clip(len). Otherwise it keeps only the elements inside the
    /// bounds, passing them through convert_elem when a low bound exists. Because Add is used, two
    /// kept elements that convert to the same key make it throw ArgumentException.
    /// </summary>
    public void Clip()
    {
        if (len > 0)
            {
            Clip(len);
            return;
            }
        
        System.Collections.Hashtable newht = new System.Collections.Hashtable();
        {
            var keys = elements.Keys;
            foreach (System.Object elem in keys)
            {
                if (IsInDiapason(elem))
                    {
                    if (low_bound != null)
                        {
                        var v = _impl.convert_elem(elem);
                        newht.Add(v, v);
                        }
                    else
                        newht.Add(elem, elem);
                    }
                
            }
        }
        this.elements = newht;
        
    }
    
    /// <summary>
    /// Takes a shallow clone of the source's table, then filters it with this set's own len and
    /// bounds, not the source's.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public void AssignSetFrom(global::PABCSystem.TypedSet s)
    {
        this.elements = s.elements.Clone() as System.Collections.Hashtable;
        Clip();
        
    }
    
    /// <summary>
    /// len is copied only after AssignSetFrom has run, so the Clip inside it sees len 0 and no
    /// bounds, and the copy is neither truncated nor filtered.
    /// </summary>
    public TypedSet(global::PABCSystem.TypedSet initValue)
        {
            InitFields();
            elements = new System.Collections.Hashtable();
            AssignSetFrom(initValue);
            len = initValue.len;
            
        }
/// <summary>
/// The bounds are assigned before AssignSetFrom, so the copied elements are range-filtered against
/// them.
/// </summary>
public TypedSet(System.Object low_bound, System.Object upper_bound, global::PABCSystem.TypedSet initValue)
        {
            InitFields();
            elements = new System.Collections.Hashtable();
            this.low_bound = low_bound;
            this.upper_bound = upper_bound;
            AssignSetFrom(initValue);
            
        }
/// <summary>
/// Yields the keys in Hashtable order, which has no relation to insertion or value order.
/// </summary>
public System.Collections.IEnumerator GetEnumerator()
    {
        
        return this.elements.Keys.GetEnumerator();
        
    }
    
    /// <summary>
    /// Builds "[...]" from two parts. Elements that are not comparable, or whose type differs from
    /// the last comparable type seen, are appended first in enumeration order. Comparable elements
    /// of the tracked type are collected, sorted, then appended, so 3, 1, 2 are listed as 1, 2, 3.
    /// An empty set yields "[]".
    /// </summary>
    public override String ToString()
    {
        Boolean SetElementsAreComparable = true;
        String Result;
        
        Result = "";
        System.Collections.IEnumerator ie = GetEnumerator();
        System.Collections.ArrayList al = new System.Collections.ArrayList();
        System.Type t = default(System.Type);
        System.Boolean NonComparableExists = false;
        // The first element is handled apart: it either starts the unsorted text or starts the
        // sorted list and fixes the tracked type t.
        if (ie.MoveNext())

            if (!(ie.Current is IComparable))
            {
                Result += _impl.FormatStr(ie.Current);
                NonComparableExists = true;
            }
            else

            {
                al.Add(ie.Current);
                t = ie.Current.GetType();
            }
        while (ie.MoveNext())
        {
            if (!(ie.Current is IComparable))
            {
                Result += (NonComparableExists? "," : "")
                + _impl.FormatStr(ie.Current);
                NonComparableExists = true;
            }
            else

            if (SetElementsAreComparable
 && t != null 

 && t != ie.Current.GetType())
            {
                Result += (NonComparableExists ? "," : "")
                    + _impl.FormatStr(ie.Current);
                NonComparableExists = true;
            }
            else

            {
                t = ie.Current.GetType();
                al.Add(ie.Current);
            }
        }
        if (al.Count > 0)
        {
            al.Sort();
            // When there is no unsorted text, the first sorted element was already placed without
            // a leading comma and the loop starts at 1. Otherwise it starts at 0, so every sorted
            // element gets its own comma.
            int i = 1;
            if (!NonComparableExists)
                Result = _impl.FormatStr(al[0]);
            else
                i = 0;
            for (int j = al.Count - 1; i <= j; i++)
                Result += "," + _impl.FormatStr(al[i]);
        }
        Result = "[" + Result + "]";
        return Result;
        
    }
static TypedSet()
    {
        
    }
}

/// <summary>
/// Carries the file info, stream, reader and writer shared by the typed and untyped binary file
/// types.
/// </summary>
public class AbstractBinaryFile
{
    internal System.IO.FileInfo fileInfo;
    
    
    
    internal System.IO.FileStream fileStream;
    
    
    
    internal System.IO.BinaryReader binaryReader;
    
    
    
    internal System.IO.BinaryWriter binaryWriter;
    
    public void Initialize()
        {
            
        }
public AbstractBinaryFile()
        {
            Initialize();
            
        }
static AbstractBinaryFile()
    {
        
    }
}

public sealed class TypedFile : AbstractBinaryFile
{
    /// <summary>
    /// Bytes per record: the runtime size of ElementType, plus offs when that is nonzero.
    /// </summary>
    internal System.Int64 ElementSize;
    
    
    
    internal System.Int32 offset;
    
    
    
    internal System.Int32[] offsets;
    
    
    
    public System.Type ElementType;
    
    public void InitFile()
        {
            
        }
public TypedFile(System.Type ElementType)
        {
            InitFile();
            this.ElementType = ElementType;
            this.ElementSize = PABCSystem.RunTimeSizeOf(ElementType);
            
        }
/// <summary>
/// A nonzero offs widens each record and is kept in offset; for example, an 8-byte type with offs 4
/// gives 12-byte records. The offsets array is stored as passed.
/// </summary>
public TypedFile(System.Type ElementType, System.Int32 offs, params System.Int32[] offsets)
        {
            InitFile();
            this.ElementType = ElementType;
            this.ElementSize = PABCSystem.RunTimeSizeOf(ElementType);
            
            this.offsets = offsets;
            if (offs != 0)
            {
                ElementSize += offs;
                offset = offs;
            }
            
        }
protected internal TypedFile()
        {
            InitFile();
            
        }
public override System.String ToString()
    {
        System.String Result;
        
        Result = "";
        System.String format = "file of {0}";
        // Formats with the type's own ToString, for example "file of System.Int32".
        Result += System.String.Format(format, ElementType);
        return Result;
        
    }
static TypedFile()
    {
        
    }
    
}

public sealed class BinaryFile : AbstractBinaryFile
{
    public void Initialize2()
        {
            
        }
public BinaryFile()
        {
            Initialize2();
            
        }
public override String ToString()
    {
        String Result;
        
        Result = "";
        Result += "file";
        return Result;
        
    }
static BinaryFile()
    {
        
    }
    
}
}

namespace PABCSystemImplementation
{
public class FuncConverter<T, T1>
{
    /// <summary>
    /// Static in a generic class, so each closed type such as FuncConverter&lt;int,string&gt; has
    /// its own pair of codes, shared by all of its instances.
    /// </summary>
    public static Byte inputInitCode;
    
    
    public static Byte resultInitCode;
    
    public System.Func<T, T1> converter;
    
    public void Initialize()
        {
            
        }
public FuncConverter(Func<T,T1> _converter)
        {
            Initialize();
            converter = _converter;
            
        }
/// <summary>
/// A nonzero code passes the default value for that side through RuntimeInitialize. The input is
/// then set to a and the result to converter's output.
/// </summary>
public T1 Convert(T a)
    {
        T1 Result = default(T1);
        if (resultInitCode != 0)
            Result = (T1)PABCSystem.PABCSystem.RuntimeInitialize(resultInitCode, Result);
        T value = default(T);
        if (inputInitCode != 0)
            value = (T)PABCSystem.PABCSystem.RuntimeInitialize(inputInitCode, value);
        value = a;
        Result = converter(value);
        return Result;
        
    }
    
protected internal FuncConverter()
        {
            Initialize();
            
        }
static FuncConverter()
    {
        
    }
}
}
