using System;
using System.IO;
using PABCSystem;
using TData;

namespace TDataImplementation
{
    /// <summary>
    /// Decodes the bitmap font resource into TData.Leters.
    /// </summary>
    [TDataLoaderAttribute]
    public class TDataImplementation
    {
        /// <summary>
        /// Record layout: two bytes of big-endian character code, then twelve bytes, one per row.
        /// Stops exactly at end of stream; a truncated record throws from ReadByte.
        /// </summary>
        public static void LoadLetters()
        {
            using var F = new BinaryReader(PABCSystem.PABCSystem.GetResourceStream("TData.dll"));
            while (true)
            {
                if (F.BaseStream.Position == F.BaseStream.Length) break;

                // For example bytes 0x00, 0x41 give 0*256 + 65, the character 'A'.
                char C = (char)(F.ReadByte() * 256 + F.ReadByte());
                var T = new byte[8, 12]; {
                    byte i = 11;
                    {
                        byte k = 0;
                        // Runs k from 0 to 11 inclusive; the check sits before k++ so the byte k
                        // never wraps.
                        if (!(k > i)) while (true)
                            {
                                byte B = F.ReadByte();
                                // The most significant bit goes to column 7, so 0x80 sets only
                                // T[7,k].
                                T[7, k] = (byte)((B) >> 7); B = (byte)((B) << 1);
                                T[6, k] = (byte)((B) >> 7); B = (byte)((B) << 1);
                                T[5, k] = (byte)((B) >> 7); B = (byte)((B) << 1);
                                T[4, k] = (byte)((B) >> 7); B = (byte)((B) << 1);
                                T[3, k] = (byte)((B) >> 7); B = (byte)((B) << 1);
                                T[2, k] = (byte)((B) >> 7); B = (byte)((B) << 1);
                                T[1, k] = (byte)((B) >> 7); B = (byte)((B) << 1);
                                T[0, k] = (byte)((B) >> 7);
                                if (!(k < i)) break;
                                k++;
                            }
                    }
                }
                // Add throws on a duplicate character code, aborting the rest of the load.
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
