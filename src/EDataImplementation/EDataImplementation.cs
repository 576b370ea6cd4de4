namespace EData_implementation______
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    [EarthFactorySetupAttribute]
    public class EData_implementation______
    {
    }

    public class EarthFactorySetupAttribute : System.Attribute
    {
        public EarthFactorySetupAttribute()
        { }
    }
}
