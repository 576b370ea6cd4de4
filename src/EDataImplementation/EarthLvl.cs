namespace EDataImplementation
{
    // The Earth's detail levels: a triangle of level i is split while the eye is nearer than
    // level i's distance. Each level halves the triangles' size and its distance.

    public class EarthLvl0 : PData.IPlanetCreationData
    {
        public double LoadDistanse() => 40000;
    }

    public class EarthLvl1 : PData.IPlanetCreationData
    {
        public double LoadDistanse() => 20000;
    }

    public class EarthLvl2 : PData.IPlanetCreationData
    {
        public double LoadDistanse() => 10000;
    }

    public class EarthLvl3 : PData.IPlanetCreationData
    {
        public double LoadDistanse() => 5000;
    }

    public class EarthLvl4 : PData.IPlanetCreationData
    {
        public double LoadDistanse() => 2500;
    }
}
