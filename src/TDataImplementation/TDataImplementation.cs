/*
 * Fills TData.Leters from a resource stream. Each record is a two-byte character code followed by
 * twelve bytes, and each byte is unpacked into the eight cells T[0..7, k].
 */
using System;
using System.IO;
using PABCSystem;
using TData;

namespace TDataImplementation
{
    [TDataLoaderAttribute]
    public class TDataImplementation
    {
        public static void LoadLetters()
        {
            using var F = new BinaryReader(PABCSystem.PABCSystem.GetResourceStream("TData.dll"));
            // Reads records until the stream ends; a record cut short makes ReadByte throw
            // EndOfStreamException.
            while (F.BaseStream.Position != F.BaseStream.Length)
            {
                // Operands evaluate left to right, so the first byte is the high one: bytes 1 and
                // 2 give code 258.
                char C = (char)(F.ReadByte() * 256 + F.ReadByte());
                var T = new byte[8, 12];
                for (byte k = 0; k < 12; k++)
                {
                    byte B = F.ReadByte();
                    // T[i, k] receives bit i of B: each step takes the top bit, then shifts it
                    // out. B = 129 sets T[7, k] and T[0, k] to 1.
                    T[7, k] = (byte)(B >> 7); B = (byte)(B << 1);
                    T[6, k] = (byte)(B >> 7); B = (byte)(B << 1);
                    T[5, k] = (byte)(B >> 7); B = (byte)(B << 1);
                    T[4, k] = (byte)(B >> 7); B = (byte)(B << 1);
                    T[3, k] = (byte)(B >> 7); B = (byte)(B << 1);
                    T[2, k] = (byte)(B >> 7); B = (byte)(B << 1);
                    T[1, k] = (byte)(B >> 7); B = (byte)(B << 1);
                    T[0, k] = (byte)(B >> 7);
                }
                // Add throws ArgumentException if a character code repeats.
                TData.TData.Leters.Add(C, T);
            }
        }
    }

    public class TDataLoaderAttribute : System.Attribute
    {
        public TDataLoaderAttribute()
        { }
    }
}
