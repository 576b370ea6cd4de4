/*
 * Holds process-wide state shared by the other files: screen size, device context handle,
 * accumulated wheel delta and main form. It also provides user32 imports for key state and window
 * rectangles, a line logger and a symmetric random helper.
 */
namespace GData
{
    [ScreenCoreAttribute]
    public class GData
    {
        public static System.UInt16 WindowWidth;
        public static System.UInt16 WindowHeight;
        public static System.UInt32 _hdc;
        public static double MouseWheelDelta;
        public static System.Windows.Forms.Form MainForm;

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "GetKeyState", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        extern public static byte GetKeyState(byte nVirtKey);
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "GetWindowRect", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        extern public static int GetWindowRect(System.IntPtr hWnd, ref System.Drawing.Rectangle lpRect);
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "GetDesktopWindow", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        extern public static System.IntPtr GetDesktopWindow();

        /// <summary>
        /// Joins each argument's text with no separator and appends it as one CRLF-terminated line,
        /// creating the file if needed.
        /// </summary>
        public static void AppendLog(string name, params object[] obj)
        {
            System.IO.File.AppendAllText(name, System.String.Join("", PABCSystemImplementation.PABCSystemImplementation.ConvertAll(obj, x => FormatObject(x))) + "\r" + "\n");
        }

        public static string FormatObject(object a)
        {
            return PABCSystem.PABCSystem._ObjectToString(a);
        }

        /// <summary>
        /// Random() * 2 - 1 is scaled by r: with Random() = 0.75 and r = 10 the result is 5.
        /// </summary>
        public static double Rand(double r) => (PABCSystem.PABCSystem.Random() * 2 - 1) * r;
    }

    public class ScreenCoreAttribute : System.Attribute
    {
        public ScreenCoreAttribute()
        { }
    }
}
