/*
 * Configures the generic conversion for JPK files. It sets JPKParser, a JPK root element, the JPK
 * field prefix and a JPK_ prefix on every resource code, then runs the base conversion.
 */
using System;
using System.Xml;
using System.Text;
using System.Xml.Xsl;

namespace eDeklaracjeKlasyka
{
    //=================================
    internal class JPK2XML : KLA2XML
    {
        public JPK2XML()
        {            
        }

        //--------
        public override XmlDocument Convert(string _klaFSpec, string _xmlFSpec)
        {
            klaParser = new JPKParser();
            mainXMLTag = "JPK";
            fieldPrefix = "JPK";
            xslPrefix = "JPK_";
            return base.Convert(_klaFSpec, _xmlFSpec);
        }               
    }
    //=================================
}
