// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (CodeStage): PlayerPrefs with encoded key and value.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static partial class ObscuredPrefs
    {
        const string CryptoKey = "ctr-prefs-7c1e";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static byte[] Xor(byte[] data, string mix)
        {
            byte[] k = Encoding.UTF8.GetBytes(CryptoKey + mix), r = new byte[data.Length];
            for (int i = 0; i < data.Length; i++) r[i] = (byte)(data[i] ^ k[i % k.Length] ^ (i * 31));
            return r;
        }

        public static string EncryptKey(string key) { return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(key), "")); }

        static void Put(string key, char tag, string plain)
        {
            PlayerPrefs.SetString(EncryptKey(key), Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(tag + plain), key)));
        }

        // The decoded text of the value saved under key with this type tag, or null.
        static string Take(string key, char tag)
        {
            string ek = EncryptKey(key);
            if (!PlayerPrefs.HasKey(ek)) return null;
            try
            {
                string s = Encoding.UTF8.GetString(Xor(Convert.FromBase64String(PlayerPrefs.GetString(ek, "")), key));
                return s.Length > 0 && s[0] == tag ? s.Substring(1) : null;
            }
            catch (FormatException) { return null; }
        }

        public static bool HasKey(string key) { return PlayerPrefs.HasKey(EncryptKey(key)); }

        public static void SetInt(string key, int value) { Put(key, 'i', value.ToString(Inv)); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            int v; string s = Take(key, 'i');
            return s != null && int.TryParse(s, NumberStyles.Integer, Inv, out v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value) { Put(key, 'f', value.ToString("R", Inv)); }
        public static float GetFloat(string key, float defaultValue)
        {
            float v; string s = Take(key, 'f');
            return s != null && float.TryParse(s, NumberStyles.Float, Inv, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value) { Put(key, 's', value ?? ""); }
        public static string GetString(string key, string defaultValue = "") { return Take(key, 's') ?? defaultValue; }

        public static void SetBool(string key, bool value) { Put(key, 'b', value ? "1" : "0"); }
        public static bool GetBool(string key, bool defaultValue = false)
        {
            string s = Take(key, 'b');
            return s == null ? defaultValue : s == "1";
        }
    }
}
