/*
 * Writes an embedded resource's bytes to a file and lists the assembly's manifest resource names.
 */
using System;
using System.IO;
using System.Reflection;

namespace VelvaVel
{
    public class Resource_Lib
    {
        public Stream getFile(string resourceName, string Path)
        {
            object fileObject = VelvaVel.Properties.Resources.ResourceManager.GetObject(resourceName);
            byte[] file = fileObject as byte[];

            // FileMode.Create overwrites any existing file and still leaves an empty file when the
            // resource is missing or is not a byte array.
            FileStream filestream = new FileStream(Path, FileMode.Create, FileAccess.ReadWrite);
            if (file != null) filestream.Write(file, 0, file.Length);
            filestream.Close();
            return filestream;
        }

        public string[] getNames()
        {
            return Assembly.GetAssembly(GetType()).GetManifestResourceNames();
        }
    }
}
