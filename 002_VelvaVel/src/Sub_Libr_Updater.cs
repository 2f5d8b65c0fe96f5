/*
 * Helpers for an application updater. Server and local file lists are compared by case-insensitive
 * file name to find which files are newer, missing, shared or deletable, and these comparisons
 * chain inside the static SM_Libr methods. The class also downloads files, builds the server URL
 * of a packed update file and builds local target paths. SM_LibrAlt holds an older set of
 * comparisons plus private helpers that read versions, dates and an updater link from files and
 * remove superseded file copies. Other types build the version-info DataSet, run a sample XML
 * round trip for DateiInfo, and map the reported Windows version to a name.
 */
namespace VelvaVel
{
    #region Using Directives

    using System;
    using System.Data;
    using System.Windows.Forms;
    using System.IO;
    using System.Net;
    using System.Net.Cache;
    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// Stateless static helpers; the only shared data are the constants below, so calls need no
    /// setup order.
    /// </summary>
    public static class SM_Libr
    {
        #region "Globale Variablen"
        /// <summary>
        /// Suffix appended to every packed file name on the server, so a local file name maps to
        /// exactly one server file name.
        /// </summary>
        public const string ZIP_UPD_EXT = ".supd";
        public const string URLBase = "http://downloads.example/upload/download/Software";
        public const string LocVersInfoFileNam = "Version.sbinfo";
        #endregion

        #region Updater
        // Laden ohne Callback
        public static void Herunterladen(WebClient wc, string url, string fileName, Boolean asynchr)
        {
            // The target folder is created first because WebClient.DownloadFile does not create
            // missing directories.
            string AbsoluteFilePath = Path.GetDirectoryName(fileName);
            if (!System.IO.Directory.Exists(AbsoluteFilePath))
            {
                System.IO.Directory.CreateDirectory(AbsoluteFilePath);
            }
            Uri uri = new Uri(url);
            // Not to use cache.
            wc.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
            // In async mode the method returns at once, and the file name doubles as the userToken
            // so a DownloadFileCompleted handler can tell which file finished. In sync mode the
            // call blocks and download errors surface as exceptions here.
            if (asynchr)
                wc.DownloadFileAsync(uri, fileName, fileName);
            else
                wc.DownloadFile(uri, fileName);
        }

        // Vesionsinfos 

        /// <summary>
        /// Welche files aus <paramref name="NeueList"/> sind neuer als in <paramref name="AlteList"/> oder dort nicht vorhanden
        /// </summary>
        /// <param name="NeueList">Welches Objekt wird als die Grundeinheit betrachtet</param>
        /// <param name="AlteList"></param>
        /// <returns></returns>
        public static List<DateiInfo> GibNeuereFiles(List<DateiInfo> NeueList, List<DateiInfo> AlteList)
        {
            // A null new list yields null. A null old list means nothing to compare against, so
            // every new entry counts as newer.
            if (NeueList != null)
            {
                // Both inputs are copied, so the caller's lists are never changed by the removals
                // below.
                List<DateiInfo> listNeu = new List<DateiInfo>(NeueList);
                if (AlteList != null)
                {
                    List<DateiInfo> listAlt = new List<DateiInfo>(AlteList);
                    // Each removal is followed by fdN-- so the outer loop's increment lands on the
                    // element that moved into the freed slot.
                    for (int fdN = 0; fdN < listNeu.Count; fdN++)
                    {
                        for (int fdA = 0; fdA < listAlt.Count; fdA++)
                        {
                            // Names match ignoring case; only the first still-unmatched old entry
                            // with that name is paired with the new one.
                            if (string.Compare(listNeu[fdN].FileName, listAlt[fdA].FileName, true) == 0)
                            {
                                // Whether an entry counts as newer depends on DateiInfo's own <=
                                // operator. A new entry with no same-named old entry is always
                                // kept.
                                if (listNeu[fdN] <= listAlt[fdA])
                                {
                                    listNeu.RemoveAt(fdN);
                                    fdN--;
                                }
                                // The matched old entry is removed whether or not the new one was
                                // kept, so a duplicate name in the new list can only pair with a
                                // further duplicate in the old list. Example: new [A, B, C], old
                                // [a, b] with B <= b gives [A, C] if A is not <= a.
                                listAlt.RemoveAt(fdA);
                                break;
                            }
                        }
                    }

                }
                return listNeu;
            }
            return null;
        }

        /// <summary>
        /// Welche files aus <paramref name="basisList"/> sind in <paramref name="vergleichList"/> nicht vorhanden
        /// </summary>
        /// <param name="basisList">Welches Objekt wird als die Grundeinheit betrachtet</param>
        /// <param name="vergleichList"></param>
        /// <returns></returns>
        public static List<DateiInfo> GibNichtVorhandene(List<DateiInfo> basisList, List<DateiInfo> vergleichList)
        {
            // Same pairing as GibNeuereFiles but without the version test. Any name match drops
            // the basis entry, so the result holds only basis entries with no same-named
            // counterpart.
            if (basisList != null)
            {
                List<DateiInfo> listNeu = new List<DateiInfo>(basisList);
                if (vergleichList != null)
                {
                    List<DateiInfo> listAlt = new List<DateiInfo>(vergleichList);
                    for (int fdN = 0; fdN < listNeu.Count; fdN++)
                    {
                        for (int fdA = 0; fdA < listAlt.Count; fdA++)
                        {
                            if (string.Compare(listNeu[fdN].FileName, listAlt[fdA].FileName, true) == 0)
                            {
                                listNeu.RemoveAt(fdN);
                                fdN--;
                                listAlt.RemoveAt(fdA);
                                break;
                            }
                        }
                    }

                }
                return listNeu;
            }
            return null;

        }
        /// <summary>
        /// welche files aus <paramref name="basisList"/> sind in <paramref name="vergleichList"/> gleich
        /// </summary>
        /// <param name="basisList">Welches Objekt wird als die Grundeinheit betrachtet</param>
        /// <param name="vergleichList"></param>
        /// <returns></returns>
        public static List<DateiInfo> GibGemeinsame(List<DateiInfo> basisList, List<DateiInfo> vergleichList)
        {
            // Unlike the two methods above, a null comparison list returns null here rather than
            // the whole basis list.
            if (basisList != null && vergleichList != null)
            {
                List<DateiInfo> listNeu = new List<DateiInfo>(basisList);
                List<DateiInfo> listAlt = new List<DateiInfo>(vergleichList);
                List<DateiInfo> list = new List<DateiInfo>();
                for (int fdN = 0; fdN < listNeu.Count; fdN++)
                {
                    for (int fdA = 0; fdA < listAlt.Count; fdA++)
                    {
                        if (string.Compare(listNeu[fdN].FileName, listAlt[fdA].FileName, true) == 0)
                        {
                            // The entry taken is the one from basisList, so the result carries the
                            // basis side's data, not the comparison side's. Removing both matched
                            // entries pairs duplicates one to one.
                            list.Add(listNeu[fdN]);
                            listNeu.RemoveAt(fdN);
                            fdN--;
                            listAlt.RemoveAt(fdA);
                            break;
                        }
                    }
                }
                return list;
            }
            return null;

        }

        // welche files sind auf dem lokalen Rechner abgelegt die nicht auf dem Update-Server sind
        public static List<DateiInfo> GibLoeschFiles(List<DateiInfo> VersNetList, List<DateiInfo> VersLocList, List<DateiInfo> LocDirList)
        {
            //welche sind noch nicht auf dem Server vorhanden
            List<DateiInfo> nichtAufServer = GibNichtVorhandene(VersLocList, VersNetList);
            // welche sind noch nicht auf dem Server vorhanden und existieren im LocDirList = loeschList
            List<DateiInfo> loeschList = GibGemeinsame(LocDirList, nichtAufServer);
            // welche sind noch nicht auf dem Server vorhanden und existieren im LocDirList = loeschList welche sind im loeschlist aber auch im vers 
            List<DateiInfo> lokalNeuere = GibNeuereFiles(loeschList, nichtAufServer);
            // welche sind noch nicht auf dem Server vorhanden und existieren im LocDirList = loeschList  welche sind im loeschlist aber nicht im vers
            List<DateiInfo> loeschFiles = GibNichtVorhandene(loeschList, lokalNeuere);

            // Result = files that the local version list records, the server list lacks, the
            // directory listing contains, and whose directory entry is not newer than the local
            // record. Example: local records [x, y, z], server [x], directory [y, z] with z newer
            // on disk gives [y]. A null local or directory list ends as null through the chain.
            return loeschFiles;
        }

        //Aktuellen Link kriegen
        public static string GibFileURL(SettingsInfo settingsInfo, string dateiInfoFileName)
        {
            // A slash is added only when missing, so bases with and without a trailing slash give
            // the same URL. Example: base "files" and name "bin\a.dll" give
            // "files/bin_a.dll.supd".
            string sURL = settingsInfo.FilesURL;
            if (!settingsInfo.FilesURL.EndsWith("/"))
                sURL += "/";
            sURL += GibZipFileName(dateiInfoFileName);
            return sURL;
        }

        public static string GibZipFileName(string fileName)
        {
            // Only backslashes are flattened, so a relative path with subfolders becomes a single
            // server file name; forward slashes are kept as they are.
            string sZip = fileName.Replace("\\", "_") + ZIP_UPD_EXT;
            return sZip;
        }

        public static string GibZipFileName(DateiInfo dateiInfo)
        {
            return GibZipFileName(dateiInfo.FileName);
        }

        public static string GibFullFilePath(string applicationDir, string fileName)
        {
            // The trailing backslash makes the prefix test below stop at a folder boundary, so a
            // sibling folder such as "AppOld" does not pass as inside "App".
            if (!applicationDir.EndsWith("\\"))
                applicationDir += "\\";

            string sPath = applicationDir + fileName;

            // Both paths are resolved with GetFullPath so ".." segments are applied before the
            // comparison. Example: dir "C:\App" and name "..\x.dll" resolve to "C:\x.dll", which
            // does not start with "C:\App\", so the method throws.
            string basePath = Path.GetFullPath(applicationDir);
            string fullPath = Path.GetFullPath(sPath);
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("The file name leads outside the application directory: " + fileName, "fileName");

            // The returned path is the joined, unresolved string, not fullPath; it has only been
            // checked to resolve inside applicationDir.
            return sPath;
        }

        public static string GibFullFilePath(string applicationDir, DateiInfo dateiInfo)
        {
            return GibFullFilePath(applicationDir, dateiInfo.FileName);
        }
        #endregion
    }


    /// <summary>
    /// Older deletion logic. Its private helpers are only reached through the public GibLoeschFiles
    /// or not at all in this class.
    /// </summary>
    class SM_LibrAlt
    {

        // **************************************************************************


        //allgemeine Funtkionen

        #region Allgemenie Funktionen

        private static List<DateiInfo> GibLoeschFreiFiles(List<DateiInfo> VersLocList, List<DateiInfo> DirList)
        {
            // Inputs are copied, so the caller's lists are left untouched. There is no null check
            // here; the public GibLoeschFiles checks before calling.
            List<DateiInfo> nLocList = new List<DateiInfo>(VersLocList);
            List<DateiInfo> nDirList = new List<DateiInfo>(DirList);
            List<DateiInfo> nfList = new List<DateiInfo>();
            for (int fdN = 0; fdN < nLocList.Count; fdN++)
            {
                for (int fdA = 0; fdA < nDirList.Count; fdA++)
                {
                    if (string.Compare(nLocList[fdN].FileName, nDirList[fdA].FileName, true) == 0)
                    {
                        // An entry is released for deletion only when the local record is at least
                        // as new as the directory entry, per DateiInfo's >= operator. Matched
                        // pairs are removed either way, pairing duplicate names one to one.
                        if (nLocList[fdN] >= nDirList[fdA])
                        {
                            nfList.Add(nLocList[fdN]);
                        }
                        nLocList.RemoveAt(fdN);
                        fdN--;
                        nDirList.RemoveAt(fdA);
                        fdA--;
                        break;
                    }
                }
            }
            return nfList;

        }

        private static List<DateiInfo> GibLoeschFiles(List<DateiInfo> LoeschFreiList, List<DateiInfo> VersNetList)
        {
            List<DateiInfo> nLoeschFreiList = new List<DateiInfo>(LoeschFreiList);
            List<DateiInfo> nVersNetList = new List<DateiInfo>(VersNetList);
            // Drops every released entry whose name still exists on the server, leaving only files
            // the server no longer offers.
            for (int fdN = 0; fdN < nLoeschFreiList.Count; fdN++)
            {
                for (int fdA = 0; fdA < nVersNetList.Count; fdA++)
                {
                    if (string.Compare(nLoeschFreiList[fdN].FileName, nVersNetList[fdA].FileName, true) == 0)
                    {
                        nLoeschFreiList.RemoveAt(fdN);
                        fdN--;
                        nVersNetList.RemoveAt(fdA);
                        break;
                    }
                }
            }
            return nLoeschFreiList;
        }


        // Welche sind nicht mehr vorhandene dateien auf dem Update server aber lokal
        public static List<DateiInfo> GibLoeschFiles(List<DateiInfo> VersNetList, List<DateiInfo> VersLocList, List<DateiInfo> DirList)
        {
            // Any null input returns null rather than a partial result.
            if (VersNetList != null && VersLocList != null && DirList != null)
            {
                List<DateiInfo> LoeschFreiList = GibLoeschFreiFiles(VersLocList, DirList);
                return GibLoeschFiles(LoeschFreiList, VersNetList);
            }
            return null;
        }


        #endregion

        // **************************************************************************
        // Grundzutaten


        // DATEI VERSION ALT bereinigen **********************************
        private static FileInfo ALTDateienBereinigen(FileInfo[] fileInfos)
        {
            // Keeps the file with the highest version among fileInfos and deletes every other one
            // from disk. An empty array returns null.
            Version tmpVersion = null;
            FileInfo tmpFileInfo = null;

            if (fileInfos.Length > 0)
            {
                tmpFileInfo = fileInfos[0];
                tmpVersion = ALTVersionAblesen(tmpFileInfo.FullName);
            }

            // Scanning starts at index 1 because index 0 is the first candidate. Example: versions
            // [1.0, 2.0, 1.5] delete file 0 when 2.0 appears, then delete the 1.5 file, and return
            // the 2.0 file.
            for (int cnt = 1; cnt < fileInfos.Length; cnt++)
            {
                FileInfo qtmpFileInfo = fileInfos[cnt];
                Version qtmpVersion = ALTVersionAblesen(qtmpFileInfo.FullName);
                // With >= an equal version replaces the candidate, so on a tie the later file is
                // kept and the earlier one is deleted.
                if (qtmpVersion >= tmpVersion)
                {
                    if (tmpFileInfo != null)
                    {
                        File.Delete(tmpFileInfo.FullName);
                        tmpFileInfo = qtmpFileInfo;
                    }
                    tmpVersion = qtmpVersion;
                }
                else
                {
                    File.Delete(qtmpFileInfo.FullName);
                }
            }

            return tmpFileInfo;
        }

        // DATEI aktuelle Seite
        private static string ALTGetCurrPageLink(string aktSprachDat, List<PageInfo> pageList)
        {
            // Sprachnachweis generieren
            string tmpstr = Path.GetFileName(aktSprachDat);

            // ist die aktuell verwendete Seite in der Liste enthalten?
            foreach (PageInfo pageInfo in pageList)
            {
                // gefunden
                if (pageInfo.CultureInfo == tmpstr)
                    return pageInfo.HTMLLink;
            }

            // suche nach des ersten in der Liste aufgeführten Page
            if (pageList.Count > 0)
                return pageList[0].HTMLLink;

            // Reached only with an empty page list. A non-empty list without a match falls back to
            // its first page, and matching compares the language file's bare name with
            // CultureInfo, case-sensitively.
            return null;
        }

        // DATEI VERSION LIEST Verlink
        private static string ALTUpdaterLinkAblesen(string versInfofilePfad)
        {
            DataSet dataSet = new DataSet();
            try
            {
                // ReadSchema applies an inline schema from the file if it has one. The link is
                // taken from column "Link" of the first row of table "Updater".
                dataSet.ReadXml(versInfofilePfad, XmlReadMode.ReadSchema);
                DataTable tbl = dataSet.Tables["Updater"];
                // A missing table or a table with no rows gives null, the same as a read failure.
                if (tbl != null && tbl.Rows.Count > 0)
                {
                    return System.Convert.ToString(tbl.Rows[0]["Link"]);
                }
            }
            catch (Exception ex)
            {
                // Read or parse errors are shown to the user in a message box instead of being
                // thrown, and the method then returns null.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                if (dataSet != null)
                    dataSet.Dispose();
            }

            return null;
        }

        // DATEI VERSION LIEST Datum
        private static DateTime ALTDatumAblesen(string fileNamPfad)
        {
            // Uses the file's creation time in local time, not the last write time.
            FileInfo fi = new FileInfo(fileNamPfad);
            return fi.CreationTime;
        }




        // DATEI VERSION LIEST **********************************
        private static Version ALTVersionAblesen(string fileNamPfad)
        {
            // The version comes from the file's version resource. A file without one is treated as
            // text whose first line holds a version string.
            Version result = null;
            System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(fileNamPfad);
            if (versionInfo.FileVersion != null)
            {
                result = new Version(versionInfo.FileVersion);
            }
            else
            {
                // A read failure or a first line that Version cannot parse yields null instead of
                // an exception.
                try
                {
                    using (StreamReader reader = new StreamReader(fileNamPfad))
                    {
                        result = new Version(reader.ReadLine());
                    }
                }
                catch (Exception)
                {
                    result = null;
                }
            }
            return result;
        }



        // DATEI VERSION SAVE ***********************************
        private static void ALTsaveDS(string path, DataTable dt)
        {
            // The table is put into a fresh DataSet before writing. A DataTable can belong to only
            // one DataSet, so a table already owned elsewhere makes Add throw. WriteXml without a
            // mode writes no schema.
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            ds.WriteXml(path);
        }

    }

    /// <summary>
    /// øffentliche Funktion um die Daten vorzustellen
    /// </summary>
    public static class VersInfo
    {




        // nur für den Test
        //************************** Test: Uebergabe an HTML **************************
        public static void testsetxmldat()
        {
            // Sample entry used only to exercise XML serialization of DateiInfo, which must meet
            // XmlSerializer's rules such as a public parameterless constructor.
            DateiInfo dat = new DateiInfo("Testname", 1234, new DateTime(2000, 1, 1), "1.0");

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(dat.GetType());

            // FileMode.Create overwrites an existing file at this fixed path on drive C.
            System.IO.FileStream MammalsFileStream = new System.IO.FileStream(@"c:\datinfo.xml", System.IO.FileMode.Create);

            // Use the Serialize method to store the object's state.
            serializer.Serialize(MammalsFileStream, dat);

            MammalsFileStream.Close();
        }

        /// <summary>
        /// Reads back the file written by testsetxmldat, so that method must have run first or the
        /// StreamReader fails because the file is missing.
        /// </summary>
        private static DateiInfo testgetxmldat()
        {

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(DateiInfo));

            // Declare an object variable of the type to be deserialized.
            DateiInfo dat;

            System.IO.StreamReader MammalsFileStream = new System.IO.StreamReader(@"c:\datinfo.xml");

            // Use the Deserialize method to restore the object's state.
            dat = (DateiInfo)serializer.Deserialize(MammalsFileStream);
            MammalsFileStream.Close();
            return dat;
        }




        // Resultat: DataSet bilden
        public static DataSet GibDataSet(DataTable fileTable, DataTable pagesTable, DataTable settingsTable)
        {
            // The DataSet name becomes the root element when the set is written as XML. Null
            // tables are skipped, and each table must not already belong to another DataSet.
            DataSet ds = new DataSet("VersionInfo");
            if (fileTable != null)
                ds.Tables.Add(fileTable);
            if (pagesTable != null)
                ds.Tables.Add(pagesTable);
            if (settingsTable != null)
                ds.Tables.Add(settingsTable);

            return ds;
        }

    }

    /// <summary>
    /// Maps the platform and version numbers reported by Environment.OSVersion to a fixed list of
    /// Windows releases and to display text.
    /// </summary>
    public static class WinOS
    {
        // Definitions of Windows versions
        public enum WinOSVer
        {
            /// <summary>
            /// Returned for any platform or major/minor pair not listed in getOS.
            /// </summary>
            Unknown,
            Win95,
            Win98,
            WinME,
            WinNT4,
            Win2000,
            WinXP,
            Win2003,
            WinVista2008,
            Win7,
            Win8,
            Win81,
            Win10
        };

        // Get the Windows version
        public static WinOSVer getOS()
        {

            // Get OperatingSystem information from the system
            Version osVersion = System.Environment.OSVersion.Version;
            // The platform separates the 9x family from the NT family, because both use version
            // 4.0 for different systems (Windows 95 and NT4).
            PlatformID osPlatform = System.Environment.OSVersion.Platform;

            // First, determine if it is Win9x/ME family
            if (osPlatform == PlatformID.Win32Windows)
            {
                // Win95 is 4.0
                if ((osVersion.Major == 4) && (osVersion.Minor == 0))
                    return WinOSVer.Win95;

                // Win98 is 4.10
                if ((osVersion.Major == 4) && (osVersion.Minor == 10))
                    return WinOSVer.Win98;

                // WinME: 4.90
                if ((osVersion.Major == 4) && (osVersion.Minor == 90))
                    return WinOSVer.WinME;

            } // Platform.Win32Windows

            // Check if it is a NTx family
            if (osPlatform == PlatformID.Win32NT)
            {
                // WinNT4: 4.0
                if ((osVersion.Major == 4) && (osVersion.Minor == 0))
                    return WinOSVer.WinNT4;

                // Win2000: 5.0
                if ((osVersion.Major == 5) && (osVersion.Minor == 0))
                    return WinOSVer.Win2000;

                // WinXP: 5.1
                if ((osVersion.Major == 5) && (osVersion.Minor == 1))
                    return WinOSVer.WinXP;

                // Win2003: 5.2
                if ((osVersion.Major == 5) && (osVersion.Minor == 2))
                    return WinOSVer.Win2003;

                // Vista  (2008): 6.0
                if ((osVersion.Major == 6) && (osVersion.Minor == 0))
                    return WinOSVer.WinVista2008;

                // Win7: 6.1
                if ((osVersion.Major == 6) && (osVersion.Minor == 1))
                    return WinOSVer.Win7;

                // Win8: 6.2
                if ((osVersion.Major == 6) && (osVersion.Minor == 2))
                    return WinOSVer.Win8;

                // Win8.1: 6.3
                if ((osVersion.Major == 6) && (osVersion.Minor == 3))
                    return WinOSVer.Win81;

                // Win10: 10.0
                if ((osVersion.Major == 10) && (osVersion.Minor == 0))
                    return WinOSVer.Win10;
            } // Platform.Win32NT

            // Something we are not aware of
            return WinOSVer.Unknown;
        }

        // Convert to a string to say, what Windows
        public static string getOSString()
        {

            // The service-pack text, which may be empty, is appended to the release name.
            WinOSVer os = getOS();
            string version = System.Environment.OSVersion.ServicePack;

            // Windows 95 has no case of its own, so it falls through to default like Unknown.
            switch (os)
            {
                case WinOSVer.Win98:
                    return "Windows 98 " + version;
                case WinOSVer.WinME:
                    return "Windows ME " + version;
                case WinOSVer.WinNT4:
                    return "Windows NT4 " + version;
                case WinOSVer.Win2000:
                    return "Windows 2000 " + version;
                case WinOSVer.WinXP:
                    return "Windows XP " + version;
                case WinOSVer.Win2003:
                    return "Windows Server 2003 " + version;
                case WinOSVer.WinVista2008:
                    return "Windows Vista/Windows Server 2008  " + version;
                case WinOSVer.Win7:
                    return "Windows 7" + version;
                case WinOSVer.Win8:
                    return "Windows 8" + version;
                case WinOSVer.Win81:
                    return "Windows 8.1" + version;
                case WinOSVer.Win10:
                    return "Windows 10" + version;

                // Unknown systems fall back to the runtime's full version string, which already
                // names the platform, version and service pack.
                case WinOSVer.Unknown:
                default:
                    return System.Environment.OSVersion.VersionString;
            }
        }

    };
}
