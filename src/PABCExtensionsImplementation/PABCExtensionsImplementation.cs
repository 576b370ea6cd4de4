namespace PABCExtensions_implementation______
{
    /// <summary>
    /// Set-up of the runtime's extensions; this program calls none of them.
    /// </summary>
    public class PABCExtensions_implementation______
    {
        public static void cm()
        {

        }
    }
}
