using System;
using System.IO;
using System.Data;
using System.Xml;

namespace VelvaVel
{
    /// <summary>
    /// Update settings stored as the single row of the "Settings" table of a version file.
    /// </summary>
    public class SettingsInfo
    {
        /// <summary>
        /// The column named UpdaterURL holds the updater file name, see UpdaterFileName.
        /// </summary>
        internal static string dCUpdaterURLName = "UpdaterURL";
        internal static string dCFilesURLName = "FilesURL";
        internal static string dCStartFile = "StartFile";

        /// <summary>
        /// Name der Settings-Table
        /// </summary>
        internal const string SettingsTableName = "Settings";
        /// <summary>
        /// Erstellt ein DataTable mit den Spalten
        /// (UpdaterURL, FilesURL, StartFile)
        /// </summary>
        internal static DataTable GetDataTable()
        {
            // Column order matches the order described for the table.
            DataTable settingsTable = new DataTable(SettingsTableName);
            settingsTable.Columns.Add(new DataColumn(dCUpdaterURLName, typeof(string)));
            settingsTable.Columns.Add(new DataColumn(dCFilesURLName, typeof(string)));
            settingsTable.Columns.Add(new DataColumn(dCStartFile, typeof(string)));
            return settingsTable;
        }

        private string updaterFile;
        /// <summary>
        /// die UpdaterDatei (exe)
        /// </summary>
        public string UpdaterFileName { get { return updaterFile; } set { updaterFile = value; } }

        private string filesURL;
        /// <summary>
        /// Adresse des Downloadverzeichnisses
        /// </summary>
        public string FilesURL { get { return filesURL; } set { filesURL = value; } }

        private string startFile;
        /// <summary>
        /// die zu startende Datei
        /// </summary>
        public string StartFile { get { return startFile; } set { startFile = value; } }
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="VelvaVel.SettingsInfo"/> Klasse.
        /// </summary>
        /// <param name="updaterFileName">Name der Updaterdatei</param>
        /// <param name="filesURL">URL zum Dateiordner</param>
        public SettingsInfo(string filesURL, string updaterFileName, string startFile)
        {
            FilesURL = filesURL;
            UpdaterFileName = updaterFileName;
            StartFile = startFile;
        }
        public SettingsInfo(DataRow dr)
        {
            if (dr != null)
            {
                // Fields are set only for string cells; DBNull leaves them null.
                if (dr[dCUpdaterURLName] is string)
                    UpdaterFileName = Convert.ToString(dr[dCUpdaterURLName], DateiInfo.ci);
                if (dr[dCFilesURLName] is string)
                    FilesURL = Convert.ToString(dr[dCFilesURLName], DateiInfo.ci);
                if (dr[dCStartFile] is string)
                    StartFile = Convert.ToString(dr[dCStartFile], DateiInfo.ci);
            }
        }
        /// <summary>
        /// Erstelltein DataTable mit der Spalte (UpdaterURL, FilesURL, StartFile) und fügt eine SettingsInfo ein
        /// </summary>
        public static DataTable GibTableSettings(SettingsInfo sinfo)
        {
            DataTable dt = GetDataTable();
            DataRow dr = dt.NewRow();
            // A null property is stored as a missing value in the row.
            dr[dCUpdaterURLName] = sinfo.UpdaterFileName;
            dr[dCFilesURLName] = sinfo.FilesURL;
            dr[dCStartFile] = sinfo.StartFile;
            dt.Rows.Add(dr);
            return dt;
        }
        #region VersInfo ablesesen
        /// <summary>
        /// Lese Versionsinfos aus einer VersInfo Datei ab
        /// </summary>
        public static SettingsInfo SettingsInfoAblesen(string versInfofilePfad)
        {
            using (DataSet ds = new DataSet())
                try
                {
                    // DTD processing is prohibited and no resolver is used when reading the XML.
                    using (XmlReader reader = XmlReader.Create(versInfofilePfad, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                        ds.ReadXml(reader, XmlReadMode.ReadSchema);
                    if (ds.Tables[SettingsTableName].Rows.Count == 1)
                        return new SettingsInfo(ds.Tables[SettingsTableName].Rows[0]);
                }
                catch (Exception) { }
            return null;
        }
        #endregion VersInfo ablesesen
    }
}
