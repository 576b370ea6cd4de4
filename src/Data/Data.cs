/*
 * Runs the interactive scene. Init builds a borderless form sized to the screen, passing FormInit
 * and Redrawing to its constructor, hooks the wheel and closing handlers, and starts the message
 * loop. Each Redrawing call while the form is focused sets a perspective projection and lets
 * MouseStay turn and move the camera in GData.Camera and apply gluLookAt. It then draws Earth from
 * the stored eye and target points and updates the draw counters in PData. An exception thrown in
 * a frame is appended to Errors.txt.
 */
using PABCSystem;
using System;
using System.Drawing;
using System.IO.Compression;
using System.Windows.Forms;
using OpenGL;

namespace Data
{
    [SceneAttribute]
    public class Data
    {
        /// <summary>
        /// Created by FormInit; Redrawing calls Draw on it every focused frame, so it must exist
        /// before the first such frame.
        /// </summary>
        public static PData.Planet Earth;
        public static PData.Planet Moon;
        /// <summary>
        /// Rewritten by every MouseStay call; TargetPosition lies one unit from EyePosition along
        /// the view direction.
        /// </summary>
        public static GData.Point3d EyePosition;
        public static GData.Point3d TargetPosition;

        /// <summary>
        /// Turns the cursor's offset from the window centre into yaw and pitch and held keys into
        /// thrust along the yaw direction. It then integrates and damps the velocity, recentres the
        /// cursor and multiplies a gluLookAt view into whichever GL matrix is current.
        /// </summary>
        public static void MouseStay()
        {
            var P = Cursor.Position;
            // The pixel offset is scaled by 0.003 rad: with a 1920-wide window and the cursor at X
            // = 1000, RotX changes by (960 - 1000) * 0.003 = -0.12.
            GData.Camera.RotX += (float)((GData.GData.WindowWidth / 2.0 - P.X) * 0.003);
            GData.Camera.RotY -= (float)((GData.GData.WindowHeight / 2.0 - P.Y) * 0.003);
            // Wraps RotX into [-π, π]; the loops handle offsets of several full turns.
            while (GData.Camera.RotX > System.Math.PI)
            {
                GData.Camera.RotX -= 2 * (float)System.Math.PI;
            }
            while (GData.Camera.RotX < -System.Math.PI)
            {
                GData.Camera.RotX += 2 * (float)System.Math.PI;
            }
            // Pitch is clamped just inside ±π/2, so the view direction never becomes parallel to
            // the (0, 1, 0) up vector given to gluLookAt.
            if (GData.Camera.RotY > +1.570) GData.Camera.RotY = +1.570F;
            if (GData.Camera.RotY < -1.570) GData.Camera.RotY = -1.570F;

            GData.Camera.drx *= 0.95F;
            GData.Camera.dry *= 0.95F;

            // Thrust starts at Camera.Speed; left Ctrl (virtual key 0xA2) multiplies it by Boost.
            // Dividing by 0x80 or shifting right by 7 tests bit 7 of the returned byte as the
            // pressed flag.
            var F = GData.Camera.Speed;
            if (GData.GData.GetKeyState(0xA2) >> 7 == 1) F *= GData.Camera.Boost;
            if (GData.GData.GetKeyState(0x24) << 7 == 0x80) F *= GData.Camera.OverDrive;
            // Space raises and left Shift (0xA0) lowers vertical velocity directly, independent of
            // yaw.
            if (GData.GData.GetKeyState(32) / 0x80 == 1) GData.Camera.dy += F;
            if (GData.GData.GetKeyState(0xA0) / 0x80 == 1) GData.Camera.dy -= F;

            // dx is the sideways input (A = +1, D = -1) and dy the forward one (W = +1, S = -1);
            // opposite keys cancel to 0.
            var dx = 0;
            var dy = 0;
            if (GData.GData.GetKeyState(0x41) / 0x80 == 1) dx += 1;
            if (GData.GData.GetKeyState(0x44) / 0x80 == 1) dx -= 1;
            if (GData.GData.GetKeyState(0x57) / 0x80 == 1) dy += 1;
            if (GData.GData.GetKeyState(0x53) / 0x80 == 1) dy -= 1;

            // Rotates the input by yaw. At RotX = 0, W adds F to dz; at RotX = π/2 the same key
            // adds F to dx, matching the view direction computed below.
            GData.Camera.dx += (dx * PABCSystem.PABCSystem.Cos(GData.Camera.RotX) + dy * System.Math.Sin(GData.Camera.RotX)) * F;
            GData.Camera.dz += (dy * PABCSystem.PABCSystem.Cos(GData.Camera.RotX) - dx * System.Math.Sin(GData.Camera.RotX)) * F;

            // Recentring makes the next frame's offset measure only new mouse motion; otherwise
            // the same offset would keep turning the camera.
            Cursor.Position = new Point(PABCSystem.PABCSystem.Round(GData.GData.WindowWidth / 2.0), PABCSystem.PABCSystem.Round(GData.GData.WindowHeight / 2.0));

            // Velocity is added before damping. With constant thrust F it settles at 0.85F / 0.15
            // ≈ 5.67F and moves the camera about 6.67F per frame.
            GData.Camera.X += GData.Camera.dx;
            GData.Camera.Y += GData.Camera.dy;
            GData.Camera.Z += GData.Camera.dz;
            GData.Camera.dx *= 0.85;
            GData.Camera.dy *= 0.85;
            GData.Camera.dz *= 0.85;

            EyePosition = new GData.Point3d(GData.Camera.X, GData.Camera.Y, GData.Camera.Z);
            // The target is the eye plus a unit vector that yaw turns in the XZ plane from +Z.
            // Positive pitch points it down because sin(RotY) is subtracted from Y.
            TargetPosition = new GData.Point3d(GData.Camera.X + PABCSystem.PABCSystem.Cos(GData.Camera.RotY) * PABCSystem.PABCSystem.Sin(GData.Camera.RotX), GData.Camera.Y - PABCSystem.PABCSystem.Sin(GData.Camera.RotY), GData.Camera.Z + System.Math.Cos(GData.Camera.RotY) * System.Math.Cos(GData.Camera.RotX));
            OpenGL.OpenGL.gluLookAt(EyePosition.X, EyePosition.Y, EyePosition.Z, TargetPosition.X, TargetPosition.Y, TargetPosition.Z, 0, 1, 0);
        }

        /// <summary>
        /// Counts wheel events by sign only: a delta of 120 or 240 each adds 1, and any negative
        /// delta subtracts 1.
        /// </summary>
        public static void OnMouseWheel(object sender, MouseEventArgs e)
        {
            GData.GData.MouseWheelDelta += PABCSystem.PABCSystem.Sign(e.Delta);
        }

        /// <summary>
        /// Draws only while the form is focused, but always flushes and swaps. It then maximizes
        /// the form when focused and minimizes it otherwise.
        /// </summary>
        public static void Redrawing()
        {
            try
            {
                if (GData.GData.MainForm.Focused == true)
                {
                    OpenGL.OpenGL.glClear(OpenGL.OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.OpenGL.GL_DEPTH_BUFFER_BIT);
                    OpenGL.OpenGL.glLoadIdentity();
                    OpenGL.OpenGL.glEnable(OpenGL.OpenGL.GL_DEPTH_TEST);
                    OpenGL.OpenGL.glPushMatrix();
                    OpenGL.OpenGL.glMatrixMode(OpenGL.OpenGL.GL_PROJECTION);
                    OpenGL.OpenGL.gluPerspective(45, (double)GData.GData.WindowWidth / (double)GData.GData.WindowHeight, 1, 50000);
                    // Must follow gluPerspective, because MouseStay's gluLookAt multiplies into
                    // the projection matrix made current just above.
                    MouseStay();
                    // Reset before Earth.Draw so the count read afterwards covers this frame only;
                    // MaxDrawCount keeps the largest frame seen.
                    PData.PData.DrawCount = 0;                   
                    Earth.Draw(EyePosition, TargetPosition);

                    PData.PData.MaxDrawCount = PABCSystem.PABCSystem.Max(PData.PData.DrawCount, PData.PData.MaxDrawCount);
                    PData.PData.LastDrawCount = PData.PData.DrawCount;

                    OpenGL.OpenGL.glPopMatrix();
                    OpenGL.OpenGL.glLoadIdentity();
                    OpenGL.OpenGL.glDisable(OpenGL.OpenGL.GL_DEPTH_TEST);
                    OpenGL.OpenGL.glPushMatrix();
                    OpenGL.OpenGL.glMatrixMode(OpenGL.OpenGL.GL_MODELVIEW);
                    OpenGL.OpenGL.gluOrtho2D(0.0, GData.GData.WindowWidth, GData.GData.WindowHeight, 0.0);
                    OpenGL.OpenGL.glViewport(0, 0, GData.GData.WindowWidth, GData.GData.WindowHeight);
                    OpenGL.OpenGL.glPopMatrix();
                }
                OpenGL.OpenGL.glFlush();
                OpenGL.OpenGL.SwapBuffers(GData.GData._hdc);
                if (GData.GData.MainForm.Focused == true)
                    GData.GData.MainForm.WindowState = FormWindowState.Maximized;
                else
                    GData.GData.MainForm.WindowState = FormWindowState.Minimized;
            }
            catch (System.Exception E)
            {
                // Keeps the exception inside the callback; steps after the throwing call are
                // skipped for that frame.
                GData.GData.AppendLog("Errors.txt", E);
            }
        }

        /// <summary>
        /// Creates Earth, which every focused Redrawing call needs.
        /// </summary>
        public static void FormInit()
        {
            Earth = EData.EData.GetNewEarth();
        }

        public static void FormExit(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Runs before any static member of Data is first used, so both points are reset before
        /// MouseStay or Earth.Draw reads them.
        /// </summary>
        static Data()
        {
            EyePosition.ResetPoint();
            TargetPosition.ResetPoint();
        }

        public static void Init()
        {
            // The form takes WindowWidth by WindowHeight, so ReadDesktopSize must have filled them
            // already.
            GData.GData.MainForm = new GData.MyFormType(0, 0, GData.GData.WindowWidth, GData.GData.WindowHeight, 16, FormInit, Redrawing);
            GData.GData.MainForm.WindowState = FormWindowState.Maximized;
            GData.GData.MainForm.FormBorderStyle = FormBorderStyle.None;
            GData.GData.MainForm.Icon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap(1, 1).GetHicon());
            GData.GData.MainForm.MouseWheel += OnMouseWheel;
            GData.Camera.SetStandart();
            // Centring the cursor before the loop starts keeps the first MouseStay from seeing an
            // offset and jumping the camera.
            Cursor.Position = new Point(PABCSystem.PABCSystem.Round(GData.GData.WindowWidth / 2.0), PABCSystem.PABCSystem.Round(GData.GData.WindowHeight / 2.0));
            GData.GData.MainForm.Cursor.Dispose();
            GData.GData.MainForm.FormClosing += FormExit;
            // Blocks until the main form closes.
            System.Windows.Forms.Application.Run(GData.GData.MainForm);
        }
    }

    public class SceneAttribute : System.Attribute
    {
        public SceneAttribute()
        { }
    }
}
