namespace Big
{
    /// <summary>
    /// Text of big numbers for labels.
    /// </summary>
    public static class BigString
    {
        public static string ToString(BigDouble value, int decimals = 0)
        {
            return value.ToString(decimals);
        }
    }
}
