/*
 * Converts a line-based KLA text file into final XML through two XSLT resources. Convert first
 * reads only the type and version to find a preliminary K2O transform and a target transform. It
 * then flattens the lines into one XML document per section. The first document goes through both
 * transforms, and the intermediate _K2O file is saved next to the output. Each later section is
 * transformed with its own resources and appended under a Zalaczniki element. Subclasses must set
 * the four protected fields before calling Convert, and may override MergeType and the per-field
 * hook.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Text;

namespace eDeklaracjeKlasyka
{
    //========================
    internal class KLA2XML : IKLA2XML
    {
        /// <summary>
        /// Set by subclasses before Convert: the parser for type and version, the root element name
        /// of each flat document, the prefix of the type and version field names, and the prefix of
        /// resource codes.
        /// </summary>
        protected IKLAParser klaParser;
        protected string mainXMLTag;
        protected string fieldPrefix;
        protected string xslPrefix;

        //-------
        public KLA2XML()
        {
        }

        //--------
        public virtual XmlDocument Convert(string _klaFSpec, string _xmlFSpec)
        {
            // The file is read as code page 1250. The same lines are parsed twice: first for type
            // and version only, then fully into XML.
            string[] fileLines = File.ReadAllLines(_klaFSpec, Encoding.GetEncoding(1250));
            klaParser.ParseFileLines_TypeAndVersionOnly(fileLines);

            string resourceCode;

            // For example, with an empty xslPrefix, type VAT7 and version 17, the preliminary
            // resource code is VAT7_17_K2O.
            resourceCode = string.Format("{0}{1}_{2}_K2O",
                            xslPrefix,
                            klaParser.typStr,
                            klaParser.wersja.ToString()
                            );
            string k2oResXSLT = Utils.GetResourceByCode(resourceCode);

            // Both resources are looked up before any conversion or file writing, so a missing
            // transform fails without leaving output files behind.
            if (string.IsNullOrEmpty(k2oResXSLT))
            {
                throw new Exception(string.Format("W zasobach brak pliku ze schemą do wstępnego przekształcenia ({0}).", resourceCode));
            }

            // Only the target transform uses the merged type, so several source types can share
            // one target; in EDK2XML, PIT4RK gives PIT4R_17 while its K2O code stays
            // PIT4RK_17_K2O.
            string mergedType = MergeType(klaParser.typStr);
            resourceCode = string.Format("{0}{1}_{2}",
                            xslPrefix,
                            mergedType,
                            klaParser.wersja.ToString()
                            );
            string targetResXSLT = Utils.GetResourceByCode(resourceCode);
            if (string.IsNullOrEmpty(targetResXSLT))
            {
                throw new Exception(string.Format("W zasobach brak pliku ze schemą do docelowego przekształcenia ({0}).", resourceCode));
            }

            // Element 0 is the main section; any further elements come from [Zalacznik lines in
            // the file.
            List<PodmiotOperacji> pol = ConvertKLA2FlatKlaXML(fileLines);
            
            //--------
            XmlDocument transKXml = Utils.TransformXmlWithXsl_COM(pol[0].xmlDoc.InnerXml, k2oResXSLT, false);
                        
            // For an output named out.xml, the intermediate file is out_K2O.XML in the same
            // folder.
            string k2oXmlSpec = Path.Combine(
                                        Path.GetDirectoryName(_xmlFSpec),
                                        Path.GetFileNameWithoutExtension(_xmlFSpec) + "_K2O.XML"
                                        );
            transKXml.Save(k2oXmlSpec);
            
            XmlDocument trans = Utils.TransformXmlWithXsl_COM(transKXml.InnerXml, targetResXSLT, true);
                        
            //--------
            if (pol.Count > 1)
            {
                // XPath needs a prefix bound to the document's default namespace, because
                // unprefixed XPath names match only elements in no namespace.
                XmlNamespaceManager nsm = new XmlNamespaceManager(trans.NameTable);                
                nsm.AddNamespace("ns", trans.DocumentElement.NamespaceURI);

                XmlNode zalacznikiNode = trans.SelectSingleNode("ns:Deklaracja/Zalaczniki", nsm);
                // If the output has no Zalaczniki element, a new one is created in no namespace;
                // it joins the tree only when appended after the loop.
                if (zalacznikiNode == null)
                {
                    zalacznikiNode = trans.CreateNode(XmlNodeType.Element, "Zalaczniki", string.Empty);
                }
                
                int zidx = 0;
                foreach (PodmiotOperacji p in pol)
                {
                    // Index 0 is the main section, which was already transformed above, so only
                    // attachments are processed here.
                    if (zidx > 0)
                    {
                        // Attachment codes use the section's own unmerged type and a two-digit
                        // version. For example, type PIT8AR version 1 with an empty prefix gives
                        // PIT8AR_01_K2O.
                        resourceCode = string.Format("{0}{1}_{2}_K2O",
                            xslPrefix,
                            p.typStr,
                            p.wersja.ToString("00")
                            );

                        string zal_k2oResXSLT = Utils.GetResourceByCode(resourceCode);
                        if (string.IsNullOrEmpty(zal_k2oResXSLT))
                        {
                            throw new Exception(string.Format("W zasobach brak pliku ze schemą do wstępnego przekształcenia załącznika ({0}).", resourceCode));
                        }

                        resourceCode = string.Format("{0}{1}_{2}",
                            xslPrefix,
                            p.typStr,
                            p.wersja.ToString("00")
                            );
                        string zal_targetResXSLTText = Utils.GetResourceByCode(resourceCode);
                        if (string.IsNullOrEmpty(zal_targetResXSLTText))
                        {
                            throw new Exception(string.Format("W zasobach brak pliku ze schemą do docelowego przekształcenia załącznika ({0}).", resourceCode));
                        }
                        
                        //--------
                        XmlDocument zal_transKXml = Utils.TransformXmlWithXsl_COM(p.xmlDoc.InnerXml, zal_k2oResXSLT, false);

                        // For example, for out.xml with an empty prefix, the section at index 1 of
                        // type PIT8AR is saved as out_PIT8AR_001_K2O.XML.
                        string zal_k2oXmlSpec = Path.Combine(
                                                    Path.GetDirectoryName(_xmlFSpec),
                                                    string.Format("{0}{1}_{2}_{3}_K2O.XML", xslPrefix, Path.GetFileNameWithoutExtension(_xmlFSpec), p.typStr, zidx.ToString("000"))
                                                    );
                        zal_transKXml.Save(zal_k2oXmlSpec);

                        XmlDocument zal_trans = Utils.TransformXmlWithXsl_COM(zal_transKXml.InnerXml, zal_targetResXSLTText, true);
                        // ImportNode copies the attachment root into the main document, which
                        // AppendChild requires because nodes cannot move between documents.
                        XmlNode zalNode = trans.ImportNode(zal_trans.DocumentElement, true);
                        
                        zalacznikiNode.AppendChild(zalNode);
                    }
                    zidx++;
                }
                
                // Appending an existing Zalaczniki element moves it to the last position under the
                // root.
                trans.DocumentElement.AppendChild(zalacznikiNode);
            }
            //--------

            trans.PreserveWhitespace = true;
            // With PreserveWhitespace set, Save writes existing whitespace as it is and does not
            // re-indent the document.
            trans.Save(_xmlFSpec);

            return trans;
        }
        
        //-------
        protected virtual string MergeType(string _typStr)
        {
            // The default keeps the type unchanged; overrides may map several types onto one
            // target transform.
            return _typStr;
        }

        //--------
        private List<PodmiotOperacji> ConvertKLA2FlatKlaXML(string[] _klaContentLines)
        {
            // Builds one flat XML document per section. A line starting [Zalacznik
            // (case-insensitive, followed by more text) closes the current document with the type
            // and version seen so far and starts a new one. Begin: and End: lines open and close
            // nested elements, and name=value lines become elements. The last document is added
            // after the loop, so the list always has at least one entry.
            List<PodmiotOperacji> podmiotOperacjaList = new List<PodmiotOperacji>();

            XmlDocument xmlDoc = NewXmlDoc();
            XmlNode rootNode = xmlDoc.DocumentElement;

            // These defaults are used when a section has no type or version field; values found
            // earlier carry over into later sections because they are not reset.
            string typStr = "?";
            int wersja = 0;

            // A stack of open elements indexed by depth, with the root at 0. It has room for seven
            // nested Begin: levels; an eighth throws IndexOutOfRangeException.
            XmlNode[] parentNode = new XmlNode[8];
            int depth = 0;
            parentNode[depth] = rootNode;
            XmlNode curParentNode = null;
            string fieldPrefixUpper = fieldPrefix.ToUpper();

            foreach (string l in _klaContentLines)
            {
                // For example, "[Zalacznik 1]" matches, but "[Zalacznik " alone does not, because
                // the line must be longer than the prefix.
                if (l.Length > "[Zalacznik ".Length && l.Substring(0, "[Zalacznik ".Length).ToUpper() == "[ZALACZNIK ")
                {
                    //teraz nowe podmiot\operacja
                    podmiotOperacjaList.Add(new PodmiotOperacji(xmlDoc, typStr, wersja));
                    xmlDoc = NewXmlDoc();
                    rootNode = xmlDoc.DocumentElement;
                    parentNode[0] = rootNode;
                }
                
                // Lines shorter than two characters and lines starting with [ or = are skipped, so
                // the [Zalacznik line itself adds no element.
                if (l.Length >= 2 && !(l.Substring(0, 1) == "[" || l.Substring(0, 1) == "="))
                {
                    int idx;
                    // Begin: and End: are recognised only at the very start of a line.
                    idx = l.IndexOf("Begin:");
                    if (idx == 0)
                    {
                        depth++;
                        string beginTag = l.Substring(idx + ("Begin:").Length);
                        curParentNode = xmlDoc.CreateNode(XmlNodeType.Element, beginTag, string.Empty);
                        curParentNode.InnerText = string.Empty; //dzięki temu pusty tag zapisywany jest jako para znaczników otwierającego i zamykającego
                        XmlNode curTagParentNode = parentNode[depth - 1];
                        curTagParentNode.AppendChild(curParentNode);
                        parentNode[depth] = curParentNode;
                    }
                    else
                    {
                        idx = l.IndexOf("End:");
                        if (idx == 0)
                        {
                            // After End:, the current parent becomes the enclosing element, or
                            // null at depth 0 so later fields go to the root. An End: with no open
                            // Begin: makes depth -1 and throws on the array access.
                            depth--;
                            if (depth == 0)
                            {
                                curParentNode = null;
                            }
                            else
                            {
                                curParentNode = parentNode[depth];
                            }
                        }
                        else
                        {
                            idx = l.IndexOf("=");
                            if (idx >= 0)
                            {
                                // Empty names and names containing a dot or an asterisk are
                                // skipped. The value is everything after the first =, trimmed, and
                                // is empty when = ends the line.
                                string tagName = l.Substring(0, idx).Trim();
                                if (!string.IsNullOrEmpty(tagName) && tagName.IndexOf(".") < 0 && tagName.IndexOf("*") < 0)
                                {
                                    string tagValue = string.Empty;
                                    if (idx < l.Length - 1)
                                    {
                                        tagValue = l.Substring(idx + 1).Trim();
                                    }

                                    // Names are matched case-insensitively. For example, with
                                    // prefix Dekl, DeklTyp=VAT7 sets the type and DeklWer=17 the
                                    // version, and a non-numeric version throws; both are still
                                    // written as elements below.
                                    if (tagName.ToUpper() == fieldPrefixUpper + "TYP")
                                    {
                                       typStr = tagValue;
                                    }
                                    else if (tagName.ToUpper() == fieldPrefixUpper + "WER")
                                    {
                                        wersja = System.Convert.ToInt32(tagValue);
                                    }
                                    else
                                    {
                                        // Every other field goes through the subclass hook, which
                                        // may add extra elements to the root before this field's
                                        // own element is appended.
                                        ConvertKLA2FlatKlaXML_ConvertLineDedicatedProps(tagName, tagValue, xmlDoc, rootNode);
                                    }

                                    XmlNode nn = xmlDoc.CreateNode(XmlNodeType.Element, tagName, string.Empty);
                                    nn.InnerText = tagValue;
                                    // Fields outside any Begin:/End: block go directly under the
                                    // root.
                                    if (curParentNode == null)
                                    {
                                        rootNode.AppendChild(nn);
                                    }
                                    else
                                    {
                                        curParentNode.AppendChild(nn);
                                    }
                                }
                            }
                        }
                    }

                }
            }

            //--------
            podmiotOperacjaList.Add(new PodmiotOperacji(xmlDoc, typStr, wersja));
            //--------            

            return podmiotOperacjaList;
        }

        //-------
        protected virtual void ConvertKLA2FlatKlaXML_ConvertLineDedicatedProps(string _tagName, string _tagValue, XmlDocument _xmlDoc, XmlNode _parentNode)
        {
        }
        
        //------
        private XmlDocument NewXmlDoc()
        {
            // Each section document starts with a windows-1250 XML declaration and an empty root
            // named by mainXMLTag.
            XmlDocument newXmlDoc = new XmlDocument();
            string versionOfTheXML = "version='1.0' encoding='windows-1250'";
            XmlProcessingInstruction xmlDeclaration = newXmlDoc.CreateProcessingInstruction("xml", versionOfTheXML);
            newXmlDoc.AppendChild(xmlDeclaration);
            XmlNode decNode = newXmlDoc.CreateElement(mainXMLTag);
            newXmlDoc.AppendChild(decNode);
            return newXmlDoc;
        }

        //--------        
        private XmlDocument TransformXmlWithXsl_Framework(XmlDocument _srcXmlDoc, string _schemaFSpec)
        {
            StringBuilder transXml = new StringBuilder();
            StringWriter transW = new StringWriter(transXml);

            XslCompiledTransform xslt = new XslCompiledTransform();
            XsltSettings xsltSetting = new XsltSettings();
            xsltSetting.EnableScript = true;

            xslt.Load(_schemaFSpec, xsltSetting, null);
            XmlNodeReader reader = new XmlNodeReader(_srcXmlDoc);
            xslt.Transform(reader, null, transW);

            string xmlString = transXml.ToString();

            XmlDocument newDoc = new XmlDocument();
            newDoc.LoadXml(xmlString);
            return newDoc;
        }        
    }
    //========================
}
