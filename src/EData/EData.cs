/*
 * Builds the Earth planet from fixed sizes and five per-level creation objects, Lvl0 through Lvl4,
 * in that order.
 */
namespace EData
{
    [EarthFactoryAttribute]
    public class EData
    {

        public static PData.Planet GetNewEarth()
        {
            float r = 3000;
            float h = 2700;
            float extent = 3000;
            var items = default(PData.IPlanetCreationData[]);
            // Array.Resize on the null array allocates a new five-slot array.
            System.Array.Resize(ref items, 5);
            items[0] = new EDataImplementation.EarthLvl0();
            items[1] = new EDataImplementation.EarthLvl1();
            items[2] = new EDataImplementation.EarthLvl2();
            items[3] = new EDataImplementation.EarthLvl3();
            items[4] = new EDataImplementation.EarthLvl4();
            // h is 2700, so h > 0 selects h and extent is not used as the second argument.
            return new PData.Planet(r, h>0?h:extent, extent, items);
        }
    }

    public class EarthFactoryAttribute : System.Attribute
    {
        public EarthFactoryAttribute()
        { }
    }
}
