/*
 * Builds the vertices of a subdivided planet surface. Each Node holds a base point on an ellipsoid
 * (nX, nY, nZ), its length nH, a height H, a color and a displaced position (X, Y, Z). Midpoints
 * between two nodes are projected back onto the ellipsoid whose semi-axes come from the shared
 * PlanetData. Their relative heights are the average of both parents. GetOrCreateMidpoint caches
 * each midpoint in both endpoints' Edges, so an edge shared by two faces yields a single node.
 */
using _sys = PABCSystem.PABCSystem;
using GData;
using System.Collections.Generic;
using OpenGL;

namespace PData
{	
	public unsafe struct PlanetData
	{
		public double dX;
		public double dY;
		public double dZ;
		
		public IPlanetCreationData[] CrLvls;
		
		public void ResetPlanet()
		{
		}
		
		public void ClearPlanet()
		{
		}
	}
	public unsafe class Node
	{
		internal Dictionary<Node, Node> Edges;
		
		/// <summary>
		/// Must point to a PlanetData that stays valid and unmoved while nodes use it; each
		/// midpoint copies this pointer from its first parent.
		/// </summary>
		internal PlanetData *Data;
		
		public double nX;
		public double nY;
		public double nZ;
		public double nH;
		
		public double H;
		
		public float cr;
		public float cg;
		public float cb;
		
		public double X;
		public double Y;
		public double Z;

		public void InitNode()
		{
		}
		
		internal void Init(double X, double Y, double Z)
		{
			nX = X;
			nY = Y;
			nZ = Z;
			// Euclidean length of the base point; for example, (3, 4, 0) gives 5.
			nH = _sys.Sqrt(_sys.Sqr(X) + _sys.Sqr(Y) + _sys.Sqr(Z));
			
			Edges = new Dictionary<Node, Node>();
		}
		
		internal void Init(Node p1, Node p2)
		{
			Point3f pos = default(Point3f);
			pos.ResetPoint();
			
			Data = p1.Data;
			pos = new Point3f((float)(p1.nX + p2.nX), (float)(p1.nY + p2.nY), (float)(p1.nZ + p2.nZ));
			
			// Divides by the ellipsoid norm so the new point satisfies (x/dX)² + (y/dY)² + (z/dZ)²
			// = 1. For example, with all axes 2 and parents (2,0,0) and (0,2,0), the sum (2,2,0)
			// has norm 1.414, giving (1.414, 1.414, 0), which lies at radius 2.
			double fN = _sys.Sqrt(_sys.Sqr(pos.X / Data->dX) + _sys.Sqr(pos.Y / Data->dY) + _sys.Sqr(pos.Z / Data->dZ));
			Init(pos.X / fN, pos.Y / fN, pos.Z / fN);
			
			// Averages the parents' relative heights H/nH; for example, 1.1 and 0.9 give 1.0.
			double h = (p1.H / p1.nH + p2.H / p2.nH) / 2;
			
			// A relative height within 1% of 1 gets the 0.7, 0.7, 0.3 base color with Rand(0).
			// Anything else gets grey 0.5 with Rand(0.03) per channel.
			if (h > 0.99 && h < 1.01)
			{
				cr = (float)(0.7 + GData.GData.Rand(0));
				cg = (float)(0.7 + GData.GData.Rand(0));
				cb = (float)(0.3 + GData.GData.Rand(0));
			}
			else
			{
				cr = (float)(0.5 + GData.GData.Rand(0.03));
				cg = (float)(0.5 + GData.GData.Rand(0.03));
				cb = (float)(0.5 + GData.GData.Rand(0.03));
			}
			
			H = nH * h;
			
			X = nX * h;
			Y = nY * h;
			Z = nZ * h;
		}
		
		public Node(Node p1, Node p2)
		{
			InitNode();
			Init(p1, p2);
		}
		
		/// <summary>
		/// Works symmetrically: a.GetOrCreateMidpoint(b) and b.GetOrCreateMidpoint(a) return the
		/// same node, because both Edges tables are filled at once. Both nodes must have had Init
		/// run so that Edges exists.
		/// </summary>
		public Node GetOrCreateMidpoint(Node p2)
		{
			Node Result;
			if (Edges.ContainsKey(p2))
				Result = Edges[p2];
			else
			{
				Result = new Node(this, p2);
				Edges.Add(p2, Result);
				p2.Edges.Add(this, Result);
			}
			
			return Result;
		}
		
		public void Draw()
		{
			// Emits one colored vertex, so it only draws when called between glBegin and glEnd.
			OpenGL.OpenGL.glColor4f(cr, cg, cb, 1);
			OpenGL.OpenGL.glVertex3f((float)X, (float)Y, (float)Z);
		}
		
		public void DrawSea()
		{
			OpenGL.OpenGL.glColor4f(0, 0, 1, 0.5f);
			// Uses the undisplaced base point, so the sea surface lies at relative height 1, below
			// raised land and above lowered ground.
			OpenGL.OpenGL.glVertex3f((float)this.nX, (float)this.nY, (float)this.nZ);
		}
		
		public Node(double dX, double dY, double dZ)
		{
			InitNode();
			Init(dX, dY, dZ);
			// Height is the base length times 2 raised to Rand(0.2), so h below is that power of
			// two.
			H = nH * _sys.Power(2, GData.GData.Rand(0.2));
			double h = H / nH;
			
			if (h > 0.99 && h < 1.01)
			{
				this.cr = (float)(0.7 + GData.GData.Rand(0));
				this.cg = (float)(0.7 + GData.GData.Rand(0));
				this.cb = (float)(0.3 + GData.GData.Rand(0));
			}
			else
			{
				this.cr = (float)(0.5 + GData.GData.Rand(0.03));
				this.cg = (float)(0.5 + GData.GData.Rand(0.03));
				this.cb = (float)(0.5 + GData.GData.Rand(0.03));
			}
			
			X = nX * h;
			Y = nY * h;
			Z = nZ * h;
		}
		
		protected internal Node()
		{
			InitNode();
		}
		
		static Node()
		{
		}
	}
}
