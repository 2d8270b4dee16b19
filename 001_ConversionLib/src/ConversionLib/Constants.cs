/*
 * Holds fixed values; FlatResponse falls back to ALUMINUM_ORGCD when a file name yields no numeric
 * code.
 */
namespace ConversionLib
{
    public class Constants
    {
        public Constants()
        {
        }

        public static readonly string ALUMINUM_FNAME = "OAFP.FTIMPLMN";
        public static readonly string ALUMINUM_ORGCD = "0006";
        public static readonly string ALUMINUM_ORGTITLE = "ΑΛΟΥΜΙΝΙΟ";
    }
}
