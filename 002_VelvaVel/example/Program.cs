/*
 * Command-line example of the VelvaVel library with two modes. Publish scans a program folder and
 * writes a version file with schema and a settings table holding the files URL into an update
 * folder. It then copies each scanned file there under its zip file name. Update downloads the
 * remote version file to a temporary file and reads the remote list, local list and settings. It
 * downloads the files the library reports as newer and lists files reported for deletion without
 * removing them. Last, it replaces the local version file with the downloaded one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using VelvaVel;

namespace VelvaVelBeispiel
{
    /// <summary>
    /// Beispiel der Bibliothek, wie ihr Aufrufer sie benutzt:
    ///   publish programmOrdner updateOrdner filesURL   - Versionsdatei und Dateien bereitstellen
    ///   update versionsDateiURL programmOrdner         - neuere Dateien herunterladen
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // The argument count is checked together with the verb, so "publish" with only three
            // arguments falls through to the usage text and exit code 1.
            if (args.Length == 4 && args[0] == "publish")
                Publish(args[1], args[2], args[3]);
            else if (args.Length == 3 && args[0] == "update")
                Update(args[1], args[2]);
            else
            {
                Console.WriteLine("publish <programFolder> <updateFolder> <filesURL>");
                Console.WriteLine("update <versionFileURL> <programFolder>");
                return 1;
            }
            return 0;
        }

        static void Publish(string programmOrdner, string updateOrdner, string filesURL)
        {
            // The same list feeds both the Files table and the copy loop, so the version file
            // describes the files that are copied.
            List<DateiInfo> dateien = DateiInfo.OrdnerAblesen(programmOrdner);
            DataSet ds = VersInfo.GibDataSet(DateiInfo.GibTableFiles(dateien), null,
                SettingsInfo.GibTableSettings(new SettingsInfo(filesURL, null, null)));

            Directory.CreateDirectory(updateOrdner);
            ds.WriteXml(Path.Combine(updateOrdner, SM_Libr.LocVersInfoFileNam), XmlWriteMode.WriteSchema);
            foreach (DateiInfo datei in dateien)
                File.Copy(SM_Libr.GibFullFilePath(programmOrdner, datei), Path.Combine(updateOrdner, SM_Libr.GibZipFileName(datei)), true);
            Console.WriteLine(dateien.Count + " Dateien bereitgestellt");
        }

        static void Update(string versionsDateiURL, string programmOrdner)
        {
            string lokaleVersDatei = Path.Combine(programmOrdner, SM_Libr.LocVersInfoFileNam);
            // The remote version file goes to a temporary file first. If a download throws, the
            // local version file is left as it was.
            string netzVersDatei = Path.GetTempFileName();
            WebClient wc = new WebClient();
            SM_Libr.Herunterladen(wc, versionsDateiURL, netzVersDatei, false);

            List<DateiInfo> netzListe = DateiInfo.VersInfoAblesen(netzVersDatei);
            SettingsInfo settings = SettingsInfo.SettingsInfoAblesen(netzVersDatei);
            List<DateiInfo> lokaleListe = DateiInfo.VersInfoAblesen(lokaleVersDatei);
            Directory.CreateDirectory(programmOrdner);
            List<DateiInfo> ordnerListe = DateiInfo.OrdnerAblesen(programmOrdner);

            foreach (DateiInfo datei in SM_Libr.GibNeuereFiles(netzListe, lokaleListe))
            {
                string ziel = SM_Libr.GibFullFilePath(programmOrdner, datei);
                SM_Libr.Herunterladen(wc, SM_Libr.GibFileURL(settings, datei.FileName), ziel, false);
                // The file gets the date from the remote list as its write time, not the time of
                // the download.
                File.SetLastWriteTimeUtc(ziel, datei.DatumUtc);
                Console.WriteLine("heruntergeladen: " + datei.FileName);
            }

            List<DateiInfo> loeschListe = SM_Libr.GibLoeschFiles(netzListe, lokaleListe, ordnerListe);
            if (loeschListe != null)
                foreach (DateiInfo datei in loeschListe)
                    Console.WriteLine("zu löschen: " + datei.FileName);

            // The local version file is replaced only after the download loop has run, and the
            // temporary copy is removed afterwards.
            File.Copy(netzVersDatei, lokaleVersDatei, true);
            File.Delete(netzVersDatei);
        }
    }
}
