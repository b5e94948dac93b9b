/*
 * Checks a declaration file before sending by running an XSL stylesheet, stored as a resource,
 * over its XML through MSXML COM objects. The stylesheet is looked up by a key built from the
 * file's type and version. If no stylesheet exists, the check is skipped. The string the transform
 * returns is not used.
 */
namespace eDeklaracjeKlasyka
{
  using System.Xml;
  using MSXML2;

  class CheckXML
  {
    public CheckXML()
    {
    }

        public void CheckXMLBeforeSending(Plik _pd )
	{
	// For example, typStr "VAT" with wersja printing as 3 gives "VAT_3_CHK".
	string _key= string.Format("{0}_{1}_CHK", _pd.typStr, _pd.wersja.ToString());
	string _schema= Utils.GetResourceByCode( _key );
	if ( string.IsNullOrEmpty ( _schema))
		{
		return;
		}
	TransformXmlWithXsl_COM(_pd.xmlFSpec, _schema);

	}	  

	void TransformXmlWithXsl_COM(string _xmlFSpec, string _schema)
		{

		XmlDocument _xd = new XmlDocument();
		// With a null resolver, no external resources are fetched while the file loads.
		_xd.XmlResolver = null;
		_xd.Load(_xmlFSpec);

		// Only this exact UTF-8 declaration is rewritten, and any other form is left unchanged.
		string _xmlWin1250= _xd.InnerXml.Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", "<?xml version=\"1.0\" encoding=\"Windows-1250\"?>");


		DOMDocument _domXML= new DOMDocumentClass();
		_domXML.async = false;
		_domXML.resolveExternals = false;
		_domXML.loadXML( _xmlWin1250 );

		DOMDocument _domXSL= new DOMDocumentClass();
		_domXSL.async=false;
		_domXSL.loadXML(_schema);

		_domXML.transformNode(_domXSL);
		}
  }
}
