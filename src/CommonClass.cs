namespace FPClient
{
    public static class CommonClass
    {
        public static bool Registerd;

        public static class Parsing
        {
            /// <summary>
            /// The whole number that the text holds, 0 where it holds none.
            /// </summary>
            public static int StrToInt(string text)
            {
                int value;
                int.TryParse(text, out value);
                return value;
            }
        }
    }
}
