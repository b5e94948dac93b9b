/*
 * Loads and saves a small set of application settings kept in static fields. ReadConfig first
 * reads each setting from an XML file in the current working directory. For every setting the file
 * does not supply, it falls back to the application's appSettings, and for the two service
 * addresses it falls back further to built-in addresses from Globals. SaveConfig writes the
 * current field values back to the same XML file, either updating an existing file in place or
 * creating a new one. ReadConfig has to run before any code reads the fields, since nothing else
 * initialises them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace eDeklaracjeKlasyka
{
    /// <summary>
    /// Stored in the settings as its integer value, so the numbers must stay stable; 0 (Cyklicznie)
    /// is also what a missing appSettings entry turns into.
    /// </summary>
    public enum SposobWysylaniaPlikowJPK
    {
        Cyklicznie = 0, NaZadanie = 1
    }

    public static class Config
    {
        /// <summary>
        /// Shared process-wide settings: ReadConfig assigns them, other code may change them, and
        /// SaveConfig persists whatever they hold at the time of the call.
        /// </summary>
        public static string FirmaStartowa;
        public static int Timer;
        public static string SerwisEDeklaracji;
        public static string SerwisJPK;

        /// <summary>
        /// Both enum settings are kept in the file as integers and cast back without a range check,
        /// so an unknown number becomes an enum value with no named member.
        /// </summary>
        public static TypDokumentow OknoStartowe;
        public static SposobWysylaniaPlikowJPK WysylajPlikiJPK;

        /// <summary>
        /// Each setting is resolved on its own: a value read from the XML file sets its found flag,
        /// and afterwards only settings still not found are taken from appSettings.
        /// </summary>
        public static void ReadConfig()
        {
            // Resolved against the current working directory at call time, so a changed current
            // directory points at a different file.
            string fSpec = Environment.CurrentDirectory + "\\" + "eDeklaracjeKlasyka.konfiguracja.xml";

            bool foundFirmaStartowa = false;
            bool foundTimer = false;
            bool foundSerwisEDeklaracji = false;
            bool foundSerwisJPK = false;
            bool foundOknoStartowe = false;
            bool foundWysylajPlikiJPK = false;

            if (File.Exists(fSpec))
            {
                // Any failure to load or parse the file lands in the outer catch with every flag
                // still false, so all settings then come from appSettings.
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(fSpec);
                    XmlNode defNode = xmlDoc.DocumentElement;

                    try
                    {
                        // A missing element makes SelectSingleNode return null, so reading
                        // InnerText throws and the empty catch leaves the flag false.
                        FirmaStartowa = defNode.SelectSingleNode("FirmaStartowa").InnerText;
                        foundFirmaStartowa = true;
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Non-numeric text also throws here and is treated like a missing element.
                        Timer = Convert.ToInt32(defNode.SelectSingleNode("Timer").InnerText);
                        foundTimer = true;
                    }
                    catch
                    {
                    }

                    try
                    {
                        SerwisEDeklaracji = defNode.SelectSingleNode("SerwisEDeklaracji").InnerText;
                        foundSerwisEDeklaracji = true;
                    }
                    catch
                    {
                        // Only tried when SerwisEDeklaracji is absent or unreadable. A value from
                        // this element gets a trailing slash when it lacks one, so text ending in
                        // "x" becomes "x/", text already ending in "/" is kept, and an empty value
                        // stays empty.
                        try
                        {
                            SerwisEDeklaracji = defNode.SelectSingleNode("SerwerEDeklaracji").InnerText;
                            if(SerwisEDeklaracji.Length > 0 && SerwisEDeklaracji.Substring(SerwisEDeklaracji.Length - 1, 1) != "/")
                            {
                                SerwisEDeklaracji += "/";
                            }
                            foundSerwisEDeklaracji = true;
                        }
                        catch
                        {
                        }
                    }

                    try
                    {
                        SerwisJPK = defNode.SelectSingleNode("SerwisJPK").InnerText;
                        foundSerwisJPK = true;
                    }
                    catch
                    {
                    }

                    try
                    {
                        OknoStartowe = (TypDokumentow)Convert.ToInt32(defNode.SelectSingleNode("OknoStartowe").InnerText);
                        foundOknoStartowe = true;
                    }
                    catch
                    {
                    }

                    try
                    {
                        WysylajPlikiJPK = (SposobWysylaniaPlikowJPK)Convert.ToInt32(defNode.SelectSingleNode("WysylajPlikiJPK").InnerText);
                        foundWysylajPlikiJPK = true;
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }

            if (foundFirmaStartowa == false)
            {
                // The appSettings indexer gives null for a missing key, so FirmaStartowa can end
                // up null.
                FirmaStartowa = System.Configuration.ConfigurationSettings.AppSettings["FirmaStartowa"];
            }

            if (foundTimer == false)
            {
                // A missing key converts to 0, while non-numeric text throws FormatException out
                // of ReadConfig, since this fallback has no catch.
                Timer = Convert.ToInt32(System.Configuration.ConfigurationSettings.AppSettings["Timer"]);
            }

            if (foundSerwisEDeklaracji == false)
            {
                // A missing key yields null rather than an exception, so the check below is what
                // actually applies the built-in address in that case.
                try
                {
                    SerwisEDeklaracji = System.Configuration.ConfigurationSettings.AppSettings["SerwisEDeklaracji"];
                    foundSerwisEDeklaracji = true;
                }
                catch
                {
                    SerwisEDeklaracji = Globals.HTTPS_EDEKLARACJE_SERVICE_ADDRESS;
                    foundSerwisEDeklaracji = true;
                }
            }
            // Final guard: a null or empty address from either source, including an empty element
            // in the XML file, is replaced by the built-in address.
            if(foundSerwisEDeklaracji == false || string.IsNullOrEmpty(SerwisEDeklaracji) == true)
            {
                SerwisEDeklaracji =  Globals.HTTPS_EDEKLARACJE_SERVICE_ADDRESS;
            }

            if (foundSerwisJPK == false)
            {
                try
                {
                    SerwisJPK = System.Configuration.ConfigurationSettings.AppSettings["SerwisJPK"];
                    foundSerwisJPK = true;
                }
                catch
                {
                    SerwisJPK = Globals.HTTPS_JPK_SERVICE_ADDRESS;
                    foundSerwisJPK = true;
                }
            }
            if(foundSerwisJPK == false || string.IsNullOrEmpty(SerwisJPK))
            {
                SerwisJPK = Globals.HTTPS_JPK_SERVICE_ADDRESS;
            }

            if (foundOknoStartowe == false)
            {
                // A missing key gives 0 (Deklaracje), and a non-numeric value throws out of
                // ReadConfig, as with Timer.
                OknoStartowe = (TypDokumentow)Convert.ToInt32(System.Configuration.ConfigurationSettings.AppSettings["OknoStartowe"]);
            }

            if (foundWysylajPlikiJPK == false)
            {
                WysylajPlikiJPK = (SposobWysylaniaPlikowJPK)Convert.ToInt32(System.Configuration.ConfigurationSettings.AppSettings["WysylajPlikiJPK"]);
            }
        }

        /// <summary>
        /// Writes the current field values to the settings file in the current working directory;
        /// when the file exists, its other content is kept and only these elements are updated or
        /// appended.
        /// </summary>
        public static void SaveConfig()
        {
            XmlDocument xmlDoc = new XmlDocument();
            string fSpec = Environment.CurrentDirectory + "\\" + "eDeklaracjeKlasyka.konfiguracja.xml";
            if (File.Exists(fSpec))
            {
                xmlDoc.Load(fSpec);
                XmlNode defNode = xmlDoc.DocumentElement;

                // FirmaStartowa and Timer must already be present in an existing file; if either
                // element is missing, SelectSingleNode returns null, the assignment throws
                // NullReferenceException and nothing is saved.
                defNode.SelectSingleNode("FirmaStartowa").InnerText = FirmaStartowa;
                defNode.SelectSingleNode("Timer").InnerText = Convert.ToString(Timer);
                if(defNode.SelectSingleNode("SerwisEDeklaracji") != null)
                {
                    defNode.SelectSingleNode("SerwisEDeklaracji").InnerText = SerwisEDeklaracji;
                }
                else
                {
                    // Adding SerwisEDeklaracji also removes the alternative SerwerEDeklaracji
                    // element, so the next ReadConfig finds the value under the name it tries
                    // first.
                    XmlNode newNode = xmlDoc.CreateNode(XmlNodeType.Element, "SerwisEDeklaracji", string.Empty);
                    newNode.InnerText = SerwisEDeklaracji;
                    defNode.AppendChild(newNode);
                    try
                    {
                        if (defNode.SelectSingleNode("SerwerEDeklaracji") != null)
                        {
                            defNode.RemoveChild(defNode.SelectSingleNode("SerwerEDeklaracji"));
                        }
                    }
                    catch
                    {
                    }
                }

                if (defNode.SelectSingleNode("SerwisJPK") != null)
                {
                    defNode.SelectSingleNode("SerwisJPK").InnerText = SerwisJPK;
                }
                else
                {
                    XmlNode newNode = xmlDoc.CreateNode(XmlNodeType.Element, "SerwisJPK", string.Empty);
                    newNode.InnerText = SerwisJPK;
                    defNode.AppendChild(newNode);
                }

                if (defNode.SelectSingleNode("OknoStartowe") != null)
                {
                    // Enums are written as their integer values, matching the integer parsing in
                    // ReadConfig.
                    defNode.SelectSingleNode("OknoStartowe").InnerText = Convert.ToString((int)OknoStartowe);
                }
                else
                {
                    XmlNode newNode = xmlDoc.CreateNode(XmlNodeType.Element, "OknoStartowe", string.Empty);
                    newNode.InnerText = Convert.ToString((int)OknoStartowe);
                    defNode.AppendChild(newNode);
                }

                if (defNode.SelectSingleNode("WysylajPlikiJPK") != null)
                {
                    defNode.SelectSingleNode("WysylajPlikiJPK").InnerText = Convert.ToString((int)WysylajPlikiJPK);
                }
                else
                {
                    XmlNode newNode = xmlDoc.CreateNode(XmlNodeType.Element, "WysylajPlikiJPK", string.Empty);
                    newNode.InnerText = Convert.ToString((int)WysylajPlikiJPK);
                    defNode.AppendChild(newNode);
                }
            }
            else
            {
                // Without an existing file, a new document is built with the root element
                // konfiguracja and all six settings in a fixed order; ReadConfig looks them up
                // under whatever root element it finds.
                XmlNode defNode = xmlDoc.CreateElement("konfiguracja");
                xmlDoc.AppendChild(defNode);

                XmlNode childNode = xmlDoc.CreateNode(XmlNodeType.Element, "FirmaStartowa", string.Empty);
                childNode.InnerText = FirmaStartowa;
                defNode.AppendChild(childNode);

                childNode = xmlDoc.CreateNode(XmlNodeType.Element, "Timer", string.Empty);
                childNode.InnerText = Convert.ToString(Timer);
                defNode.AppendChild(childNode);

                childNode = xmlDoc.CreateNode(XmlNodeType.Element, "SerwisEDeklaracji", string.Empty);
                childNode.InnerText = SerwisEDeklaracji;
                defNode.AppendChild(childNode);

                childNode = xmlDoc.CreateNode(XmlNodeType.Element, "SerwisJPK", string.Empty);
                childNode.InnerText = SerwisJPK;
                defNode.AppendChild(childNode);

                childNode = xmlDoc.CreateNode(XmlNodeType.Element, "OknoStartowe", string.Empty);
                childNode.InnerText = Convert.ToString((int)OknoStartowe);
                defNode.AppendChild(childNode);

                childNode = xmlDoc.CreateNode(XmlNodeType.Element, "WysylajPlikiJPK", string.Empty);
                childNode.InnerText = Convert.ToString((int)WysylajPlikiJPK);
                defNode.AppendChild(childNode);
            }
            // Save overwrites the file; an I/O failure here propagates to the caller.
            xmlDoc.Save(fSpec);
        }

        /// <summary>
        /// Returns the bare name of every subdirectory of the current working directory, unsorted
        /// and unfiltered, or an empty list when there are none.
        /// </summary>
        public static List<string> GetFirmDirectoriesNames()
        {
            string currentDir = Environment.CurrentDirectory;
            string[] directories = Directory.GetDirectories(currentDir);
            List<string> result = new List<string>();
            foreach(string subDir in directories)
            {
                string firmDirName = Path.GetFileName(subDir);
                result.Add(firmDirName);
            }
            return result;
        }
    }
}
