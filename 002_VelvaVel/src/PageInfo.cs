/*
 * Reads the Pages table of a version-info XML file into a list of culture-code and HTML-link
 * pairs. PageInfoAblesen returns null when the file is missing or reading fails; otherwise it
 * turns each row into an instance through the DataRow constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

namespace VelvaVel
{
    public class PageInfo
    {
        internal static DataColumn dcCultureInfo = new DataColumn("CultureInfo", typeof(string));
        internal static DataColumn dcHTMLLink = new DataColumn("HTMLLink", typeof(string));
        
        private string cultureInfCode;
        public string CultureInfo { get { return cultureInfCode; } private set { cultureInfCode = value; } }
        private string htmlLink;
        public string HTMLLink { get { return htmlLink; } private set { htmlLink = value; } }
        public PageInfo(DataRow pagesDR)
        {
            if (pagesDR != null)
            {
                // Convert.ToString turns DBNull into an empty string, so missing cells give ""
                // rather than null.
                CultureInfo = Convert.ToString(pagesDR["CultureInfo"]);
                HTMLLink = Convert.ToString(pagesDR["HTMLLink"]);
            }
        }

        public static List<PageInfo> PageInfoAblesen(string versInfofilePfad)
        {
            if (File.Exists(versInfofilePfad))
                using (DataSet ds = new DataSet())
                    try
                    {
                        List<PageInfo> list = new List<PageInfo>();
                        using (XmlReader reader = XmlReader.Create(versInfofilePfad, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                            ds.ReadXml(reader, XmlReadMode.ReadSchema);
                        // Without a Pages table the indexer returns null, and the exception that
                        // follows is caught so that null is returned.
                        foreach (DataRow row in ds.Tables["Pages"].Rows)
                        {
                            list.Add(new PageInfo(row));
                        }
                        return list;
                    }
                    catch (Exception) { }
            return null;
        }
    }
}
