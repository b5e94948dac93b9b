/*
 * Declares a file-status enum in the global namespace and three contracts: a host exposing a Form,
 * a conversion taking two file paths and returning an XmlDocument, and a parser filled from an
 * array of text lines.
 */
using System;
using System.Windows.Forms;
using System.Xml;

public enum StatusPliku
{
    DoWyslania = 0,
    Wyslane = 1,
    UPOBlad = 2,
    UPOOK = 3,
    UPOArc = 4
}

namespace eDeklaracjeKlasyka
{
    public interface IFrameForm
    {
        Form FrameForm { get; }
        void EnableFrame();
    }

    internal interface IKLA2XML
    {
        XmlDocument Convert(string _klaFSpec, string _xmlFSpec);
    }

    internal interface IKLAParser
    {
        string typStr { get; set; }
        int wersja { get; set; }
        bool czyFirma { get; set; }
        string Identyfikator { get; set; }
        void ParseFileLines_TypeAndVersionOnly(string[] _edkLines);
        void ParseFileLines(string[] _edkLines);
    }
}
