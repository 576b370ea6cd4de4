/*
 * Mirrors the Win32 pixel format descriptor as a managed struct. Sequential layout with Pack = 1
 * keeps each field at the byte offset the native structure expects when it is passed to interop
 * calls. For that reason, field order, types and count must not change.
 */
using System;
using System.Runtime.InteropServices;

namespace OpenGL
{
	[StructLayout(LayoutKind.Sequential, Pack = 1), Serializable()]
	public struct PIXELFORMATDESCRIPTOR
	{
		/// <summary>
		/// Under the Win32 convention, nSize holds the byte size of the whole structure.
		/// </summary>
		public ushort nSize;
		public ushort nVersion;
		public uint dwFlags;
		public byte iPixelType;
		public byte cColorBits;
		public byte cRedBits;
		public byte cRedShift;
		public byte cGreenBits;
		public byte cGreenShift;
		public byte cBlueBits;
		public byte cBlueShift;
		public byte cAlphaBits;
		public byte cAlphaShift;
		public byte cAccumBits;
		public byte cAccumRedBits;
		public byte cAccumGreenBits;
		public byte cAccumBlueBits;
		public byte cAccumAlphaBits;
		public byte cDepthBits;
		public byte cStencilBits;
		public byte cAuxBuffers;
		public byte iLayerType;
		public byte bReserved;
		public uint dwLayerMask;
		public uint dwVisibleMask;
		public uint dwDamageMask;

		public void ResetDescriptor()
		{
		}

		public void ClearDescriptor()
		{
		}
	}
}
