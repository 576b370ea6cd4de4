/*
 * Generates the random spherical terrain that GraphField draws and holds the static camera values
 * it reads. World.SetUp scatters raised and sunken centres on a 200 by 101 grid and blends them
 * into a radius per cell. It then colours each cell, evens out the two pole rows and turns each
 * cell into a point on a sphere in World.HMap.
 */
using System;
using System.Windows.Forms;
using GData;
using OpenGL;
using PABCSystem;

namespace Data
{
  public struct Point3i 
  {
    public int X;
    public int Y;
    public int Z;
    public void VoidInitPoint3i()
    {
    }
    public Point3i(int X,int Y,int Z)
    {
      this.X=X;
      this.Y=Y;
      this.Z=Z;
    }
  }
  public struct HPoint
  {
    public double X;
    public double Y;
    public double Z;
    public double cr;
    public double cg;
    public double cb;
    public void VoidInitHPoint()
    {
    }
    public HPoint(double X, double Y, double Z, double cr, double cg, double cb)
    {
      this.X = X;
      this.Y = Y;
      this.Z = Z;
      this.cr = cr;
      this.cg = cg;
      this.cb = cb;
    }
  }
  public struct Camera
  {
    public static double X = 0;
    public static double Y = 0;
    public static double Z = 0;
    public static double dx = 0;
    public static double dy = 0;
    public static double dz = 0;
    public static float RotX = 0;
    public static float RotY = 0;
    public static float drx = 0;
    public static float dry = 0;
    public static float Scale = 5000;
    public static bool Fix = true;
  }
  public struct World
  {
    public static double[,] LMap;
    public static HPoint[,] HMap;
    public const int HMapW = 200;
    public const int HMapH = 100;
    public static void SetUp()
    {

      // The array has HMapH + 1 rows so that both poles get a row; it is published to World.HMap
      // at once and filled in place afterwards.
      HPoint[,] HMap = new HPoint[HMapW, HMapH + 1];
      for (int x = 0; x < HMapW; ++x)
        for (int y = 0; y < HMapH + 1; ++y)
          HMap[x, y].VoidInitHPoint();
      World.HMap = HMap;
      // The count starts at 50 and grows by one for each nonzero Random(30), stopping at the first
      // zero.
      int n = 50;  //Количестно центров
      while(PABCSystem.PABCSystem.Random(30)>0)++n;

      Point3i[] CPoints = new Point3i[n];
      for (int i = 0; i < n; ++i)
        CPoints[i].VoidInitPoint3i();
      for (int i = 0; i < n; ++i)
      {
        // r chooses the kind of centre: below 50 a peak (60..150), 50..749 a rise (6..59),
        // 750..849 a dip (-30..-149), and 850 or more a deep hollow (-150..-1500).
        int r=PABCSystem.PABCSystem.Random(1000), z;
        switch (r)
        {
          case <50: z = PABCSystem.PABCSystem.Random(60, 150);
            break;
          case >=50 and <750: z = PABCSystem.PABCSystem.Random(6, 59);
            break;
          case >=750 and <850: z = -PABCSystem.PABCSystem.Random(30, 149);
            break;
          case >=850: z = -PABCSystem.PABCSystem.Random(150, 1500);
            break;
          default: z = 0;
            break;
        }
        CPoints[i] = new Point3i(PABCSystem.PABCSystem.Random(HMapW), PABCSystem.PABCSystem.Random(HMapH + 1), z);

      }
      // The step is π/100 per cell, so the 200 columns span a full turn of longitude and the 100
      // row steps run from pole to pole.
      double a = Math.PI / 100, b = Math.PI / 100;
      for (int x = 0; x < HMapW; ++x)
        for (int y = 0; y < HMapH + 1; ++y)
        {
          double z = 0;
          double d = 1;
          for (int i = 0; i < CPoints.Length; ++i)
          {
            // A centre counts only where both cosines are non-negative: within 50 rows, and within
            // 50 columns, which by the 200-column period also covers offsets over 150 and so wraps
            // across the seam.
            double h = PABCSystem.PABCSystem.Cos((CPoints[i].X - x) * a);
            if (h < 0) continue;
            double v = PABCSystem.PABCSystem.Cos((CPoints[i].Y - y) * b);        
            if (v < 0) continue;
            // The tenth power keeps each bump narrow: 10 columns away r ≈ 0.951^10 ≈ 0.605, and 25
            // columns away r ≈ 0.031.
            double r = PABCSystem.PABCSystem.Power(h*v, 10);
            z += CPoints[i].Z * r;
            d += PABCSystem.PABCSystem.Abs(r);
          }
          // d starts at 1, so the sum never divides by zero and sparse areas stay near the base
          // radius. A height-100 centre right on the cell gives 100 / 2 = 50, so the radius is
          // 1050.
          z /= (PABCSystem.PABCSystem.Power(d, 1));
          z += 1000;
          if (z < 100) z = 100;
          int zInt = PABCSystem.PABCSystem.Round(z);
          double red,geen,blue;
          // Radii 100..999 are blue, darker with depth as m rises from 0 to almost 1; 1000..1009
          // form a fixed light band, and 1010 and above are grey.
          switch (zInt)
          {
            case int when zInt>=100 && zInt<=999:
              double m=PABCSystem.PABCSystem.Power((z-100)/(1000-100),1);
              red =(0.05 + GData.GData.Rand(0.03))*m;
              geen=(0.05 + GData.GData.Rand(0.03))*m;
              blue =(0.60 + GData.GData.Rand(0.03))*m ;
              break;
            case int when zInt>=1000 && zInt<=1009:
              red =0.7;
              geen=0.7;
              blue =0.3 ;
              break;
            case int when zInt>=1010 && zInt<=int.MaxValue:
              red =0.5 + GData.GData.Rand(0.03);
              geen=0.5 + GData.GData.Rand(0.03);
              blue =0.5 + GData.GData.Rand(0.03);
              break;
            default:
              red = 0;
              geen = 0;
              blue = 0;
              break;


          }

          // The radius is held in X until the spherical conversion below.
          HMap[x, y].X = z;
          HMap[x, y].cr = red;
          HMap[x, y].cg = geen;
          HMap[x, y].cb = blue;

        }
      // All points of row 0 or row HMapH meet at one pole, so each pole row gets its average
      // radius.
      double zx;
      zx = 0;
      for (int i = 0; i < HMapW; ++i)
        zx += HMap[i, 0].X;
      zx = zx / (double)HMapW;
      for (int i = 0; i < HMapW; ++i)
        HMap[i, 0].X = zx;
      zx = 0;
      for (int i = 0; i < HMapW; ++i)
        zx += HMap[i, HMapH].X;
      zx = zx / (double)HMapW;
      for (int i = 0; i < HMapW; ++i)
        HMap[i, HMapH].X = zx;
      for (int x = 0; x < HMapW; ++x)
        for (int y = 0; y < HMapH + 1; ++y)
        {
          // The radius R becomes X = R sinθ sinφ, Y = R cosθ, Z = R sinθ cosφ, with row 0 at +Y.
          // For example, x = 50, y = 50 gives (R, 0, 0).
          HMap[x, y] = new HPoint(
          HMap[x, y].X * PABCSystem.PABCSystem.Sin(y * b) * PABCSystem.PABCSystem.Sin(x * a),
          HMap[x, y].X * PABCSystem.PABCSystem.Cos(y * b),
          HMap[x, y].X * PABCSystem.PABCSystem.Sin(y * b) * PABCSystem.PABCSystem.Cos(x * a),
          HMap[x, y].cr,
          HMap[x, y].cg,
          HMap[x, y].cb
            );
        }

    }
  }
}
