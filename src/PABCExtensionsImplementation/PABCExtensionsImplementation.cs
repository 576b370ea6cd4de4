namespace PABCExtensionsImplementation
{
    /// <summary>
    /// Set-up of the runtime's extensions; this program calls none of them.
    /// </summary>
    public class PABCExtensionsImplementation
    {
        public static void Initialize()
        {

        }
    }
}
