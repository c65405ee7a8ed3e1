// Stand-in for the outside ValvaRel_Libs library: text to number.
namespace ValvaRel_Libs
{
    public static class Ultility
    {
        public static int ToInt(string text, int defaultValue)
        {
            int value;
            return int.TryParse(text, out value) ? value : defaultValue;
        }
    }
}
