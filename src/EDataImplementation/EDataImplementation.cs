/*
 * Declares an empty class tagged with EarthFactorySetupAttribute, and that attribute.
 */
namespace EDataImplementation
{
    [EarthFactorySetupAttribute]
    public class EDataImplementation
    {
    }

    public class EarthFactorySetupAttribute : System.Attribute
    {
        public EarthFactorySetupAttribute()
        { }
    }
}
