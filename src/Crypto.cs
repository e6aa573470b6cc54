using System;
using System.Security.Cryptography;
using System.Text;

// Encrypts the deep-link coin-gift payload (see EncryptDecrypt) with AES under a key string, and decrypts it in
// GameControll.onAppOpenAttribution. The result is URL-safe Base64 of a random IV followed by the cipher text, as it
// travels in a link's query parameter.
public static class Crypto {

	public static string Encrypt (string plainText, string key) {
		using (Aes aes = Aes.Create ()) {
			aes.Key = deriveKey (key);
			aes.GenerateIV ();
			byte[] data = Encoding.UTF8.GetBytes (plainText);
			byte[] cipher = aes.EncryptCbc (data, aes.IV);
			byte[] all = new byte[aes.IV.Length + cipher.Length];
			Buffer.BlockCopy (aes.IV, 0, all, 0, aes.IV.Length);
			Buffer.BlockCopy (cipher, 0, all, aes.IV.Length, cipher.Length);
			return Convert.ToBase64String (all).TrimEnd ('=').Replace ('+', '-').Replace ('/', '_');
		}
	}

	public static string Decrypt (string cipherText, string key) {
		string base64 = cipherText.Replace ('-', '+').Replace ('_', '/');
		base64 = base64.PadRight (base64.Length + (4 - base64.Length % 4) % 4, '=');
		byte[] all = Convert.FromBase64String (base64);
		using (Aes aes = Aes.Create ()) {
			aes.Key = deriveKey (key);
			byte[] iv = new byte[16];
			Buffer.BlockCopy (all, 0, iv, 0, iv.Length);
			byte[] plain = aes.DecryptCbc (new ReadOnlySpan<byte> (all, iv.Length, all.Length - iv.Length), iv);
			return Encoding.UTF8.GetString (plain);
		}
	}

	static byte[] deriveKey (string key) {
		return SHA256.HashData (Encoding.UTF8.GetBytes (key));
	}
}
