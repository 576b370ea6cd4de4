/*
 * Draw statistics updated by Redrawing: current-frame count, last finished frame and largest frame
 * so far.
 */
namespace PData
{
    [PlanetStateDataAttribute]
    public class PData
    {

        public static System.UInt32 DrawCount;
        public static System.UInt32 LastDrawCount;
        public static System.UInt32 MaxDrawCount;
        public static int MaxSecLvl;

    }

    public class PlanetStateDataAttribute : System.Attribute
    {
        public PlanetStateDataAttribute()
        { }
    }
}
