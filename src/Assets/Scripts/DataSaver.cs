/*
 * Keeps typed key/value settings in three static dictionaries and persists them to PlayerPrefs as
 * one encrypted blob plus a hash of it. Save writes every int, then every float, then every string
 * as key:value lines, closing each group with a '-' line. It DES-encrypts and Base64-encodes that
 * text, and stores an MD5 of the Base64 under myHash. Load recomputes that hash and, only when it
 * matches, decrypts and hands the text to parse, which rebuilds the dictionaries. Getters and
 * setters touch only memory, so changes persist only after Save with all set.
 */
using UnityEngine;

using System.Collections.Generic;
using System;
using System.Text;
using System.Security.Cryptography;

namespace AssemblyCSharp
{
    public class DataSaver
    {
        /// <summary>
        /// PlayerPrefs names for the encrypted blob and for its hash.
        /// </summary>
        public const string myKey = "allDataToSave";
        public const string myHash = "allDataHash";

        static Dictionary<string, int> intDict = new Dictionary<string, int>();
        static Dictionary<string, float> floatDict = new Dictionary<string, float>();
        static Dictionary<string, string> stringDict = new Dictionary<string, string>();

        /// <summary>
        /// True after a first run or a good load, false after a hash mismatch, and false until Load
        /// runs.
        /// </summary>
        public static bool loadedOK = false;

        /// <summary>
        /// Inserts or overwrites, so a repeated key keeps its last value; SetFloat and SetString
        /// work the same way.
        /// </summary>
        public static void SetInt(string key, int val)
        {
            if (intDict.ContainsKey(key))
                intDict[key] = val;
            else intDict.Add(key, val);
        }
        public static void RemoveIntKey(string key)
        {
            intDict.Remove(key);
        }
        public static void RemoveStringKey(string key)
        {
            stringDict.Remove(key);
        }
        public static void SetFloat(string key, float val)
        {
            if (floatDict.ContainsKey(key))
                floatDict[key] = val;
            else floatDict.Add(key, val);
        }
        public static void SetString(string key, string val)
        {
            if (stringDict.ContainsKey(key))
                stringDict[key] = val;
            else stringDict.Add(key, val);
        }

        public static bool hasIntKey(string key)
        {
            return intDict.ContainsKey(key);
        }

        /// <summary>
        /// A missing key and a stored value equal to the default look the same here; hasIntKey
        /// tells them apart for ints.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            if (intDict.ContainsKey(key))
                return intDict[key];
            return defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0)
        {
            if (floatDict.ContainsKey(key))
                return floatDict[key];
            return defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            if (stringDict.ContainsKey(key))
                return stringDict[key];
            return defaultValue;
        }

        /// <summary>
        /// Rebuilds all three dictionaries from Save's text format; any earlier in-memory values
        /// are dropped first, even when the text is empty.
        /// </summary>
        public static void parse(string str)
        {
            intDict.Clear();
            floatDict.Clear();
            stringDict.Clear();

            if (str == string.Empty) return;

            // Strips carriage returns so CRLF and LF text split the same way.
            string[] lines = str.Replace("\r", string.Empty).Split('\n');

            int num = 0;
            for (; num < lines.Length; num++)
            {
                // break skips the loop's own num++, so the marker is stepped over by hand and the
                // next section starts on its first entry.
                if (lines[num] == "-") { num++; break; }
                // Int and float lines split on every ':' and use only parts 0 and 1, so keys must
                // not contain ':'.
                string[] lineparts = lines[num].Split(':');
                // A malformed or blank line is logged and skipped; the rest of the section still
                // loads.
                if (lineparts.Length < 2)
                {
                    Debug.LogError("DATASAVER::LOAD() - wrong number of line parts (int)");
                    continue;
                }
                int v = 0;
                if (int.TryParse(lineparts[1], out v))
                    SetInt(lineparts[0], v);
                else Debug.LogError("DATASAVER::LOAD() - not num(int): " + lineparts[1] + "for key: " + lineparts[0]);
            }

            for (; num < lines.Length; num++)
            {
                if (lines[num] == "-") { num++; break; }
                string[] lineparts = lines[num].Split(':');
                if (lineparts.Length < 2)
                {
                    Debug.LogError("DATASAVER::LOAD() - wrong number of line parts (float)");
                    continue;
                }
                float v = 0;
                if (float.TryParse(lineparts[1], out v))
                    SetFloat(lineparts[0], v);
                else Debug.LogError("DATASAVER::LOAD() - not num(float): " + lineparts[1] + "for key: " + lineparts[0]);
            }

            for (; num < lines.Length; num++)
            {
                if (lines[num] == "-") { num++; break; }

                // Splitting into at most two parts lets string values contain ':', e.g. "name:a:b"
                // gives key "name" and value "a:b".
                string[] lineparts = lines[num].Split(new char[] { ':' }, 2);
                if (lineparts.Length < 2)
                {
                    Debug.LogError("DATASAVER::LOAD() - wrong number of line parts (string) " + lineparts.Length);
                    continue;
                }
                SetString(lineparts[0], lineparts[1]);
            }
        }

    	/// <summary>
    	/// Base64 of the MD5 of the UTF-8 bytes; the 16-byte digest becomes 24 characters.
    	/// </summary>
    	public static string genHash(string str)
    	{
            byte[] ToBytes = System.Text.Encoding.UTF8.GetBytes(str);
            MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
            byte[] HashedBytes = HashProvider.ComputeHash(ToBytes);
            return System.Convert.ToBase64String(HashedBytes, 0, HashedBytes.Length);
    	}

        public static void Load()
        {
            // No saved blob counts as a successful first run with empty data.
            if (PlayerPrefs.HasKey(DataSaver.myKey) == false)
            {
                parse(string.Empty);
                loadedOK = true;
            }
            else
            {
                string enc = PlayerPrefs.GetString(DataSaver.myKey, string.Empty);
                string savedHash = PlayerPrefs.GetString(DataSaver.myHash, string.Empty);
                string computedHash = DataSaver.genHash(enc);

                // On a mismatch the stored data is not loaded; memory starts empty, and the next
                // Save overwrites what is in PlayerPrefs.
                if(savedHash != computedHash)
                {
                    parse(string.Empty);
                    loadedOK = false;
                }
                else
                {
                    // Reverses encrypt step by step. The key and IV must match encrypt byte for
                    // byte, or existing saves can no longer be read.
                    byte[] stringEnc = System.Convert.FromBase64String(enc);

                    DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();
                    cryptic.Key = System.Text.Encoding.UTF8.GetBytes("12Xasked");
                    cryptic.IV = System.Text.Encoding.UTF8.GetBytes("notAgain");
                    ICryptoTransform transform = cryptic.CreateDecryptor();
                    byte[] result = transform.TransformFinalBlock(stringEnc, 0, stringEnc.Length);
                    cryptic.Clear();
                    string str = System.Text.Encoding.UTF8.GetString(result);
                     
                    parse(str);
                    loadedOK = true;
                }
            }
        }

        /// <summary>
        /// DES-encrypts the UTF-8 bytes and returns Base64; Load decrypts with the same key and IV.
        /// </summary>
        public static string encrypt(string str)
        {
            byte[] stringBytes = System.Text.Encoding.UTF8.GetBytes(str.ToString());

            DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();
            cryptic.Key = System.Text.Encoding.UTF8.GetBytes("12Xasked");
            cryptic.IV = System.Text.Encoding.UTF8.GetBytes("notAgain");
            ICryptoTransform transform = cryptic.CreateEncryptor();
            byte[] ret = transform.TransformFinalBlock(stringBytes, 0, stringBytes.Length);
            cryptic.Clear();

            return System.Convert.ToBase64String(ret, 0, ret.Length);
        }

        /// <summary>
        /// Serializes in the section order parse expects, in dictionary enumeration order within
        /// each section.
        /// </summary>
        public static string Save(bool all = true)
        {
            StringBuilder str = new StringBuilder();
    		
            // Each entry takes one line, so a string value holding a newline would be split and
            // misread by parse.
            foreach (string key in intDict.Keys)
            {
                str.Append(key);
                str.Append(":");
                str.AppendLine(intDict[key].ToString());
            }
            str.AppendLine("-");
            foreach (string key in floatDict.Keys)
            {
                str.Append(key);
                str.Append(":");
                str.AppendLine(floatDict[key].ToString());
            }
            str.AppendLine("-");
            foreach (string key in stringDict.Keys)
            {
                str.Append(key);
                str.Append(":");
                str.AppendLine(stringDict[key]);
            }
            str.AppendLine("-");

            // With all false, the text is only returned and nothing is stored.
            if (all)
            {
                string enc = DataSaver.encrypt(str.ToString());
                string hash = DataSaver.genHash(enc);
                // The hash covers the Base64 exactly as stored, which is the same input Load
                // hashes.
                PlayerPrefs.SetString(DataSaver.myHash, hash);
                PlayerPrefs.SetString(DataSaver.myKey, enc);
                PlayerPrefs.Save();
            }
            // Returns the plain text, not the encrypted form.
            return str.ToString();
        }
    }
}
