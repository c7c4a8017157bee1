/*
 * Turns base64 text back into strings by XORing each character with the repeating KEY; encode runs
 * the same XOR before base64, so decode(encode(s)) returns s whenever the XORed text survives the
 * UTF-8 round trip. One lazily created instance serves every caller.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System;

public class EncryptManager{

	public const String KEY = "Xf3ucTX9";
	private static EncryptManager instance;

	public static EncryptManager getInstance() {
		if (instance == null) {
			instance = new EncryptManager();
		}
		return instance;
	}

    public String decode(String text) {

		// Malformed base64 throws here, outside the try; only failures inside xorMessage become
		// null.
		byte[] decodeValue = System.Convert.FromBase64String (text);      

		string value = xorMessage(Encoding.UTF8.GetString(decodeValue));
		
		return value;
    }

    public String encode(String text) {

		byte[] encodeValue = Encoding.UTF8.GetBytes(xorMessage(text));

		String value = System.Convert.ToBase64String(encodeValue);

		return value;
    }

	private String xorMessage(String message) {
		try {
			if (message == null)
			return null;
			
			char[] keys = KEY.ToCharArray();
			char[] mesgs = message.ToCharArray();
			int ml = mesgs.Length;
			int kl = keys.Length;
			char[] newmsgs = new char[ml];
			for (int i = 0; i < ml; i++) {
				// Character i is XORed with key character i mod 8, so index 9 uses key index 1.
				newmsgs[i] = (char)(mesgs[i] ^ keys[i%kl]);
			}
			
			mesgs = null;
			keys = null;
			return new string(newmsgs);
			
		} catch (Exception) {
			return null;
		}
	}
}
