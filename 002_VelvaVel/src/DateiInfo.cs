/*
 * Describes files by relative name, size, last-write time in UTC and an optional version. It
 * builds them either from a recursive folder scan or from the Files table of a version-info XML
 * file, and can write them back into such a table. OrdnerAblesen walks the folder through
 * DateiFinden and reads version data only for .exe and .dll files. VersInfoAblesen loads the XML
 * into a DataSet and turns each row into an instance through the DataRow constructor.
 * GibTableFiles and that constructor use the same column names, so a table written by one can be
 * read by the other. The comparison operators compare two entries by version, or by date when a
 * version is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Globalization;
using System.Xml;

namespace VelvaVel
{
    public class DateiInfo
    {
        /// <summary>
        /// Column names shared by GetDataTable, GibTableFiles and the DataRow constructor; renaming
        /// one means cells stored under the old name are no longer read.
        /// </summary>
        private const string dcFileNameName = "FileName";
        private const string dcSizeName = "Size";
        private const string dcDateTimeName = "DateTime";
        private const string dcVersionName = "Version";

        /// <summary>
        /// Name der Files-Table
        /// </summary>
        internal const string FilesTableName = "Files";

        /// <summary>
        /// Fixed German culture passed to the Convert calls here and in SettingsInfo's DataRow
        /// constructor, so these conversions do not follow the machine's culture.
        /// </summary>
        public readonly static CultureInfo ci = new CultureInfo("de-DE");

        private string fileName;
        /// <summary>
        /// der Dateiname
        /// </summary>
        public string FileName { get { return fileName; } private set { fileName = value; } }

        private long fileSize;
        /// <summary>
        /// die Dateigröße in byte
        /// </summary>
        public long FileSize { get { return fileSize; } set { fileSize = value; } }

        private Version fileVersion;
        /// <summary>
        /// die Dateiversion
        /// </summary>
        public Version FileVersion { get { return fileVersion; } private set { fileVersion = value; } }

        DateTime datumUtc;
        /// <summary>
        /// das Datum der letzten Dateiänderung in UTC
        /// </summary>
        public DateTime DatumUtc { get { return datumUtc; } private set { datumUtc = value; } }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="VelvaVel.DateiInfo"/> Klasse.
        /// </summary>
        /// <param name="fileName">der Dateiname</param>
        /// <param name="Size">die Dateigröße in Byte</param>
        /// <param name="dateTime">das Datum der letzten Dateiänderung in UTC</param>
        /// <param name="version">die Version der Datei als string</param>
        public DateiInfo(string fileName, long Size, DateTime dateTime, string version)
        {
            FileName = fileName;
            FileSize = Size;
            DatumUtc = dateTime;
            // A string that Version cannot parse, such as "1" with fewer than two parts or "1.2
            // beta", is swallowed, leaving FileVersion null so the operators fall back to the
            // date.
            if (version != null)
            {
                try { FileVersion = new Version(version); }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="VelvaVel.DateiInfo"/> Klasse.
        /// </summary>
        public DateiInfo(DataRow filesDR)
        {
            if (filesDR != null)
            {
                // Each field is set only when its cell holds the expected type, so DBNull leaves
                // the default value: null, 0 or DateTime.MinValue.
                if (filesDR[dcFileNameName] is string)
                    FileName = Convert.ToString(filesDR[dcFileNameName], ci);
                if (filesDR[dcSizeName] is long )
                    FileSize = Convert.ToInt64(filesDR[dcSizeName], ci);
                if (filesDR[dcDateTimeName] is DateTime )
                    DatumUtc = Convert.ToDateTime(filesDR[dcDateTimeName],ci);
                // The parse is caught here so one bad version string leaves only this FileVersion
                // null instead of making VersInfoAblesen's catch discard the whole list.
                try
                {
                    if (filesDR[dcVersionName] is string)
                        FileVersion = new Version(Convert.ToString(filesDR[dcVersionName], ci));
                }
                catch { }
            }
        }
        /// <summary>
        /// Erstellt ein DataTable mit den Spalten 
        /// (FileName, DateTime, Version, Size)
        /// </summary>
        internal static DataTable GetDataTable()
        {
            // The column order (name, date, version, size) differs from the constructor's
            // parameter order, and GibTableFiles adds its values positionally in this order.
            DataTable filesTable = new DataTable(FilesTableName);
            filesTable.Columns.Add(new DataColumn(dcFileNameName, typeof(string)));
            filesTable.Columns.Add(new DataColumn(dcDateTimeName, typeof(DateTime)));
            filesTable.Columns.Add(new DataColumn(dcVersionName, typeof(string)));
            filesTable.Columns.Add(new DataColumn(dcSizeName, typeof(long)));
            return filesTable;
        }

        /// <summary>
        /// Compares by FileVersion only when both sides have one, otherwise by the date part of
        /// DatumUtc, so two files written on the same UTC day compare equal whatever their times.
        /// Both operands must be non-null.
        /// </summary>
        public static bool operator <(DateiInfo di1, DateiInfo di2)
        {
            if (di1.FileVersion != null && di2.FileVersion != null)
                return (di1.FileVersion < di2.FileVersion);
            else
                return (di1.DatumUtc.Date < di2.DatumUtc.Date);
        }
        public static bool operator >(DateiInfo di1, DateiInfo di2)
        {
            if (di1.FileVersion != null && di2.FileVersion != null)
                return (di1.FileVersion > di2.FileVersion);
            else
                return (di1.DatumUtc.Date > di2.DatumUtc.Date);
        }
        /// <summary>
        /// Defined as the negation of &gt;, so for equal versions, or equal dates, both &lt;= and
        /// &gt;= are true.
        /// </summary>
        public static bool operator <=(DateiInfo di1, DateiInfo di2)
        {
            return !(di1 > di2);
        }
        public static bool operator >=(DateiInfo di1, DateiInfo di2)
        {
            return !(di1 < di2);
        }
        /// <summary>
        /// Returns the summed byte count, not a DateiInfo: 1024 + 2048 gives 3072.
        /// </summary>
        public static long operator +(DateiInfo di1, DateiInfo di2)
        {
            return (di1.FileSize + di2.FileSize);
        }
        /// <summary>
        /// Empty fallback for VersText, which GibTableFiles stores in the Version column; reading
        /// that table back, the DataRow constructor fails to parse "" and leaves the version null.
        /// </summary>
        private string text = "";
        public string VersText
        {
            get { return FileVersion != null ? FileVersion.ToString() : text; }
        }
        /// <summary>
        /// der lokale Locale
        /// </summary>
        public string DatumText
        {
            // Formats the stored UTC value without converting it to local time, using the short
            // date pattern of the current thread culture.
            get { return DatumUtc.ToShortDateString(); }
        }
        public string FileSizeText
        {
            get { return GetFileSizeText(FileSize); }
        }
        public static string GetFileSizeText(long fileSize)
        {
            // Below 1,000,000 bytes the size is divided by 1024 and shown in kB, from there on
            // divided by 1048576 and shown in MB, with two decimals in the current culture. For
            // example, 512000 gives 500.00kB and 2097152 gives 2.00MB, while 999999 still shows as
            // 976.56kB.
            if (fileSize < 1000000)
                return ((fileSize / 1024D).ToString("F2") + "kB");
            else
                return ((fileSize / 1048576D).ToString("F2") + "MB");
        }
        public static DataTable GibTableFiles(IEnumerable<DateiInfo> dis)
        {
            DataTable table = GetDataTable();
            foreach (DateiInfo di in dis)
            {
                // Values are positional and must follow GetDataTable's column order.
                table.Rows.Add(di.FileName, di.DatumUtc, di.VersText, di.FileSize);
            }
            return table;
        }
        #region Dir ablesen
        /// <summary>
        /// Finde alle Dateien in einem DirectoryInfo
        /// </summary>
        /// <param name="suchFilter">*.exe</param>
        /// <param name="auchUnterordner">in Unterordnern suchen</param>
        private static FileInfo[] DateiFinden(DirectoryInfo dirInf, string suchFilter, bool auchUnterordner)
        {
            // Collects the matches in this folder, then recurses into every subfolder with the
            // same filter; a null or missing folder yields an empty array.
            List<FileInfo> result = new List<FileInfo>();
            if (dirInf != null && dirInf.Exists)
            {
                if (suchFilter != null)
                    result.AddRange(dirInf.GetFiles(suchFilter));
                else
                    result.AddRange(dirInf.GetFiles());
                if (auchUnterordner)
                {
                    DirectoryInfo[] temp = dirInf.GetDirectories();
                    foreach (DirectoryInfo dirinfo in temp)
                        result.AddRange(DateiFinden(dirinfo, suchFilter, true));
                }
            }
            return result.ToArray();
        }
        /// <summary>
        /// Lese alle Dateien aus einem Ordner
        /// </summary>
        /// <param name="directory">Vollkommener Pfad zum Ordner</param>
        public static List<DateiInfo> OrdnerAblesen(string directory)
        {
            // Returns null when the folder does not exist, otherwise a list that may be empty. It
            // skips hidden files and files in any subfolder whose name equals
            // SM_Libr.LocVersInfoFileNam, ignoring case.
            DirectoryInfo dirInfo = new DirectoryInfo(directory);
            if (dirInfo.Exists)
            {
                List<DateiInfo> dateiInfos = new List<DateiInfo>();
                FileInfo[] fileInfos = DateiFinden(dirInfo, null, true);
                foreach (FileInfo fileInfo in fileInfos)
                    if ((fileInfo.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden
                        && String.Compare(fileInfo.Name, SM_Libr.LocVersInfoFileNam, true) != 0)
                    {
                        // A trailing backslash is ensured so the stored name is relative without a
                        // leading separator, e.g. "C:\App" and "C:\App\bin\a.dll" give
                        // "bin\a.dll". Other separators (Mono: "/") become backslashes first.
                        directory = directory.Replace(Path.DirectorySeparatorChar, '\\');
                        if (!directory.EndsWith(@"\")) directory += @"\";
                        string fileName = fileInfo.FullName.Replace(Path.DirectorySeparatorChar, '\\').Replace(directory, "");
                        string version = null;
                        // The extension test ignores case; other files keep a null version and are
                        // compared by date.
                        if (String.Compare(fileInfo.Extension, ".exe", true) == 0 ||
                            String.Compare(fileInfo.Extension, ".dll", true) == 0)
                            version = System.Diagnostics.FileVersionInfo.GetVersionInfo(fileInfo.FullName).FileVersion;
                        // fileInfo.Length is the size in bytes, and LastWriteTimeUtc matches the
                        // UTC meaning of DatumUtc.
                        dateiInfos.Add(new DateiInfo(fileName, fileInfo.Length, fileInfo.LastWriteTimeUtc, version));
                    }
                return dateiInfos;
            }
            return null;
        }
        #endregion Dir ablesen
        #region VersInfo ablesesen
        /// <summary>
        /// Lese Versionsinfos aus einer VersInfo Datei ab
        /// </summary>
        public static List<DateiInfo> VersInfoAblesen(string versInfoFilePfad)
        {
            // DTDs are prohibited and no resolver is set, so no external entities are loaded. A
            // missing file, malformed XML, or an absent Files table (its indexer then returns
            // null) all end in the catch and return null.
            using (DataSet ds = new DataSet())
                try
                {
                    using (XmlReader reader = XmlReader.Create(versInfoFilePfad, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                        ds.ReadXml(reader, XmlReadMode.ReadSchema);
                    List<DateiInfo> dateiInfos = new List<DateiInfo>();
                    foreach (DataRow item in ds.Tables[FilesTableName].Rows)
                    {
                        dateiInfos.Add(new DateiInfo(item));
                    }
                    return dateiInfos;
                }
                catch (Exception) { }
            return null;
        }
        #endregion VersInfo ablesesen
        /// <summary>
        /// Names are returned in enumeration order; null names are kept.
        /// </summary>
        public static string[] GibFileNamen(IEnumerable<DateiInfo> dateiInfos)
        {
            List<string> list = new List<string>();
            foreach (DateiInfo item in dateiInfos)
            {
                list.Add(item.FileName);
            }
            return list.ToArray();
        }
        /// <summary>
        /// Builds one URL per entry through SM_Libr.GibFileURL with the given settings, in
        /// enumeration order.
        /// </summary>
        public static string[] GibUrls(SettingsInfo settInfo,IEnumerable<DateiInfo> dateiInfos)
        {
            List<string> list = new List<string>();
            foreach (DateiInfo item in dateiInfos)
            {
                list.Add(SM_Libr.GibFileURL(settInfo, item.FileName));
            }
            return list.ToArray();
        }
    }
}
