/*
 * Keeps the native pieces behind OpenGL. contexts maps each window handle to the handles
 * OpenGLInit recorded. The LoadLibrary and raw SetPixelFormat imports are reached through
 * OpenGL.SetPixelFormat.
 */
using System.Runtime.InteropServices;

namespace OpenGLImplementation
{
    [GlNativeAttribute]
    public class OpenGLImplementation
    {

        public static System.Collections.Generic.Dictionary<System.IntPtr, HandleInfo> contexts = new System.Collections.Generic.Dictionary<System.IntPtr, HandleInfo>();

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Ansi)]
        extern public static uint LoadLibrary(string s);
        [DllImport("gdi32.dll", EntryPoint = "SetPixelFormat", CharSet = CharSet.Ansi)]
        unsafe public static extern uint _SetPixelFormat(uint _hdc, int iPixelFormat, OpenGL.PIXELFORMATDESCRIPTOR* ppfd);
        public static void Reset()
        {

        }
    }

    public class GlNativeAttribute : System.Attribute
    {
        public GlNativeAttribute()
        { }
    }
}
