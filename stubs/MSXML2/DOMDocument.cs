// Zastępstwo (stub) parsera COM MSXML2, którego ta maszyna nie ma. Zawiera tylko członków, których
// używa program: async, resolveExternals, loadXML i transformNode. Przekształcenie wykonuje
// System.Xml.Xsl; tekst wyniku jest taki jak z MSXML (deklaracja XML z kodowaniem UTF-16 dla
// wyjścia xml), a xsl:message terminate="yes" kończy przekształcenie wyjątkiem.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace MSXML2
{
    public class DOMDocument
    {
        XmlDocument document;
        string parseError = string.Empty;

        public bool async { get; set; } = true;

        public bool resolveExternals { get; set; } = true;

        /// <summary>
        /// Jak w MSXML błędny tekst nie rzuca wyjątku: zwraca false, a dokument zostaje pusty.
        /// </summary>
        public bool loadXML(string _xml)
        {
            XmlDocument doc = new XmlDocument();
            if (!resolveExternals)
                doc.XmlResolver = null;
            try
            {
                doc.LoadXml(_xml);
            }
            catch (XmlException ex)
            {
                document = null;
                parseError = ex.Message;
                return false;
            }
            document = doc;
            parseError = string.Empty;
            return true;
        }

        public string transformNode(object _stylesheet)
        {
            DOMDocument xsl = _stylesheet as DOMDocument;
            if (document == null || xsl == null || xsl.document == null)
            {
                throw new InvalidOperationException("Dokument nie został wczytany. " + parseError + (xsl == null ? string.Empty : xsl.parseError));
            }

            XslCompiledTransform xslt = new XslCompiledTransform();
            xslt.Load(xsl.document, new XsltSettings(false, true), null);

            // Jak MSXML przez COM: tekst xsl:message terminate="yes" staje się treścią wyjątku.
            XsltArgumentList arguments = new XsltArgumentList();
            string message = null;
            arguments.XsltMessageEncountered += (_sender, _args) => message = _args.Message;

            XmlWriterSettings settings = xslt.OutputSettings.Clone();
            StringBuilder result = new StringBuilder();
            try
            {
                using (XmlWriter writer = XmlWriter.Create(new StringWriter(result), settings))
                {
                    xslt.Transform(document, arguments, writer);
                }
            }
            catch (Exception ex) when (message != null)
            {
                throw new COMException(message, ex);
            }

            // MSXML podaje w deklaracji kodowanie łańcucha wynikowego wielkimi literami.
            return result.ToString().Replace("encoding=\"utf-16\"", "encoding=\"UTF-16\"");
        }
    }

    public class DOMDocumentClass : DOMDocument
    {
    }
}
