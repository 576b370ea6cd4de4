/*
 * Holds camera state in static fields, two small 3D point structs, and a Windows Forms window that
 * creates an OpenGL context and drives drawing from a timer. The form's main constructor places
 * and sizes the window and stores the device context. It then sets up depth testing, blending and
 * texturing, calls the Init callback once, and builds the projection. Only after that does it hook
 * the timer, so that each tick calls the Redraw callback. Because every Camera field is static,
 * all code reading Camera shares one position and rotation, whichever Camera value it holds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using OpenGL;

namespace GData
{
	public struct Camera
	{
		/// <summary>
		/// Static, so these coordinates belong to the type and not to any Camera instance.
		/// </summary>
		public static Double X = 0;
		public static Double Y = 0;
		public static Double Z = 0;
		
		public static Double dx = 0;
		public static Double dy = 0;
		public static Double dz = 0;
		
		public static Single RotX = 0;
		public static Single RotY = 0;
		
		public static Single drx = 0;
		public static Single dry = 0;
		
		public const int Speed = 1;
		public const int Boost = 4;
		public const int OverDrive = 20;
		
		public void ResetPosition()
		{
		}
		
		public void ResetRotation()
		{
		}
		
		/// <summary>
		/// Zeroes position and rotation only; the dx, dy, dz, drx and dry fields keep their values.
		/// </summary>
		public static void SetStandart()
		{
			X = 0;
			Y = 0;
			Z = 0;
			RotX = 0;
			RotY = 0;
		}
	}
	
	/// <summary>
	/// The frame callback that MyFormType keeps and its timer calls.
	/// </summary>
	public delegate void FrameCallback();
	/// <summary>
	/// The form's Init and Redraw callbacks, as Data.Init passes them.
	/// </summary>
	public delegate void FormCallback();

	public struct Point3f
	{
		public float X, Y, Z;
		
		public void ResetPoint()
		{
		}
		
		public void ClearPoint()
		{
		}
		
		public Point3f(float X, float Y, float Z)
		{
			this.X = X;
			this.Y = Y;
			this.Z = Z;
		}
	}

	public struct Point3d
	{
		public double X, Y, Z;
		
		public void ResetPoint()
		{
		}
		
		public void ClearPoint()
		{
		}
		
		public Point3d(double X, double Y, double Z)
		{
			this.X = X;
			this.Y = Y;
			this.Z = Z;
		}
	}

public class MyFormType : System.Windows.Forms.Form
{
    /// <summary>
    /// Invoked on every timer tick; it must be non-null by then, because TimerTick calls it without
    /// a check.
    /// </summary>
    internal FrameCallback RedrawProc;
    
    internal System.ComponentModel.IContainer components;
    
    internal System.Windows.Forms.Timer timer;

    public void InitForm()
    {
    }

internal void TimerTick(System.Object sender, System.EventArgs e)
	{
		RedrawProc();
	}
	
	internal MyFormType(int x, int y, int w, int h, int I, FormCallback Init, FormCallback Redraw)
	{
		InitForm();
		Left = x;
		Top = y;
		Width = w;
		Height = h;
		// A null Redraw leaves RedrawProc null, which is only usable if the timer never ticks.
		RedrawProc = Redraw == null ? null : new FrameCallback(Redraw.Invoke);

		components = new System.ComponentModel.Container();
		timer = new System.Windows.Forms.Timer(components);
		// The timer is enabled here but has no Tick handler until the last line of the
		// constructor. A Windows Forms timer raises Tick through the message loop, so no tick runs
		// while the constructor is still executing on the UI thread.
		timer.Enabled = true;
		
		timer.Interval = I;
		// The device context is kept in a static field of GData, so it is shared by all code and
		// not per form.
		GData._hdc = OpenGL.OpenGL.GetDC((uint)Handle.ToInt32());
		OpenGL.OpenGL.OpenGLInit(this.Handle);
		OpenGL.OpenGL.glShadeModel(0x1D01);
		OpenGL.OpenGL.glEnable(OpenGL.OpenGL.GL_DEPTH_TEST);					
		OpenGL.OpenGL.glDepthFunc(0x203);
		OpenGL.OpenGL.glClearDepth(1);					
			
		OpenGL.OpenGL.glHint(0xC50, 0x1102);
			
		OpenGL.OpenGL.glEnable(0xBE2);
		OpenGL.OpenGL.glBlendFunc(0x302, 0x303);
			
		OpenGL.OpenGL.glEnable(0xDE1);
		// Init runs after the GL state above is set and before the projection matrix is built, so
		// state that Init sets is not overwritten by the lines that follow.
		Init();
		OpenGL.OpenGL.glMatrixMode(OpenGL.OpenGL.GL_PROJECTION);
		OpenGL.OpenGL.glLoadIdentity();
		OpenGL.OpenGL.glViewport(0, 0, Width, Height);
		// The aspect ratio comes from the current form size; for example, 800 by 600 gives 1.333.
		// The near plane is 0.1 and the far plane is double.MaxValue.
		OpenGL.OpenGL.gluPerspective(45, (double)Width / (double)Height, 0.1, double.MaxValue);
		OpenGL.OpenGL.glClearColor(0, 0, 0, 1);
		OpenGL.OpenGL.glMatrixMode(OpenGL.OpenGL.GL_MODELVIEW);

		Cursor.Hide();
		// Hooking the tick handler last means the first Redraw only happens after projection and
		// model-view mode are in place.
		timer.Tick += TimerTick;
	}
	
	protected internal MyFormType()
	{
		InitForm();
	}
	
static MyFormType()
    {
        
    }
}
}
