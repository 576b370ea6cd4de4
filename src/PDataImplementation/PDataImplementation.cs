/*
 * Declares an empty class tagged with PlanetStateSetupAttribute, and that attribute.
 */
namespace PDataImplementation
{
    [PlanetStateSetupAttribute]
    public class PDataImplementation
    {
    }

    public class PlanetStateSetupAttribute : System.Attribute
    {
        public PlanetStateSetupAttribute()
        { }
    }
}
