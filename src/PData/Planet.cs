using GData;
using System.Collections.Generic;

namespace PData
{
	/// <summary>
	/// A planet drawn from a closed base mesh, an octahedron on the three semi-axes, whose
	/// triangles are split into four while the eye is nearer than their level's load distance.
	/// </summary>
	public unsafe class Planet
	{
		/// <summary>
		/// The shape and the levels.
		/// </summary>
		internal PlanetData Shape;
		
		/// <summary>
		/// The semi-axes that every node reads through its Data pointer. The block is outside the
		/// managed heap, so the collector never moves it; its CrLvls stays null, since the
		/// collector would not update a managed reference stored there.
		/// </summary>
		internal PlanetData* Data;
		
		internal Node[] Corners;
		
		/// <summary>
		/// The base mesh: eight triangles over the corners +X, -X, +Y, -Y, +Z, -Z.
		/// </summary>
		internal static readonly int[] Faces = { 0, 2, 4, 2, 1, 4, 1, 3, 4, 3, 0, 4, 2, 0, 5, 1, 2, 5, 3, 1, 5, 0, 3, 5 };
		
		/// <summary>
		/// The corners of this frame's triangles, three a triangle.
		/// </summary>
		internal List<Node> Drawn = new List<Node>();
		
		internal Point3d Eye;
		internal Point3d View;
		
		public Planet(float r, float h, float extent, IPlanetCreationData[] levels)
		{
			Shape.dX = r;
			Shape.dY = h;
			Shape.dZ = extent;
			Shape.CrLvls = levels;
			Data = (PlanetData*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(PlanetData));
			*Data = default(PlanetData);
			Data->dX = r;
			Data->dY = h;
			Data->dZ = extent;
			Corners = new Node[] { new Node(r, 0, 0), new Node(-r, 0, 0), new Node(0, h, 0), new Node(0, -h, 0), new Node(0, 0, extent), new Node(0, 0, -extent) };
			foreach (var corner in Corners)
				corner.Data = Data;
		}
		
		~Planet()
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)Data);
		}
		
		/// <summary>
		/// Draws the land, then the translucent sea over it. Counts each triangle in
		/// PData.DrawCount and the deepest level drawn in PData.MaxSecLvl.
		/// </summary>
		public void Draw(Point3d eye, Point3d target)
		{
			Eye = eye;
			View = new Point3d(target.X - eye.X, target.Y - eye.Y, target.Z - eye.Z);
			Drawn.Clear();
			PData.MaxSecLvl = 0;
			for (var i = 0; i < Faces.Length; i += 3)
				Split(Corners[Faces[i]], Corners[Faces[i + 1]], Corners[Faces[i + 2]], 0);
			
			OpenGL.OpenGL.glBegin(4); // GL_TRIANGLES
			foreach (var node in Drawn)
				node.Draw();
			OpenGL.OpenGL.glEnd();
			OpenGL.OpenGL.glBegin(4);
			foreach (var node in Drawn)
				node.DrawSea();
			OpenGL.OpenGL.glEnd();
		}
		
		/// <summary>
		/// Leaves out a triangle whose corners all lie behind the eye, splits one at level i while
		/// its nearest point may be nearer than CrLvls[i].LoadDistanse(), and keeps the rest.
		/// </summary>
		internal void Split(Node a, Node b, Node c, int level)
		{
			if (Behind(a) && Behind(b) && Behind(c)) return;
			if (level < Shape.CrLvls.Length && Distance(a, b, c) < Shape.CrLvls[level].LoadDistanse())
			{
				var ab = a.GetOrCreateMidpoint(b);
				var bc = b.GetOrCreateMidpoint(c);
				var ca = c.GetOrCreateMidpoint(a);
				Split(a, ab, ca, level + 1);
				Split(ab, b, bc, level + 1);
				Split(ca, bc, c, level + 1);
				Split(ab, bc, ca, level + 1);
				return;
			}
			Drawn.Add(a);
			Drawn.Add(b);
			Drawn.Add(c);
			PData.DrawCount++;
			if (level > PData.MaxSecLvl) PData.MaxSecLvl = level;
		}
		
		internal bool Behind(Node n)
		{
			return (n.X - Eye.X) * View.X + (n.Y - Eye.Y) * View.Y + (n.Z - Eye.Z) * View.Z < 0;
		}
		
		/// <summary>
		/// The eye's distance from the triangle's centre less the centre's distance from its
		/// farthest corner: no point of the triangle is nearer.
		/// </summary>
		internal double Distance(Node a, Node b, Node c)
		{
			var centre = new Point3d((a.X + b.X + c.X) / 3, (a.Y + b.Y + c.Y) / 3, (a.Z + b.Z + c.Z) / 3);
			var radius = System.Math.Max(Length(a.X, a.Y, a.Z, centre), System.Math.Max(Length(b.X, b.Y, b.Z, centre), Length(c.X, c.Y, c.Z, centre)));
			return Length(Eye.X, Eye.Y, Eye.Z, centre) - radius;
		}
		
		internal static double Length(double x, double y, double z, Point3d p)
		{
			return PABCSystem.PABCSystem.Sqrt(PABCSystem.PABCSystem.Sqr(x - p.X) + PABCSystem.PABCSystem.Sqr(y - p.Y) + PABCSystem.PABCSystem.Sqr(z - p.Z));
		}
	}
}
