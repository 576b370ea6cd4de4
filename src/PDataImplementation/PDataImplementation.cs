namespace PData_implementation______
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    [PlanetStateSetupAttribute]
    public class PData_implementation______
    {
    }

    public class PlanetStateSetupAttribute : System.Attribute
    {
        public PlanetStateSetupAttribute()
        { }
    }
}
