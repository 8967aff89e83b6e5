/*
 * Turns the save state into an XML string and back, and encrypts and decrypts that string for
 * storage. Encrypt encodes the input as UTF-8, encrypts it with Triple DES in ECB mode with PKCS7
 * padding, and returns Base64. Decrypt runs the same steps in reverse. Both derive the key the
 * same way, so only a matching pair round-trips.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public static class SaveHelper {

	public static string Serialize<T>(this T toSerialize)
	{
		// XmlSerializer writes T's public fields and properties, and T needs a parameterless
		// constructor.
		XmlSerializer xml = new XmlSerializer(typeof(T));
		StringWriter writer = new StringWriter();
		xml.Serialize(writer, toSerialize);
		return writer.ToString();
	}

	public static T Deserialize<T>(this string toDeserialize)
	{
		XmlSerializer xml = new XmlSerializer(typeof(T));
		StringReader reader = new StringReader(toDeserialize);
		return (T)xml.Deserialize(reader);
	}

	private static string hash = "SAVE_ENCRYPTION_KEY_PLACEHOLDER";

	public static string Encrypt(string input)
	{
		byte[] data = System.Text.Encoding.UTF8.GetBytes(input);
		using (MD5CryptoServiceProvider mD5 = new MD5CryptoServiceProvider())
		{
			// MD5 gives 16 bytes, which Triple DES accepts as a two-part key. Decrypt derives the
			// same bytes, and the round trip depends on that.
			byte[] Keys = mD5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(hash));
			using (TripleDESCryptoServiceProvider tripDes = new TripleDESCryptoServiceProvider() { Key = Keys, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 })
			{
				ICryptoTransform transform = tripDes.CreateEncryptor();
				byte[] result = transform.TransformFinalBlock(data, 0, data.Length);
				return System.Convert.ToBase64String(result, 0, result.Length);
			}
		}
	}

	// Decrypt the given string.  
	public static string Decrypt(string input)
	{
		// Input that is not valid Base64 throws FormatException here. Data that is not from
		// Encrypt fails in the decryptor.
		byte[] data = System.Convert.FromBase64String(input);
		using (MD5CryptoServiceProvider mD5 = new MD5CryptoServiceProvider())
		{
			byte[] Keys = mD5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(hash));
			using (TripleDESCryptoServiceProvider tripDes = new TripleDESCryptoServiceProvider() { Key = Keys, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 })
			{
				ICryptoTransform transform = tripDes.CreateDecryptor();
				byte[] result = transform.TransformFinalBlock(data, 0, data.Length);
				return System.Text.Encoding.UTF8.GetString(result);
			}
		}
	}   


}
