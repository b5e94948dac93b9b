/*
 * Static helpers for date and number formatting, opening files, resources, temporary files, XSLT
 * transformation through MSXML COM, and logging. AddLogEntry is the logging hub: it adds a
 * coloured node to a TreeView, marks the parent for warnings and errors, and appends the same text
 * to a per-day log file under Globals.Firma in the current working directory. UsunPlik logs
 * through it. Temporary paths from GetTempFileSpec are registered in Globals.jpkTempFilesToDelete,
 * which DeleteTempFiles walks later.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml;
using MSXML2;

namespace eDeklaracjeKlasyka
{
    public static class Utils
    {
        /// <summary>
        /// Public mutable fields: KolorInformacji returns them, and AddLogEntry compares a parent's
        /// colour against the error colour, so changing them changes both.
        /// </summary>
        public static Color KOLOR_INFORMACJI_INFO = Color.Green;
        public static Color KOLOR_INFORMACJI_WARNING = Color.Brown;
        public static Color KOLOR_INFORMACJI_ERROR = Color.Red;
        public static Color KOLOR_INFORMACJI_DEFAULT = Color.Black;

        /// <summary>
        /// Builds the text part by part: the date as year-MM-dd, the time as HH:mm:ss with an
        /// optional .fff, joined by one space when both are present. Milliseconds are ignored
        /// without the time, and with neither flag the result is empty.
        /// </summary>
        public static string DT2Str(DateTime _dt, bool _addDate, bool _addTime, bool _addMiliseconds)
        {
            string result = string.Empty;
            if (_addDate)
            {
                result += string.Format("{0}-{1}-{2}", _dt.Year, _dt.Month.ToString("00"), _dt.Day.ToString("00"));
            }
            if (_addTime)
            {
                string timeStr = string.Format("{0}:{1}:{2}", _dt.Hour.ToString("00"), _dt.Minute.ToString("00"), _dt.Second.ToString("00"));
                if (_addMiliseconds)
                {
                    timeStr += string.Format(".{0}", _dt.Millisecond.ToString("000"));
                }
                if (string.IsNullOrEmpty(result))
                {
                    result = timeStr;
                }
                else
                {
                    result = result + " " + timeStr;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads yyyy-MM-dd, with any single character as separator, or yyyyMMdd when _separators
        /// is false. Text shorter than 10 or 8 characters returns DateTime.MinValue, and longer
        /// text is read only up to the day. The month is read at index 5 or 4 and the day at index
        /// 8 or 6. Non-digits throw FormatException, and an impossible date throws from the
        /// DateTime constructor.
        /// </summary>
        public static DateTime Str2DT(string _dtStr, bool _separators = true)
        {
            DateTime result = DateTime.MinValue;
            if ((_separators == true && _dtStr.Length < 10) ||
                (_separators == false && _dtStr.Length < 8))
            {
                return result;
            }
            int correctorIndex = 0;
            int rok = Convert.ToInt32(_dtStr.Substring(0, 4));
            if (_separators == true)
                correctorIndex++;
            string miesiacStr = _dtStr.Substring(4 + correctorIndex, 2);
            int miesiac = 0;
            if (miesiacStr.Substring(0, 1) == "0")
            {
                miesiac = Convert.ToInt32(miesiacStr.Substring(1));
            }
            else
            {
                miesiac = Convert.ToInt32(miesiacStr);
            }

            if (_separators == true)
                correctorIndex++;
            string dzienStr = _dtStr.Substring(6 + correctorIndex, 2);
            int dzien = 0;
            if (dzienStr.Substring(0, 1) == "0")
            {
                dzien = Convert.ToInt32(dzienStr.Substring(1));
            }
            else
            {
                dzien = Convert.ToInt32(dzienStr);
            }

            result = new DateTime(rok, miesiac, dzien);
            return result;
        }

        public static DateTime ClarionDate2DateTime(int _clarionDate)
        {
            // Counts days from the base date in the code: an input of 4 returns that base date
            // itself, 5 returns the next day, and smaller inputs go back before it.
            DateTime result = new DateTime(1801, 1, 1).AddDays(_clarionDate - 4);
            return result;
        }

        /// <summary>
        /// Pads to two digits: 7 gives "07", 12 gives "12", and 123 stays "123".
        /// </summary>
        public static string Num2StrXX(int _num)
        {
            if (_num >= 10)
            {
                return _num.ToString();
            }
            else
            {
                return "0" + _num.ToString();
            }
        }

        /// <summary>
        /// Pads to three digits: 7 gives "007", 42 gives "042", and 1234 stays "1234".
        /// </summary>
        public static string Num2StrXXX(int _num)
        {
            if (_num >= 100)
            {
                return _num.ToString();
            }
            else if (_num < 100 && _num >= 10)
            {
                return "0" + _num.ToString();
            }
            else
            {
                return "00" + _num.ToString();
            }
        }

        /// <summary>
        /// Compact date key with month and day padded to two digits and the year as-is, so the 5th
        /// of March gives the year followed by "0305".
        /// </summary>
        public static string DateTime2StrYYYYMMDD(DateTime _dt)
        {
            return _dt.Year.ToString() + Utils.Num2StrXX(_dt.Month) + Utils.Num2StrXX(_dt.Day);
        }

        /// <summary>
        /// Uses en-US formatting, so the decimal separator is a dot whatever the machine's culture;
        /// 12.5m gives "12.5".
        /// </summary>
        public static string Decimal2Str(Decimal _decimalVal)
        {
            string result = string.Empty;
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
            result = System.Convert.ToString(_decimalVal, culture);
            return result;
        }

        /// <summary>
        /// Accepts both comma and dot as the decimal separator by turning commas into dots first,
        /// so "12,5" and "12.5" both give 12.5. Text with both, such as "1,234.5", becomes
        /// "1.234.5" and throws FormatException.
        /// </summary>
        public static Decimal Str2Decimal(string _strVal)
        {
            Decimal result = new Decimal(0);
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
            result = System.Convert.ToDecimal(_strVal.Replace(",", "."), culture);
            return result;
        }

        /// <summary>
        /// The extension match ignores case. EDK files open in Notepad with the path quoted so that
        /// spaces survive, and every other file is started by its path through Process. Dispose
        /// releases only the Process object; the started program keeps running unless _waitForExit
        /// made this call block until it exits.
        /// </summary>
        public static void ViewFile(string _fSpec, bool _waitForExit = false)
        {
            string fileExt = Path.GetExtension(_fSpec).ToUpper();
            switch (fileExt)
            {
                case ".EDK":
                    Process proc = new Process();
                    proc.StartInfo = new ProcessStartInfo("notepad.exe", "\"" + _fSpec + "\"");
                    proc.Start();
                    if (_waitForExit == true)
                    {
                        proc.WaitForExit();
                    }
                    proc.Dispose();
                    break;
                default:
                    Process proc2 = new Process();
                    proc2.StartInfo = new ProcessStartInfo(_fSpec);
                    proc2.Start();
                    if(_waitForExit == true)
                    {
                        proc2.WaitForExit();
                    }
                    proc2.Dispose();
                    break;
            }   

        }

        /// <summary>
        /// ResourceManager returns null for an unknown name.
        /// </summary>
        public static string GetResourceByCode(string _resourceCode)
        {
            string result = eDeklaracjeKlasyka.Properties.Resources.ResourceManager.GetString(_resourceCode);
            return result;
        }


        /// <summary>
        /// A resource that is not a byte array makes the cast throw InvalidCastException.
        /// </summary>
        public static byte[] GetByteArrayResourceByCode(string _resourceCode)
        {
            byte[] result = (byte[])eDeklaracjeKlasyka.Properties.Resources.ResourceManager.GetObject(_resourceCode);
            return result;
        }

        /// <summary>
        /// Every name that is not a JPK file counts as a declaration, including an empty name.
        /// </summary>
        public static bool IsDeklXMLFile(string _xmlFileName)
        {
            bool result = !IsJPKXMLFile(_xmlFileName);
            return result;
        }

        /// <summary>
        /// Case-sensitive check on the first three characters, so it expects a bare file name; a
        /// full path starts with its folder and never matches.
        /// </summary>
        public static bool IsJPKXMLFile(string _xmlFileName)
        {
            bool result = _xmlFileName.Length >= 3 &&
                          _xmlFileName.Substring(0, 3) == "JPK";
            return result;
        }

        /// <summary>
        /// Path.GetTempFileName creates an empty file, and that file's path is registered for
        /// deletion. With a prefix or an extension, the returned path is a different name in the
        /// same temp folder, which is neither created here nor registered.
        /// </summary>
        public static string GetTempFileSpec(string _prefix, string _ext)
        {
            string result = Path.GetTempFileName();
            Globals.jpkTempFilesToDelete.Add(result);
            if(string.IsNullOrEmpty(_prefix) == false)
            {
                string tempDir = Path.GetDirectoryName(result);
                string tempFileName = Path.GetFileName(result);
                result = Path.Combine(tempDir, _prefix + tempFileName);
            }
            if(string.IsNullOrEmpty(_ext) == false)
            {
                result = Path.ChangeExtension(result, _ext);
            }
            return result;
        }

        /// <summary>
        /// Polls every 500 ms until the file exists and can be opened for read and write without
        /// sharing, which fails while another handle is open on it. czasOczekiwania is in seconds:
        /// 10 gives 1000*10/500 = 20 allowed attempts. Because the loop stops only when the count
        /// exceeds that, up to 21 checks and sleeps (about 10.5 s) happen before false is returned.
        /// </summary>
        public static bool CzekajNaZamknietyPlik(string plik, int czasOczekiwania)
        {
            int czasTimeout = czasOczekiwania;
            int czestotliwosc = 500;

            bool zwrotka;

            int liczbaProb = 0;
            int maksymalnaLiczbaProb = 1000 * czasTimeout / czestotliwosc;

            while (true)
            {
                zwrotka = false;
                if (File.Exists(plik))
                {
                    bool isFileClosed = false;
                    try
                    {
                        FileStream wejsc = File.Open(plik, FileMode.Open);
                        wejsc.Close();
                        isFileClosed = true;
                    }
                    catch
                    {
                    }
                    if (isFileClosed)
                    {
                        zwrotka = true;
                        break;
                    }
                }
                System.Threading.Thread.Sleep(czestotliwosc);
                liczbaProb++;
                if (liczbaProb > maksymalnaLiczbaProb)
                {
                    break;
                }
            }
            return zwrotka;
        }

        /// <summary>
        /// Tries every registered path and ignores files that are gone or cannot be deleted; the
        /// list is not cleared, so a later call tries the same paths again.
        /// </summary>
        public static void DeleteTempFiles()
        {
            foreach(string tempFileSpec in Globals.jpkTempFilesToDelete)
            {
                if (File.Exists(tempFileSpec) == true)
                {
                    try
                    {
                        File.Delete(tempFileSpec);
                    }
                    catch(Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Runs an XSLT stylesheet over XML text with MSXML's DOMDocument and returns the result as
        /// a .NET XmlDocument.
        /// </summary>
        public static XmlDocument TransformXmlWithXsl_COM(string _srcXmlCode, string _schXML, bool _replaceUTF82Win1250)
        {
            // Element text that is exactly 0,0 or 0.0 is turned into 0 before the transform.
            _srcXmlCode = _srcXmlCode.Replace(">0,0</", ">0</");
            _srcXmlCode = _srcXmlCode.Replace(">0.0</", ">0</");

            DOMDocument xmlDoc = new DOMDocument();
            xmlDoc.async = false;
            // Loading is synchronous, and external references in the source are not resolved.
            xmlDoc.resolveExternals = false;
            xmlDoc.loadXML(_srcXmlCode);

            DOMDocument xmlDocXSLT = new DOMDocument();
            xmlDocXSLT.async = false;

            string _schForXslt = _schXML;

            // Only a declaration at the very start, matched case-insensitively, is swapped. The
            // cut uses the length of that same declaration, so the rest of the stylesheet stays
            // intact.
            if (_replaceUTF82Win1250 == true &&
                _schForXslt.ToLower().IndexOf("<?xml version=\"1.0\" encoding=\"utf-8\"?>") == 0)
            {
                _schForXslt = "<?xml version=\"1.0\" encoding=\"windows-1250\"?>" +
                                 _schForXslt.Substring("<?xml version=\"1.0\" encoding=\"UTF-8\"?>".Length);
            }
            xmlDocXSLT.loadXML(_schForXslt);

            string resultText = xmlDoc.transformNode(xmlDocXSLT);

            // Every occurrence of UTF-16 in the output becomes UTF-8, not only the one in the
            // declaration. The fixed namespace declarations below are removed as one exact string
            // before the text is parsed again.
            resultText = resultText.Replace("UTF-16", "UTF-8");
            resultText = resultText.Replace("xmlns:auto-ns1=\"http://www.w3.org/1999/xhtml\" xmlns:msxsl=\"urn:schemas-microsoft-com:xslt\" xmlns:usr=\"urn:the-xml-files:xslt\"", string.Empty);

            XmlDocument newXmlDoc = new XmlDocument();
            newXmlDoc.XmlResolver = null;
            newXmlDoc.LoadXml(resultText);

            return newXmlDoc;
        }

        /// <summary>
        /// Level 3 returns the text unchanged. Level 1 prefixes date and time plus Globals.Firma in
        /// parentheses, and level 2 or any lower number prefixes the time only. Levels above 3 get
        /// just ": " before the text, since DT2Str then returns an empty string.
        /// </summary>
        public static string RichLogText(string _text, int _level)
        {
            if (_level == 3)
            {
                return string.Format("{0}", _text);
            }
            return string.Format("{0}{1}: {2}", DT2Str(DateTime.Now, _level == 1, _level <= 2, false), _level == 1 ? " (" + Globals.Firma + ")" : string.Empty, _text);
        }

        /// <summary>
        /// Null or empty text is skipped, leaving the clipboard as it was.
        /// </summary>
        public static void SetClipboard(string _text)
        {
            if (string.IsNullOrEmpty(_text) == false)
            {
                Clipboard.SetText(_text);
            }
        }

        /// <summary>
        /// Without a parent, the entry is added at the top level of _logTreeView, which must then
        /// be non-null. Errors recolour the parent when allowed; warnings recolour it only if it
        /// does not already have the error colour, so an error child stays visible on the parent.
        /// Both expand the parent, while info entries leave it untouched.
        /// </summary>
        public static TreeNode AddLogEntry(string _text, TreeView _logTreeView, TreeNode _parentNode, InfoType _infoType, bool _changeParentNodeColorIfErrorsOrWarningsInChildrenFound = true)
        {
            if (_logTreeView != null && _parentNode != null)
            {
                _logTreeView.SelectedNode = _parentNode;
            }

            TreeNode newNode = null;
            if(_parentNode != null)
            {
                newNode = _parentNode.Nodes.Add(_text);
            }
            else
            {
                newNode = _logTreeView.Nodes.Add(_text);
            }

            Color clrInfoType = KolorInformacji(_infoType);

            if(_infoType == InfoType.Error)
            {
                if(_parentNode != null)
                {
                    if(_changeParentNodeColorIfErrorsOrWarningsInChildrenFound == true)
                    {
                        _parentNode.ForeColor = clrInfoType;
                    }
                    _parentNode.Expand();
                }
                newNode.ForeColor = clrInfoType;
            }
            else if (_infoType == InfoType.Warning)
            {
                if (_parentNode != null)
                {
                    if (_changeParentNodeColorIfErrorsOrWarningsInChildrenFound == true &&
                        _parentNode.ForeColor != KOLOR_INFORMACJI_ERROR)
                    {
                        _parentNode.ForeColor = clrInfoType;
                    }
                    _parentNode.Expand();
                }
                newNode.ForeColor = clrInfoType;
            }
            else
            {
                newNode.ForeColor = clrInfoType;
            }

            if (newNode != null)
            {
                // Top-level entries and errors become the selected node, so the tree shows the
                // newest of them; an entry under a parent may come without a tree view.
                if (_logTreeView != null && (_parentNode == null || _infoType == InfoType.Error))
                {
                    _logTreeView.SelectedNode = newNode;
                }
            }

            // The log file is per day, named by the date part of DT2Str, under Globals.Firma in
            // the current working directory.
            string logPath = Path.Combine(Environment.CurrentDirectory, Path.Combine(Globals.Firma, Globals.LOG_FOLDERNAME));
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }

            string logFilePath = Path.Combine(logPath, DT2Str(DateTime.Now, true, false, false) + ".log");
            bool fileExists = File.Exists(logFilePath);
            bool nodesNotExists = _parentNode == null;
            string logText = string.Empty;
            // The first entry in a file has no leading break, a top-level entry starts after a
            // blank line, and an entry with a parent goes on a new line indented by one tab,
            // whatever its depth.
            if (fileExists == false)
            {
                logText = _text;
            }
            else if (nodesNotExists == true)
            {
                logText = "\r\n\r\n" + _text;
            }
            else
            {
                logText = "\r\n\t" + _text;
            }

            if (fileExists == false)
            {
                File.WriteAllText(logFilePath, logText);
            }
            else
            {
                File.AppendAllText(logFilePath, logText);
            }

            return newNode;
        }

        /// <summary>
        /// Deletes a file if it exists. With a parent node, the path is logged first and the node
        /// turns green on success. A failure adds an error child beneath it, which also colours the
        /// path node red, and the exception itself is swallowed. A missing file logs nothing.
        /// </summary>
        public static bool UsunPlik(string _fSpec, TreeView _logTreeView, TreeNode _parentNode)
        {
            if (_logTreeView != null && _parentNode != null)
            {
                _logTreeView.SelectedNode = _parentNode;
            }

            if (File.Exists(_fSpec))
            {
                TreeNode nodeFile = null;
                if (_parentNode != null)
                {
                    nodeFile = AddLogEntry(_fSpec, _logTreeView, _parentNode, InfoType.Info);
                }
                try
                {
                    File.Delete(_fSpec);
                    if (nodeFile != null)
                    {
                        nodeFile.ForeColor = Color.Green;
                    }
                    return true;
                }
                catch (Exception exc)
                {
                    if (nodeFile != null)
                    {
                        AddLogEntry("Błąd usuwania pliku: " + exc.Message, _logTreeView, nodeFile, InfoType.Error);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Ikona z zasobu osadzonego w programie, np. "eDeklaracjeKlasyka.Resources.i00optima32.ico".
        /// </summary>
        public static Icon LoadResourceIcon(string _resourceName)
        {
            return new Icon(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(_resourceName));
        }

        /// <summary>
        /// Treść wyjątku razem z wyjątkami wewnętrznymi, każdy w osobnej linii.
        /// </summary>
        public static string Ex2Str(Exception _ex)
        {
            string result = string.Empty;
            // Walks the InnerException chain from the outermost exception inward: an exception "A"
            // wrapping "B" gives "A", a line break, then "B".
            for (Exception ex = _ex; ex != null; ex = ex.InnerException)
            {
                result += (result.Length > 0 ? "\r\n" : string.Empty) + ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Values outside the three named members get the default colour.
        /// </summary>
        public static Color KolorInformacji(InfoType _infoType)
        {
            switch (_infoType)
            {
                case InfoType.Info:
                    return KOLOR_INFORMACJI_INFO;
                case InfoType.Warning:
                    return KOLOR_INFORMACJI_WARNING;
                case InfoType.Error:
                    return KOLOR_INFORMACJI_ERROR;
                default:
                    return KOLOR_INFORMACJI_DEFAULT;
            }
        }
    }
}
