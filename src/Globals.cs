using System.Collections.Generic;

public static class Globals
{
    /// <summary>
    /// Gateway base addresses, which Config falls back on when the settings give none; the
    /// runtime values used for sending live in SerwisEDeklaracji and SerwisJPK below.
    /// </summary>
    public const string HTTPS_EDEKLARACJE_SERVICE_ADDRESS = "https://bramka.e-deklaracje.mf.gov.pl/";
    public const string HTTPS_JPK_SERVICE_ADDRESS = "https://e-dokumenty.mf.gov.pl/";
    /// <summary>
    /// Folder names for working, sent and receipt files; changing them moves where files are looked
    /// up.
    /// </summary>
    public const string XML_JPK_SENDWORK_FOLDERNAME = "JPK - Wysylanie";
    public const string XML_SENT_FOLDERNAME = "Wyslane";
    public const string XML_UPOERR_FOLDERNAME = "UPO - Bledy";
    public const string XML_UPOOK_FOLDERNAME = "UPO - OK";
    public const string XML_UPOARC_FOLDERNAME = "UPO - Archiwum";
    public const string ERRORS_FOLDERNAME = "Bledy";
    public const string LOG_FOLDERNAME = "Log";
    public const string LOG_FILENAME = "EDeclaration.log";
    //--- JPK
    public const string JPK_FILE_PREFIX = "CDNJPK_";
    /// <summary>
    /// Temporary JPK files gathered here for later deletion; shared by all callers as a static
    /// list.
    /// </summary>
    public static List<string> jpkTempFilesToDelete = new List<string>();
    public static string Firma;
    public static int Timer;
    public static string SerwisEDeklaracji;
    public static string SerwisJPK;
    public static bool zalogowany = false;
    public static eDeklaracjeKlasyka.TypDokumentow OknoStartowe;
    public static eDeklaracjeKlasyka.SposobWysylaniaPlikowJPK WysylajPlikiJPK;
}
