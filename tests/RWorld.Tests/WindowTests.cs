using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using GData;
using Xunit;

namespace RWorld.Tests
{
    /// <summary>
    /// The window, the frame and the camera, under X (Xvfb in CI) with Mesa and stubs/winhost.c.
    /// </summary>
    public class WindowTests
    {
        public WindowTests()
        {
            PABCSystemImplementation.PABCSystemImplementation.Initialize();
            GDataImplementation.GDataImplementation.ReadDesktopSize();
            Camera.SetStandart();
            Camera.dx = Camera.dy = Camera.dz = 0;
        }

        internal static MyFormType NewWindow(FormCallback init, FormCallback redraw)
        {
            return new MyFormType(0, 0, GData.GData.WindowWidth, GData.GData.WindowHeight, 16, init, redraw);
        }

        internal static void Pump(Func<bool> done)
        {
            var until = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        static Point Centre => new Point(GData.GData.WindowWidth / 2, GData.GData.WindowHeight / 2);

        static void Keys(string action, string keys)
        {
            Process.Start(new ProcessStartInfo("xdotool", action + " " + keys) { UseShellExecute = false }).WaitForExit();
        }

        [Fact]
        public void WindowGetsAContextRunsInitOnceAndItsTimerRedraws()
        {
            Assert.Equal(Screen.PrimaryScreen.Bounds.Size, new Size(GData.GData.WindowWidth, GData.GData.WindowHeight));
            int inits = 0, redraws = 0;
            using (var form = NewWindow(() => inits++, () => redraws++))
            {
                var info = OpenGLImplementation.OpenGLImplementation.contexts[form.Handle];
                Assert.Equal((uint)form.Handle.ToInt32(), info._hdc);
                Assert.Equal(info._hdc, GData.GData._hdc);
                Assert.NotEqual(0u, info._hgrlc);
                form.Show();
                Pump(() => redraws >= 3);
                Assert.Equal((1, true), (inits, redraws >= 3));
            }
        }

        [Fact]
        public void FocusedFrameDrawsThePlanetAndUnfocusedOneMinimises()
        {
            using (var form = NewWindow(Data.Data.FormInit, () => { }))
            {
                GData.GData.MainForm = form;
                PData.PData.LastDrawCount = 0;
                Data.Data.Redrawing();
                Assert.Equal((FormWindowState.Minimized, 0u), (form.WindowState, PData.PData.LastDrawCount));

                form.WindowState = FormWindowState.Normal;
                form.Show();
                Pump(() => form.Focused);
                Cursor.Position = Centre;
                Camera.Z = -20000;
                // The first frame multiplies onto the constructor's projection; the second is whole.
                Data.Data.Redrawing();
                Data.Data.Redrawing();
                Assert.True(PData.PData.LastDrawCount > 0);
                Assert.Equal(PData.PData.LastDrawCount, PData.PData.MaxDrawCount);
                var toward = CentrePixel(form);
                Camera.RotX = (float)Math.PI;
                Data.Data.Redrawing();
                Assert.Equal((0, true), (CentrePixel(form), toward > 60));
            }
        }

        static int CentrePixel(Form form)
        {
            using (var shot = new Bitmap(1, 1))
            {
                using (var g = Graphics.FromImage(shot))
                    g.CopyFromScreen(form.PointToScreen(new Point(form.ClientSize.Width / 2, form.ClientSize.Height / 2)), Point.Empty, shot.Size);
                var pixel = shot.GetPixel(0, 0);
                return pixel.R + pixel.G + pixel.B;
            }
        }

        [Fact]
        public void FailingFrameIsLoggedToErrorsTxt()
        {
            File.Delete("Errors.txt");
            GData.GData.MainForm = null;
            Data.Data.Redrawing();
            Assert.StartsWith("System.NullReferenceException", File.ReadAllText("Errors.txt"));
            File.Delete("Errors.txt");
        }

        [Fact]
        public void MouseLookWrapsYawClampsPitchAndRecentresTheCursor()
        {
            Camera.RotX = 3.1f;
            Camera.RotY = -1.0f;
            Cursor.Position = new Point(Centre.X - 100, 0);
            Data.Data.MouseStay();
            Assert.Equal(3.4 - 2 * Math.PI, Camera.RotX, 3);
            Assert.Equal(-1.570f, Camera.RotY);
            Assert.Equal(Centre, Cursor.Position);
            var eye = Data.Data.EyePosition;
            var target = Data.Data.TargetPosition;
            Assert.Equal(1, Math.Sqrt(Math.Pow(target.X - eye.X, 2) + Math.Pow(target.Y - eye.Y, 2) + Math.Pow(target.Z - eye.Z, 2)), 6);
        }

        [Fact]
        public void HeldKeysPushTheCameraAndEveryPushDamps()
        {
            Cursor.Position = Centre;
            Camera.dx = 10;
            Data.Data.MouseStay();
            Assert.Equal((10.0, 8.5), (Camera.X, Camera.dx));

            Camera.dx = 0;
            Keys("keydown", "w space");
            Data.Data.MouseStay();
            Keys("keyup", "w space");
            Assert.Equal((1.0, 1.0), (Camera.Z, Camera.Y));

            Keys("keydown", "Control_L a");
            Data.Data.MouseStay();
            Keys("keyup", "Control_L a");
            Assert.Equal(4 * 0.85, Camera.dx, 9);

            // Home counts when toggled, not while it is held: a press turns x20 on, the next off.
            Keys("keydown", "Home");
            Data.Data.MouseStay();
            Keys("keyup", "Home");
            Camera.dy = 0;
            Keys("keydown", "Shift_L");
            Data.Data.MouseStay();
            Keys("keyup", "Shift_L");
            Assert.Equal(-20 * 0.85, Camera.dy, 9);
            Keys("keydown", "Home");
            Data.Data.MouseStay();
            Keys("keyup", "Home");
            Data.Data.MouseStay();
        }

        [DllImport("libGL.so.1")]
        static extern void glGetFloatv(uint pname, float[] data);

        static float[] ModelView()
        {
            var m = new float[16];
            glGetFloatv(0x0BA6, m);  // GL_MODELVIEW_MATRIX
            return m;
        }

        [Fact]
        public void GraphFieldTickLeavesTheViewAsItFoundIt()
        {
            Data.World.SetUp();
            using (var field = new Data.GraphField(0, 0, 200, 100, 16))
            {
                field.timer.Stop();
                var view = ModelView();
                field.TimerTick(null, EventArgs.Empty);
                Assert.Equal(view, ModelView());
            }
        }

        [Fact]
        public void EachWheelEventCountsOneNotch()
        {
            GData.GData.MouseWheelDelta = 0;
            Data.Data.OnMouseWheel(null, new MouseEventArgs(MouseButtons.None, 0, 0, 0, -240));
            Data.Data.OnMouseWheel(null, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            Data.Data.OnMouseWheel(null, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 360));
            Assert.Equal(1, GData.GData.MouseWheelDelta);
        }
    }
}
