// Stand-in for the Anti-Cheat Toolkit's ObscuredPrefs: obscured string prefs kept in a file
// (PREFS_FILE, else prefs.json in the working folder), each value keyed-XOR encoded with a hash.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace CodeStage.AntiCheat.ObscuredTypes {
	public static class ObscuredPrefs {
		public enum DeviceLockLevel { None, Strict }

		public static DeviceLockLevel lockToDevice = DeviceLockLevel.None;
		public static Action onAlterationDetected;
		static string cryptoKey = "obscured";

		public static void SetNewCryptoKey(string key) {
			cryptoKey = key;
		}

		static string FilePath {
			get {
				string p = Environment.GetEnvironmentVariable("PREFS_FILE");
				return string.IsNullOrEmpty(p) ? Path.Combine(Directory.GetCurrentDirectory(), "prefs.json") : p;
			}
		}

		static SortedDictionary<string, string> Load() {
			string path = FilePath;
			if (!File.Exists(path))
				return new SortedDictionary<string, string>();
			try {
				return JsonSerializer.Deserialize<SortedDictionary<string, string>>(File.ReadAllText(path)) ?? new SortedDictionary<string, string>();
			} catch (JsonException) {
				// The file itself was broken from outside.
				if (onAlterationDetected != null)
					onAlterationDetected();
				return new SortedDictionary<string, string>();
			}
		}

		static byte[] Xor(byte[] data) {
			byte[] k = Encoding.UTF8.GetBytes(cryptoKey);
			byte[] r = new byte[data.Length];
			for (int i = 0; i < data.Length; i++)
				r[i] = (byte)(data[i] ^ (k.Length > 0 ? k[i % k.Length] : 0));
			return r;
		}

		static string Hash(string key, string device, string value) {
			using (SHA256 sha = SHA256.Create()) {
				byte[] h = sha.ComputeHash(Encoding.UTF8.GetBytes(cryptoKey + "\n" + key + "\n" + device + "\n" + value));
				return BitConverter.ToString(h, 0, 8).Replace("-", "");
			}
		}

		// Stored as base64(XOR(device + "\n" + value)) + "." + hash.
		public static void SetString(string key, string value) {
			string device = UnityEngine.SystemInfo.deviceUniqueIdentifier;
			SortedDictionary<string, string> prefs = Load();
			prefs[key] = Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(device + "\n" + value))) + "." + Hash(key, device, value);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs, new JsonSerializerOptions { WriteIndented = true }));
		}

		public static bool HasKey(string key) {
			return Load().ContainsKey(key);
		}

		// A value changed outside the game is reported and read as absent, as is one saved on
		// another device when locked to the device.
		public static string GetString(string key) {
			string stored;
			if (!Load().TryGetValue(key, out stored))
				return string.Empty;
			string device = null, value = null;
			try {
				int dot = stored.LastIndexOf('.');
				string plain = Encoding.UTF8.GetString(Xor(Convert.FromBase64String(stored.Substring(0, dot))));
				int nl = plain.IndexOf('\n');
				device = plain.Substring(0, nl);
				value = plain.Substring(nl + 1);
				if (Hash(key, device, value) != stored.Substring(dot + 1))
					value = null;
			} catch (Exception) {
				value = null;
			}
			if (value == null) {
				if (onAlterationDetected != null)
					onAlterationDetected();
				return string.Empty;
			}
			if (lockToDevice == DeviceLockLevel.Strict && device != UnityEngine.SystemInfo.deviceUniqueIdentifier)
				return string.Empty;
			return value;
		}
	}
}
