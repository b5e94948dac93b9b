/*
 * Specialises the generic KLA conversion for declaration files. Convert sets the EDKParser, the
 * Deklaracja root element, the Dekl field prefix and an empty resource prefix, then runs the base
 * conversion. MergeType sends both PIT4RK and PIT4RP to one PIT4R target transform. The field hook
 * adds a DeklRokDo element holding the year of the DeklDO value.
 */
using System;
using System.Xml;
using System.Text;
using System.Xml.Xsl;

namespace eDeklaracjeKlasyka
{
    //=================================
    internal class EDK2XML : KLA2XML
    {
        public EDK2XML()
        {            
        }

        //--------
        public override XmlDocument Convert(string _klaFSpec, string _xmlFSpec)
        {
            // All four settings must be assigned before base.Convert, which reads them to parse
            // the file and to build the resource codes.
            klaParser = new EDKParser();
            mainXMLTag = "Deklaracja";
            fieldPrefix = "Dekl";
            xslPrefix = string.Empty;
            return base.Convert(_klaFSpec, _xmlFSpec);
        }

        //-------
        protected override string MergeType(string _typStr)
        {
            if ((_typStr == "PIT4RK") || (_typStr == "PIT4RP"))
            {
                return "PIT4R";
            }
            else
            {
                return _typStr;
            }
        }

        //-----
        protected override void ConvertKLA2FlatKlaXML_ConvertLineDedicatedProps(string _tagName, string _tagValue, XmlDocument _xmlDoc, XmlNode _parentNode)
        {
            if (_tagName.ToUpper() == "DEKLDO")
            {
                //TAG Dekl.DO jest datą do
                int rJedn = Utils.ClarionDate2DateTime(System.Convert.ToInt32(_tagValue)).Year;
                
                // A non-numeric DeklDO value makes Convert.ToInt32 throw, which aborts the whole
                // conversion.
                XmlNode nn = _xmlDoc.CreateNode(XmlNodeType.Element, "DeklRokDo", string.Empty);
                nn.InnerText = rJedn.ToString();
                _parentNode.AppendChild(nn);
            }
        }
    }
    //=================================
}
