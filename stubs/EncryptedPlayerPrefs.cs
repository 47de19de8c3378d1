// Stand-in for the saved-values helper: each value is stored in PlayerPrefs beside a checksum made
// from the key, the value and `keys`; a value whose checksum does not match reads as missing.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class EncryptedPlayerPrefs
{
	public static string[] keys;

	static string Checksum(string key, string value)
	{
		return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(key + "\n" + value + "\n" + string.Join("\n", keys))));
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key) && PlayerPrefs.GetString(key + ".sum") == Checksum(key, PlayerPrefs.GetString(key));
	}

	public static int GetInt(string key) { return int.TryParse(GetString(key), out int i) ? i : 0; }
	public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
	public static string GetString(string key) { return HasKey(key) ? PlayerPrefs.GetString(key) : ""; }

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.SetString(key + ".sum", Checksum(key, value));
	}
}
