/*
 * Declares a text input/output contract: Read overloads filling a ref variable per primitive type
 * or string, Peek, read_symbol and readln, and write for objects or pointers plus writeln.
 */
using PABCSystem;
using PData;
using System.Runtime.CompilerServices;
using TData;

namespace PABCSystem
{
    public interface IOSystem
	{
		int Peek();
		char read_symbol();
		void Read(ref int x);
		void Read(ref double x);
		void Read(ref char x);
		void Read(ref string x);
		void Read(ref byte x);
		void Read(ref sbyte x);
		void Read(ref short x);
		void Read(ref ushort x);
		void Read(ref uint x);
		void Read(ref long x);
		void Read(ref ulong x);
		void Read(ref float x);
		void Read(ref bool x);
		void readln();
		
		void write(object obj);
		unsafe void write(void* p);
		void writeln();		
	}
}
