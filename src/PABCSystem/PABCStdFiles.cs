/*
 * Implements console reading and writing with one character of lookahead. Peek reads a character
 * and caches it, marking the cache full through state. read_symbol returns the cached character if
 * present and otherwise reads a fresh one, so the two can be interleaved without losing input.
 * Numeric and boolean reads parse a lexeme from read_lexem, while string and line reads work
 * character by character. Each console-touching method allocates a console first if none exists.
 */
using System;
using System.Text;
using System.IO;

namespace PABCSystem
{
public class IOStandardSystem : IOSystem
{
    
    /// <summary>
    /// 1 while sym holds a peeked character not yet consumed; 0 otherwise.
    /// </summary>
    internal Int32 state;
    
    /// <summary>
    /// Raw Console.Read result, which is -1 at end of input.
    /// </summary>
    internal Int32 sym;
    
    public void Reset()
        {
            state = 0;
            
        }
public IOStandardSystem()
        {
            Reset();
            
        }
/// <summary>
/// Repeated calls return the same character without consuming more input, until read_symbol takes
/// it.
/// </summary>
public virtual Int32 Peek()
    {
        
        if (!(PABCSystemImplementation.PABCSystemImplementation.console_alloc)) 
            PABCSystemImplementation.PABCSystemImplementation.AllocConsole();
        if (state == 1) 
            return sym;
        else
            {
            state = 1;
            sym = (System.Console.Read());
            return sym;
            }
        
    }
    
    /// <summary>
    /// At end of input Console.Read returns -1, and the cast turns it into Char.MaxValue, the value
    /// the string and line loops test for.
    /// </summary>
    public virtual Char read_symbol()
    {
        Char Result;
        
        if (!(PABCSystemImplementation.PABCSystemImplementation.console_alloc)) 
            PABCSystemImplementation.PABCSystemImplementation.AllocConsole();
        if (state == 1) 
            {
            state = 0;
            Result = (Char)sym;
            sym = -1;
            }
        else
            Result = (Char)System.Console.Read();
        return Result;
        
    }
    
    public virtual void Read(ref Int32 x)
    {
        
        x = System.Convert.ToInt32(PABCSystemImplementation.PABCSystemImplementation.read_lexem());
        
    }
    
    public virtual void Read(ref Double x)
    {
        
        x = System.Convert.ToDouble(PABCSystemImplementation.PABCSystemImplementation.read_lexem(), PABCSystemImplementation.PABCSystemImplementation.nfi);
        
    }
    
    public virtual void Read(ref Char x)
    {
        
        // Reads through CurrentIOSystem rather than this, so a replacement IO system supplies the
        // character.
        x = PABCSystem.CurrentIOSystem.read_symbol();
        
    }
    
    public virtual void Read(ref String x)
    {
        
        // Both branches stop at the end of input or when Peek shows a line terminator, and leave
        // that terminator unconsumed.
        if (PABCSystemImplementation.PABCSystemImplementation.IsWDE())
            {
            var s = new StringBuilder();
            // The first character is taken with read_symbol, not Peek. A line terminator in first
            // position is therefore consumed here, and the result is an empty string.
            var ch = read_symbol();
            if (ch != '\r' && ch != '\n' && ch != System.Char.MaxValue)
                {
                s.Append(ch);
                ch = (Char)Peek();
                }
            while (ch != '\r' && ch != '\n' && ch != System.Char.MaxValue)
                {
                ch = read_symbol();
                s.Append(ch);
                ch = (Char)Peek();
                }
            x = s.ToString();
            }
        else
            {
            var s = new StringBuilder();
            var ch = (Char)Peek();
            // Every character is peeked before it is taken, so the terminator that ends the loop
            // stays in the lookahead for the next read.
            while (ch != '\r' && ch != '\n' && ch != System.Char.MaxValue)
                {
                ch = read_symbol();
                if (ch != '\r' && ch != '\n')
                    s.Append(ch);
                ch = (Char)Peek();
                }
            x = s.ToString();
            }
        
    }
    
    public virtual void Read(ref System.Byte x)
    {
        
        x = System.Convert.ToByte(PABCSystemImplementation.PABCSystemImplementation.read_lexem());
        
    }
    
    public virtual void Read(ref System.SByte x)
    {
        
        x = System.Convert.ToSByte(PABCSystemImplementation.PABCSystemImplementation.read_lexem());
        
    }
    
    public virtual void Read(ref System.Int16 x)
    {
        
        x = System.Convert.ToInt16(PABCSystemImplementation.PABCSystemImplementation.read_lexem());
        
    }
    
    public virtual void Read(ref System.UInt16 x)
    {
        
        x = System.Convert.ToUInt16(PABCSystemImplementation.PABCSystemImplementation.read_lexem());
        
    }
    
    public virtual void Read(ref System.UInt32 x)
    {
        
        x = System.Convert.ToUInt32(PABCSystemImplementation.PABCSystemImplementation.read_lexem());
        
    }
    
    public virtual void Read(ref System.Int64 x)
    {
        
        x = System.Convert.ToInt64(PABCSystemImplementation.PABCSystemImplementation.read_lexem());
        
    }
    
    public virtual void Read(ref System.UInt64 x)
    {
        
        x = System.Convert.ToUInt64(PABCSystemImplementation.PABCSystemImplementation.read_lexem());
        
    }
    
    public virtual void Read(ref Single x)
    {
        
        x = System.Convert.ToSingle(PABCSystemImplementation.PABCSystemImplementation.read_lexem(), PABCSystemImplementation.PABCSystemImplementation.nfi);
        
    }
    
    public virtual void Read(ref Boolean x)
    {
        
        // Matching is case-insensitive, so "True" and "TRUE" both give true. Any other lexeme
        // throws FormatException.
        var str = PABCSystemImplementation.PABCSystemImplementation.read_lexem().ToLower();
        if (str == "true")
            x = true;
        else
            if (str == "false")
            x = false;
        else
            throw new System.FormatException("Входная строка имела неверный формат");
        
    }
    
    /// <summary>
    /// Discards input up to and including the next '\n', or up to end of input. With "\r\n"
    /// endings, the '\r' is discarded along the way.
    /// </summary>
    public virtual void readln()
    {
        
        while (true)
            {
            var ch = PABCSystem.CurrentIOSystem.read_symbol();
            if (ch == '\n' || ch == System.Char.MaxValue)
                {
                break;
                }
            }
        
    }
    
    public virtual void write(System.Object obj)
    {
        
        if (!(PABCSystemImplementation.PABCSystemImplementation.console_alloc)) 
            PABCSystemImplementation.PABCSystemImplementation.AllocConsole();
        System.Console.Write(PABCSystemImplementation.PABCSystemImplementation.StructuredObjectToString(obj, 0));
        
    }
    
    public virtual unsafe void write(void* p)
    {
        
        // A pointer is written as the string PointerToString produces for it, through
        // write(object).
        write(PABCSystem.PointerToString(p));
        
    }
    
    public virtual void writeln()
    {
        
        if (!(PABCSystemImplementation.PABCSystemImplementation.console_alloc)) 
            PABCSystemImplementation.PABCSystemImplementation.AllocConsole();
        // Also writes an empty line to debug output, in addition to the console.
        System.Console.WriteLine();
        System.Diagnostics.Debug.WriteLine("");
        
    }
static IOStandardSystem()
    {
        
    }
}

/// <summary>
/// Carries the writer, reader and file info for a text file.
/// </summary>
public sealed class Text
{
    internal System.IO.StreamWriter writer;
    
    
    
    internal System.IO.StreamReader reader;
    
    
    
    internal System.IO.FileInfo fileInfo;
    
    public void Initialize()
        {
            
        }
public Text()
        {
            Initialize();
            
        }
static Text()
    {
        
    }
}
}
