/*
 * Reads JPK-specific values from single lines: an exact "Cel=K" line marks a correction, and lines
 * starting with the "JPK" prefix set in the constructor give the period start, period end and
 * currency.
 */
using System;

namespace eDeklaracjeKlasyka
{
    /// <summary>
    /// Parser pliku JPK: typ i wersja z linii "JPKTyp=" i "JPKWer=", okres z "JPKOd=" i "JPKDo=",
    /// waluta z "JPKWaluta=", korekta z "Cel=K".
    /// </summary>
    class JPKParser : KLAParser, IKLAParser
    {
        public bool czyKorekta = false;
        public DateTime Od = DateTime.MinValue;
        public DateTime Do = DateTime.MinValue;
        public string Waluta = string.Empty;

        public JPKParser()
        {
            fieldPrefix = "JPK";
        }

        protected override void ParseLineDedicatedProps(string _line, ref bool _flag)
        {
            // Compared as a whole line, without the prefix, so "Cel=K" followed by a space would
            // not match.
            if (_line == "Cel=K")
            {
                czyKorekta = true;
            }
            else if (Od == DateTime.MinValue && _line.StartsWith(fieldPrefix + "Od="))
            {
                // DateTime.MinValue means unset, so only the first "JPKOd=" line counts and later
                // ones are skipped.
                Od = Utils.Str2DT(_line.Substring((fieldPrefix + "Od=").Length));
            }
            else if (Do == DateTime.MinValue && _line.StartsWith(fieldPrefix + "Do="))
            {
                Do = Utils.Str2DT(_line.Substring((fieldPrefix + "Do=").Length));
            }
            else if (string.IsNullOrEmpty(Waluta) && _line.StartsWith(fieldPrefix + "Waluta="))
            {
                // An empty Waluta means unset, so the first "JPKWaluta=" line wins, and its
                // remainder is kept untrimmed.
                Waluta = _line.Substring((fieldPrefix + "Waluta=").Length);
            }
        }
    }
}
