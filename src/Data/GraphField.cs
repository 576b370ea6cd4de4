/*
 * Draws the terrain in World.HMap with OpenGL inside a PictureBox, redrawing it on each tick of a
 * Windows Forms timer. The constructor sets up the device context, blending, depth test,
 * projection and camera, and then attaches TimerTick. Each tick draws the grid as coloured quads,
 * swaps buffers and then checks keys for a screenshot or for a call to World.SetUp.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using PABCSystem;
using OpenGL;
using GData;
using Data;


namespace Data
{
  public class GraphField : System.Windows.Forms.PictureBox
	{
    internal System.ComponentModel.IContainer components;
    internal System.Windows.Forms.Timer timer;

    public void VoidGraphField()
    {
      
    }

    /// <summary>
    /// An exception in a tick is written by PABCSystem.Writeln and swallowed, so the timer keeps
    /// firing and the next tick tries again.
    /// </summary>
    internal void TimerTick(object sender, System.EventArgs e)
    {
			try
			{

				OpenGL.OpenGL.glClearColor(0, 0, 0, 0);
				OpenGL.OpenGL.glClear(OpenGL.OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.OpenGL.GL_DEPTH_BUFFER_BIT);

        // MouseStay's look-at and the rotations are pushed and popped so they do not pile up on
        // the gluLookAt view between ticks.
        OpenGL.OpenGL.glPushMatrix();
        Data.MouseStay();
        OpenGL.OpenGL.glRotatef(Camera.RotX, 1f, 0f, 0f);
        OpenGL.OpenGL.glRotatef(Camera.RotY, 0f, 1f, 0f);


        HPoint p = new HPoint();
        OpenGL.OpenGL.glBegin(0x0007);  // GL_QUADS
        p.VoidInitHPoint();
        // xPrev starts at the last column, so the first strip of quads joins column HMapW - 1 to
        // column 0 and closes the seam where longitude wraps round. After that it trails x by one,
        // which gives 200 × 100 = 20000 quads.
        int xPrev = World.HMapW - 1;
        for (int x = 0; x < World.HMapW; ++x)
        {
          // y runs from 1 to HMapH inclusive because HMap has HMapH + 1 rows, and each quad spans
          // rows y - 1 and y. The corners go previous-low, previous-high, current-high,
          // current-low, so their edges form a loop.
          for (int y = 1; y <= World.HMapH; ++y)
          {
            p = World.HMap[xPrev, y - 1];
            OpenGL.OpenGL.glColor3f((float)p.cr, (float)p.cg, (float)p.cb);
            OpenGL.OpenGL.glVertex3f((float)p.X, (float)p.Y, (float)p.Z);

            p = World.HMap[xPrev, y];
            OpenGL.OpenGL.glColor3f((float)p.cr, (float)p.cg, (float)p.cb);
            OpenGL.OpenGL.glVertex3f((float)p.X, (float)p.Y, (float)p.Z);

            p = World.HMap[x, y];
            OpenGL.OpenGL.glColor3f((float)p.cr, (float)p.cg, (float)p.cb);
            OpenGL.OpenGL.glVertex3f((float)p.X, (float)p.Y, (float)p.Z);

            p = World.HMap[x, y - 1];
            OpenGL.OpenGL.glColor3f((float)p.cr, (float)p.cg, (float)p.cb);
            OpenGL.OpenGL.glVertex3f((float)p.X, (float)p.Y, (float)p.Z);
          }
          xPrev = x;
        }
        OpenGL.OpenGL.glEnd();
        
				OpenGL.OpenGL.glPopMatrix();

				OpenGL.OpenGL.glFlush();

				OpenGL.OpenGL.SwapBuffers(GData.GData._hdc);
				// While key 0x2C reads as down, a WindowWidth by WindowHeight area taken from the
				// screen's top-left corner, not from the control's position, is saved to
				// Screen.bmp. The file is overwritten on every tick.
				if (GData.GData.GetKeyState(0x2C) / 128 == 1)
				{

					using Bitmap B = new Bitmap(GData.GData.WindowWidth, GData.GData.WindowHeight);
					using Graphics G = Graphics.FromImage(B);

					G.CopyFromScreen(0, 0, 0, 0, B.Size);
					B.Save("Screen.bmp");

				}
				// When both keys are down, the map is rebuilt; holding them down rebuilds it again
				// on every tick.
				if ((GData.GData.GetKeyState(0xA2) >> 7 == 1) && (GData.GData.GetKeyState(0x52) >> 7 == 1)){
					World.SetUp();
				}
			}
			catch(Exception er)
			{
				PABCSystem.PABCSystem.Writeln(er);
			}
    }
		internal GraphField(int x,int y,int w,int h,int I) {
			VoidGraphField();
			this.Left = x;
			this.Top = y;
			this.Width = w;
			this.Height = h;
			this.components = new System.ComponentModel.Container();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			this.timer.Enabled = true;
			this.timer.Interval = I;
			// The device context is stored globally because each tick calls SwapBuffers on it.
			GData.GData._hdc = OpenGL.OpenGL.GetDC((uint)this.Handle.ToInt32());
			OpenGL.OpenGL.OpenGLInit(this.Handle);
			OpenGL.OpenGL.glEnable(0x0BE2);  // GL_BLEND
			OpenGL.OpenGL.glBlendFunc(0x0302, 0x0303 );  //  GL_SRC_ALPHA , GL_ONE_MINUS_SRC_ALPHA
			OpenGL.OpenGL.glEnable(OpenGL.OpenGL.GL_DEPTH_TEST);
			OpenGL.OpenGL.glDepthFunc(0x0203);  // GL_LEQUAL
			OpenGL.OpenGL.glClearDepth(1.0f);         
			OpenGL.OpenGL.glHint(0x0C50, 0x1102);  // hint  Perspective Calculations
			OpenGL.OpenGL.glMatrixMode(OpenGL.OpenGL.GL_PROJECTION);
			OpenGL.OpenGL.glLoadIdentity();
					
			OpenGL.OpenGL.glViewport(0, 0, this.Width, this.Height);
			// The far plane is double.MaxValue, so distance never clips the map.
			OpenGL.OpenGL.gluPerspective(45.0f, (double)this.Width / (double)this.Height, 0.1, double.MaxValue );

			OpenGL.OpenGL.glMatrixMode(OpenGL.OpenGL.GL_MODELVIEW);
			OpenGL.OpenGL.glLoadIdentity();

			// The eye sits Camera.Scale units (5000 by default) out on +Z, looking at the origin,
			// with the sphere SetUp builds around radius 1000 in view.
			OpenGL.OpenGL.gluLookAt(  0, 0, Camera.Scale,  
									  0, 0, 0,
									  0, 1, 0);

      // The cursor is placed at the centre of the GData.GData.WindowWidth by GData.GData.WindowHeight area.
      System.Windows.Forms.Cursor.Position = new System.Drawing.Point(GData.GData.WindowWidth / 2, GData.GData.WindowHeight/ 2);
      System.Windows.Forms.Cursor.Hide();

			timer.Tick += new System.EventHandler(this.TimerTick);
		}
		protected internal GraphField()
		{
			VoidGraphField();
		}
	}

}
