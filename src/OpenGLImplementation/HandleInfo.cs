/*
 * Holds two 32-bit handle values side by side as public fields.
 */
using System;

namespace OpenGLImplementation
{
	public struct HandleInfo
	{
		public UInt32 _hdc;
		public UInt32 _hgrlc;

		public void ResetHandles()
		{
		}

		public void ClearHandles()
		{
		}
	}
}
