/*
 * Maps a JPK symbol, given with or without its "JPK" prefix, to the matching TypJPK value.
 */
namespace eDeklaracjeKlasyka
{
    public static class TypJPKUtils
    {
        public static TypJPK Symbol2Typ(string _symbol)
        {
            // Matching is exact and case-sensitive, so "vat" or null falls through to the default.
            switch (_symbol)
            {
                case "JPKKR":
                case "KR":
                    return TypJPK.JPK_KR;

                case "JPKFA":
                case "FA":
                    return TypJPK.JPK_FA;

                case "JPKMAG":
                case "MAG":
                    return TypJPK.JPK_MAG;

                case "JPKVAT":
                case "VAT":
                    return TypJPK.JPK_VAT;

                case "JPKWB":
                case "WB":
                    return TypJPK.JPK_WB;

                // Any symbol that is not recognised maps to Brak rather than throwing.
                default:
                    return TypJPK.Brak;
            }
        }
    }
}
