/*
 * Reads the lines of a source file and picks out the form type, version number and identifier from
 * lines that start with fixed keys. Each value comes from the first line that matches its key.
 * Every other line goes to ParseLineDedicatedProps, which derived parsers can override to read
 * their own fields.
 */
using System;

namespace eDeklaracjeKlasyka
{
    class KLAParser : IKLAParser
    {
        /// <summary>
        /// Never assigned in this class, so unless a derived class sets it, it is null and the keys
        /// are the bare "Typ=" and "Wer=", because concatenating null adds nothing.
        /// </summary>
        protected string fieldPrefix;
        
        /// <summary>
        /// Łańcuch jakościowy dla typu pliku wpisany w sekcji Naglowek, np. "2CIT/CIT-6".
        /// </summary>
        public string typStr {get;set;}

        /// <summary>
        /// Stays 0 until a "Wer=" line is read.
        /// </summary>
        public int wersja {get;set;}

        /// <summary>
        /// Informacja o tym czy plik dotyczy firmy czy też nie - dotyczy plików JPK
        /// </summary>
        public bool czyFirma { get; set; }

        /// <summary>
        /// Identyfikator (NIP / PESEL / Wewnetrzny, ...) - dotyczy tylko e-deklaracji
        /// </summary>
        public string Identyfikator { get; set; }

        #region IKLAParser Members

        /// <summary>
        /// Reads only type and version. Because each check also requires the property to still be
        /// empty or 0, reusing an instance keeps the values it already found.
        /// </summary>
        public void ParseFileLines_TypeAndVersionOnly(string[] _klaLines)
        {
            string typSpec = fieldPrefix + "Typ=";
            int typLen = typSpec.Length;

            string verSpec = fieldPrefix + "Wer=";
            int verLen = verSpec.Length;

            foreach (string str in _klaLines)
            {
                // The length test requires at least one character after the key, so a bare "Typ="
                // line is skipped. The prefix comparison is case-sensitive.
                if (string.IsNullOrEmpty(this.typStr) && str.Length > typLen && str.Substring(0, typLen) == typSpec)
                {
                    // typ formularza
                    typStr = str.Substring(typLen);
                }
                else if (wersja == 0 && str.Length > verLen && str.Substring(0, verLen) == verSpec)
                {
                    string verStr = str.Substring(verLen);
                    // Text such as "Wer=2a" makes Convert.ToInt32 throw FormatException, which
                    // leaves the whole parse.
                    this.wersja = Convert.ToInt32(verStr);
                }
            }
        }
        
        public void ParseFileLines(string[] _klaLines)
        {
            bool idFound = false;
            
            string typSpec = fieldPrefix + "Typ=";
            int typLen = typSpec.Length;

            string verSpec = fieldPrefix + "Wer=";
            int verLen = verSpec.Length;
            
            foreach (string str in _klaLines)
            {
                if (string.IsNullOrEmpty(this.typStr) && str.Length > typLen && str.Substring(0, typLen) == typSpec)
                {
                    // typ formularza
                    typStr = str.Substring(typLen);
                }
                else if (wersja == 0 && str.Length > verLen && str.Substring(0, verLen) == verSpec)
                {
                    string verStr = str.Substring(verLen);
                    this.wersja = Convert.ToInt32(verStr);
                }
                else
                {
                    // The identifier key does not use fieldPrefix.
                    int idLen = "Identyfikator=".Length;
                    if (string.IsNullOrEmpty(this.Identyfikator) && str.Length > idLen && str.Substring(0, idLen) == "Identyfikator=")
                    {
                        Identyfikator = str.Substring(idLen);
                    }
                    else
                    {
                        // This also receives repeated "Typ=", "Wer=" and "Identyfikator=" lines
                        // once their values are set. The same idFound flag is passed by ref to
                        // every call, so an override can keep state from one line to the next.
                        ParseLineDedicatedProps(str, ref idFound);

                    }
                }
            }
        }

        /// <summary>
        /// Does nothing in this class, so ParseFileLines reads only type, version and identifier.
        /// </summary>
        protected virtual void ParseLineDedicatedProps(string _line, ref bool _flag)
        {

        }

        #endregion
    }
}
