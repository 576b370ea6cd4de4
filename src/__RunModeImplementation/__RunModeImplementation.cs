namespace __RunModeImplementation
{
    /// <summary>
    /// Records how the program was started.
    /// </summary>
    public class __RunModeImplementation
    {
        /// <summary>
        /// True when standard input is redirected, as when a development environment feeds it.
        /// </summary>
        public static bool InputRedirected;

        public static void RecordRunMode()
        {
            InputRedirected = System.Console.IsInputRedirected;
        }
    }
}
