namespace __RunMode_implementation______
{
    /// <summary>
    /// Records how the program was started.
    /// </summary>
    public class __RunMode_implementation______
    {
        /// <summary>
        /// True when standard input is redirected, as when a development environment feeds it.
        /// </summary>
        public static bool InputRedirected;

        public static void cn()
        {
            InputRedirected = System.Console.IsInputRedirected;
        }
    }
}
