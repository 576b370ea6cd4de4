/*
 * Copies the desktop window's size into GData.WindowWidth and WindowHeight.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace GDataImplementation
{
    [ScreenSetupAttribute]
    public class GDataImplementation
    {
        public static void ReadDesktopSize()
        {
            var R = new System.Drawing.Rectangle();
            // GetWindowRect writes left, top, right and bottom into the four fields in order, so
            // Width and Height receive right and bottom, which equal the size for a desktop
            // starting at 0, 0.
            GData.GData.GetWindowRect(GData.GData.GetDesktopWindow(), ref R);
            GData.GData.WindowWidth = (System.UInt16)R.Width;
            GData.GData.WindowHeight = (System.UInt16)R.Height;
        }
    }

    public class ScreenSetupAttribute : System.Attribute
    {
        public ScreenSetupAttribute()
        { }
    }
}
