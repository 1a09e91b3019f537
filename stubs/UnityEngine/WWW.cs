// Stands in for part of the Unity engine: WWW and WWWForm. The game's server cannot be had: the
// stand-in answers as a device with no connection, at once: error set, text empty.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    // Done when made; "yield return www" resumes on the next frame.
    public class WWW
    {
        readonly string url;

        public WWW(string url)
        {
            this.url = url;
        }

        // A POST of the form (for the game's score server).
        public WWW(string url, WWWForm form)
        {
            this.url = url;
        }

        public string error
        {
            get { return "Could not connect to " + url + ": no network connection"; }
        }

        public string text
        {
            get { return string.Empty; }
        }

        // Nothing was downloaded: the texture stays as it is.
        public void LoadImageIntoTexture(Texture2D tex)
        {
        }
    }
}
