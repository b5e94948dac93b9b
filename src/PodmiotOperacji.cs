/*
 * Holds an XML document together with a type string and a version number, assigned once in the
 * constructor and exposed as public fields.
 */
using System.Xml;

namespace eDeklaracjeKlasyka
{
    internal class PodmiotOperacji
    {
        public XmlDocument xmlDoc;
        public string typStr;
        public int wersja;
        public PodmiotOperacji(XmlDocument _xmlDoc, string _typStr, int _wersja)
        {
            xmlDoc = _xmlDoc;
            typStr = _typStr;
            wersja = _wersja;
        }
    }
}
