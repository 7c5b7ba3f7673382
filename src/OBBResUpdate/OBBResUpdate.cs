/*
 * Plain data holders: FileSize pairs a text field with a name-to-integer size map, and VersionFile
 * keeps version text, server addresses and a forced-update URL as strings.
 */
namespace OBBResUpdate
{
    using System.Collections.Generic;

    public class FileSize
    {
        public string mText;
        public Dictionary<string, int> mSize;

        public FileSize()
        {
            this.mSize = new Dictionary<string, int>();
        }
    }
    class VersionFile
    {
        public string mText;
        public string mServerVersionFileIP;
        public string mServerIncrementPackIP;
        public string mVersion;
        public string mForceUpdateURL;
    }
}
