/*
 * Each planet level supplies a load distance through LoadDistanse.
 */
namespace PData
{
    public interface IPlanetCreationData
    {
        double LoadDistanse();
    }
}
