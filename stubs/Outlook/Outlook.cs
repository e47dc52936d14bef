// Stand-in for Microsoft Outlook's interop assembly. Outlook is a host program reached through COM,
// which this machine has not: only what PharmaDoc's frm_Mail uses is here. Display, in place of
// Outlook's compose window, writes the message as an .eml file into %TEMP%\Outlook and prints its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public enum OlImportance
    {
        olImportanceLow = 0,
        olImportanceNormal = 1,
        olImportanceHigh = 2
    }

    public class Application
    {
        public MailItem CreateItem(OlItemType ItemType)
        {
            if (ItemType != OlItemType.olMailItem)
            {
                throw new NotSupportedException("Only mail items can be created.");
            }
            return new MailItem();
        }
    }

    public class MailItem
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string HTMLBody { get; set; }
        public OlImportance Importance { get; set; } = OlImportance.olImportanceNormal;
        public Attachments Attachments { get; } = new Attachments();

        /// <summary>
        /// Writes the message as a draft .eml file (To, Subject, Importance, the HTML body and the
        /// attachments) and prints the file's path. Modal is not used.
        /// </summary>
        public void Display(object Modal)
        {
            string sFolder = Path.Combine(Path.GetTempPath(), "Outlook");
            Directory.CreateDirectory(sFolder);
            string sFile = Path.Combine(sFolder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".eml");
            string sBoundary = "=_" + Guid.NewGuid().ToString("N");

            StringBuilder sb = new StringBuilder();
            sb.Append("X-Unsent: 1\r\n");
            sb.Append("To: " + To + "\r\n");
            sb.Append("Subject: " + Subject + "\r\n");
            sb.Append("Importance: " + Importance.ToString().Replace("olImportance", "") + "\r\n");
            sb.Append("MIME-Version: 1.0\r\n");
            sb.Append("Content-Type: multipart/mixed; boundary=\"" + sBoundary + "\"\r\n\r\n");
            sb.Append("--" + sBoundary + "\r\n");
            sb.Append("Content-Type: text/html; charset=utf-8\r\n");
            sb.Append("Content-Transfer-Encoding: 8bit\r\n\r\n");
            sb.Append(HTMLBody + "\r\n");
            foreach (KeyValuePair<string, byte[]> att in Attachments.Files)
            {
                sb.Append("--" + sBoundary + "\r\n");
                sb.Append("Content-Type: application/octet-stream; name=\"" + att.Key + "\"\r\n");
                sb.Append("Content-Disposition: attachment; filename=\"" + att.Key + "\"\r\n");
                sb.Append("Content-Transfer-Encoding: base64\r\n\r\n");
                sb.Append(Convert.ToBase64String(att.Value, Base64FormattingOptions.InsertLineBreaks) + "\r\n");
            }
            sb.Append("--" + sBoundary + "--\r\n");

            File.WriteAllText(sFile, sb.ToString(), new UTF8Encoding(false));
            Console.WriteLine(sFile);
        }
    }

    public class Attachments
    {
        internal readonly List<KeyValuePair<string, byte[]>> Files = new List<KeyValuePair<string, byte[]>>();

        /// <summary>
        /// Reads the file named by Source now, so a missing or null path throws as in Outlook.
        /// DisplayName, when it is a string, names the attachment; else the file's name does.
        /// </summary>
        public void Add(object Source, object Type, object Position, object DisplayName)
        {
            string sPath = (string)Source;
            byte[] aryData = File.ReadAllBytes(sPath);
            string sName = DisplayName as string;
            Files.Add(new KeyValuePair<string, byte[]>(string.IsNullOrEmpty(sName) ? Path.GetFileName(sPath) : sName, aryData));
        }
    }
}
