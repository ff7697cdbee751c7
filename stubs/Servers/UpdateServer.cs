// Stand-in for the game's resource-update server (VersionManager: <base>/SXParkour/Assetbundles/<platform>/AssetsList.xml
// and each file it lists); not its code. It serves the files under its folder by their URL path, and fills the
// MD5 attribute of every AssetsList.xml entry from the file that entry names, so the list always matches what is served.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace StandIn.Servers
{
    public class UpdateServer
    {
        private readonly string root;

        public UpdateServer(string dir)
        {
            root = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }

        // The bytes for a URL path, or null when no such file is under the folder.
        public byte[] Get(string urlPath)
        {
            string full = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(urlPath).TrimStart('/')));
            if (!full.StartsWith(root, StringComparison.Ordinal) || !File.Exists(full))
                return null;
            if (Path.GetFileName(full) == "AssetsList.xml")
                return ListWithMd5(full);
            return File.ReadAllBytes(full);
        }

        // The MD5 is written as the game computes it (CommonFuns.GetFileMD5): upper-case hex, no dashes.
        private static byte[] ListWithMd5(string listPath)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(listPath);
            string dir = Path.GetDirectoryName(listPath);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                var entry = node as XmlElement;
                if (entry == null) continue;
                string file = Path.Combine(dir, entry.GetAttribute("Path"));
                if (File.Exists(file))
                    entry.SetAttribute("MD5", Convert.ToHexString(MD5.HashData(File.ReadAllBytes(file))));
                else
                    Console.WriteLine("[servers] AssetsList entry names a missing file: " + file);
            }
            var output = new MemoryStream();
            using (var writer = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
                doc.Save(writer);
            return output.ToArray();
        }
    }
}
