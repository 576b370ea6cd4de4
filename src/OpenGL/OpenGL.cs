/*
 * Binds the native OpenGL, GLU, GDI and user32 functions the renderer calls, with the few GL enum
 * values it needs, and prepares a window for drawing. OpenGLInit gets the window's device context
 * and picks and sets a pixel format. It then creates a rendering context, makes it current and
 * records both handles in OpenGLImplementation.contexts. SetPixelFormat wraps the gdi32 import and
 * loads opengl32.dll first. Device and context handles travel as 32-bit uint values.
 */
using System.Runtime.InteropServices;

namespace OpenGL
{
    [OpenGLAttribute]
    public class OpenGL
    {

        /// <summary>Constant</summary>
		public const int GL_COLOR_BUFFER_BIT = 0x00004000;
        /// <summary>Constant</summary>
		public const int GL_DEPTH_BUFFER_BIT = 0x00000100;
        /// <summary>Constant</summary>
		public const int GL_DEPTH_TEST = 0x00000B71;
        /// <summary>Constant</summary>
		public const int GL_PROJECTION = 0x00001701;
        /// <summary>Constant</summary>
		public const int GL_MODELVIEW = 0x00001700;

        /// <summary>
        /// Multiplies a view matrix built from eye, centre and up into the current matrix rather
        /// than replacing it, so the result depends on the current matrix mode and contents.
        /// </summary>
        [DllImport("glu32.dll", EntryPoint = "gluLookAt", CharSet = CharSet.Ansi)]
        extern public static void gluLookAt(double eyex, double eyey, double eyez, double centerx, double centery, double centerz, double upx, double upy, double upz);
        /// <summary>
        /// mask takes an OR of the *_BUFFER_BIT constants; those int constants convert implicitly
        /// because they are non-negative.
        /// </summary>
        [DllImport("opengl32.dll", EntryPoint = "glClear", CharSet = CharSet.Ansi)]
        extern public static void glClear(uint mask);
        [DllImport("opengl32.dll", EntryPoint = "glLoadIdentity", CharSet = CharSet.Ansi)]
        extern public static void glLoadIdentity();
        [DllImport("opengl32.dll", EntryPoint = "glEnable", CharSet = CharSet.Ansi)]
        extern public static void glEnable(uint cap);
        /// <summary>
        /// Push and pop act on the stack of whichever matrix mode is current at each call.
        /// </summary>
        [DllImport("opengl32.dll", EntryPoint = "glPushMatrix", CharSet = CharSet.Ansi)]
        extern public static void glPushMatrix();
        [DllImport("opengl32.dll", EntryPoint = "glMatrixMode", CharSet = CharSet.Ansi)]
        extern public static void glMatrixMode(uint mode);
        /// <summary>
        /// Multiplies a perspective matrix into the current one; fovy is in degrees.
        /// </summary>
        [DllImport("glu32.dll", EntryPoint = "gluPerspective", CharSet = CharSet.Ansi)]
        extern public static void gluPerspective(double fovy, double aspect, double zNear, double zFar);
        [DllImport("opengl32.dll", EntryPoint = "glBegin", CharSet = CharSet.Ansi)]
        extern public static void glBegin(uint mode);
        [DllImport("opengl32.dll", EntryPoint = "glColor4f", CharSet = CharSet.Ansi)]
        extern public static void glColor4f(float red, float green, float blue, float alpha);
        [DllImport("opengl32.dll", EntryPoint = "glVertex3f", CharSet = CharSet.Ansi)]
        extern public static void glVertex3f(float x, float y, float z);
        [DllImport("opengl32.dll", EntryPoint = "glEnd", CharSet = CharSet.Ansi)]
        extern public static void glEnd();
        [DllImport("opengl32.dll", EntryPoint = "glPopMatrix", CharSet = CharSet.Ansi)]
        extern public static void glPopMatrix();
        [DllImport("opengl32.dll", EntryPoint = "glDisable", CharSet = CharSet.Ansi)]
        extern public static void glDisable(uint cap);
        /// <summary>
        /// Multiplies an orthographic matrix with near -1 and far 1 into the current one.
        /// </summary>
        [DllImport("glu32.dll", EntryPoint = "gluOrtho2D", CharSet = CharSet.Ansi)]
        extern public static void gluOrtho2D(double left, double right, double bottom, double top);
        [DllImport("opengl32.dll", EntryPoint = "glViewport", CharSet = CharSet.Ansi)]
        extern public static void glViewport(int x, int y, int width, int height);
        [DllImport("opengl32.dll", EntryPoint = "glFlush", CharSet = CharSet.Ansi)]
        extern public static void glFlush();
        /// <summary>
        /// Presents the back buffer of a double-buffered pixel format such as the one OpenGLInit
        /// requests.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "SwapBuffers", CharSet = CharSet.Ansi)]
        extern public static uint SwapBuffers(uint _hdc);
        [DllImport("user32.dll", EntryPoint = "GetDC", CharSet = CharSet.Ansi)]
        extern public static uint GetDC(uint _hwnd);
        /// <summary>
        /// Takes a pointer to the descriptor, so callers need unsafe code. Returns a one-based
        /// format index, or 0 on failure.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "ChoosePixelFormat", CharSet = CharSet.Ansi)]
        unsafe public static extern int ChoosePixelFormat(uint _hdc, PIXELFORMATDESCRIPTOR* ppfd);
        /// <summary>
        /// Needs the pixel format already set on the device context.
        /// </summary>
        [DllImport("opengl32.dll", EntryPoint = "wglCreateContext", CharSet = CharSet.Ansi)]
        extern public static uint wglCreateContext(uint _hdc);
        /// <summary>
        /// Binds the context to the calling thread; GL calls from other threads do not use it.
        /// </summary>
        [DllImport("opengl32.dll", EntryPoint = "wglMakeCurrent", CharSet = CharSet.Ansi)]
        extern public static uint wglMakeCurrent(uint _hdc, uint _hglrc);
        [DllImport("opengl32.dll", EntryPoint = "glShadeModel", CharSet = CharSet.Ansi)]
        extern public static void glShadeModel(uint mode);
        [DllImport("opengl32.dll", EntryPoint = "glDepthFunc", CharSet = CharSet.Ansi)]
        extern public static void glDepthFunc(uint func);
        [DllImport("opengl32.dll", EntryPoint = "glClearDepth", CharSet = CharSet.Ansi)]
        extern public static void glClearDepth(double depth);
        [DllImport("opengl32.dll", EntryPoint = "glHint", CharSet = CharSet.Ansi)]
        extern public static void glHint(uint target, uint mode);
        [DllImport("opengl32.dll", EntryPoint = "glBlendFunc", CharSet = CharSet.Ansi)]
        extern public static void glBlendFunc(uint sfactor, uint dfactor);
        [DllImport("opengl32.dll", EntryPoint = "glClearColor", CharSet = CharSet.Ansi)]
        extern public static void glClearColor(float red, float green, float blue, float alpha);
        [DllImport("opengl32.dll", EntryPoint = "glRotatef", CharSet = CharSet.Ansi)]
        extern public static void glRotatef(float angle, float x, float y, float z);
        [DllImport("opengl32.dll", EntryPoint = "glColor3f", CharSet = CharSet.Ansi)]
        extern public static void glColor3f(float red, float green, float blue);

        /// <summary>
        /// Ensures opengl32.dll is loaded into the process before calling the gdi32 SetPixelFormat,
        /// and returns its result, nonzero on success.
        /// </summary>
        unsafe public static uint SetPixelFormat(uint _hdc, int iPixelFormat, PIXELFORMATDESCRIPTOR* ppfd)
        {
            OpenGLImplementation.OpenGLImplementation.LoadLibrary("opengl32.dll");
            return OpenGLImplementation.OpenGLImplementation._SetPixelFormat(_hdc, iPixelFormat, ppfd);
        }

        /// <summary>
        /// Gives the window an OpenGL context: its device context, a double-buffered RGBA pixel
        /// format with 32-bit colour and 24-bit depth, a context made current. Both handles are
        /// kept in contexts under the window's handle.
        /// </summary>
        unsafe public static void OpenGLInit(System.IntPtr handle)
        {
            var info = new OpenGLImplementation.HandleInfo();
            // GetDC receives the window handle narrowed to 32 bits.
            info._hdc = GetDC((uint)handle.ToInt32());
            var pfd = new PIXELFORMATDESCRIPTOR();
            // 40 is the byte size of PIXELFORMATDESCRIPTOR, and nVersion must be 1.
            pfd.nSize = 40;
            pfd.nVersion = 1;
            // PFD_DRAW_TO_WINDOW | PFD_SUPPORT_OPENGL | PFD_DOUBLEBUFFER; iPixelType 0 is RGBA.
            pfd.dwFlags = 0x4 | 0x20 | 0x1;
            pfd.iPixelType = 0;
            pfd.cColorBits = 32;
            pfd.cDepthBits = 24;
            // ChoosePixelFormat picks the closest supported format to pfd and SetPixelFormat
            // applies that index; a window's pixel format can be set only once.
            SetPixelFormat(info._hdc, ChoosePixelFormat(info._hdc, &pfd), &pfd);
            // Created after the pixel format is set, because the context takes its format from the
            // device context.
            info._hgrlc = wglCreateContext(info._hdc);
            wglMakeCurrent(info._hdc, info._hgrlc);
            // Indexer assignment replaces any earlier entry for the same handle instead of
            // throwing.
            OpenGLImplementation.OpenGLImplementation.contexts[handle] = info;
        }
    }

    public class OpenGLAttribute : System.Attribute
    {
        public OpenGLAttribute()
        { }
    }
}
