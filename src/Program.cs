namespace Phone_Book
{
    internal static class ApplicationConfiguration
    {
        /// <summary>
        /// Empty body, so calling it sets nothing up.
        /// </summary>
        public static void Initialize()
        {
        }
    }
}
