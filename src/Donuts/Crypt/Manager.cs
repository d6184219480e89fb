/*
 * Encrypts and decrypts data with Rijndael (128-bit block, CBC, PKCS7) under one static key that
 * SetPrivateKey replaces for all later calls. Encrypt draws a fresh random IV and returns the IV
 * followed by the ciphertext. Decrypt expects that same layout, so its input must come from
 * Encrypt under the same key.
 */
using System.Security.Cryptography;
using Donuts.Common;

namespace Donuts.Crypt
{
	public static class Manager
	{
		static byte[] privateKey = "PLACEHOLDER_KEY_".ConvertByte();

		public static void SetPrivateKey(object keydata)
		{
			// The converted bytes must have a length Rijndael accepts, or assigning Key in Encrypt
			// or Decrypt throws.
			privateKey = keydata.ConvertByte();
		}

		public static byte[] Encrypt<T>(T data)
		{
			if( data == null )
				return null;

			byte[] iv;
			byte[] encrypted;
			byte[] data_bytes = data.ConvertByte();
			byte[] result = null;

			using (var r = new RijndaelManaged())
			{
				r.BlockSize = 128;
				r.KeySize = 128;
				r.Key = privateKey;
				r.Mode = CipherMode.CBC;
				r.Padding = PaddingMode.PKCS7;
				r.GenerateIV();
				iv = r.IV;

				using (ICryptoTransform encryptor = r.CreateEncryptor())
				{
					encrypted = encryptor.TransformFinalBlock(data_bytes, 0, data_bytes.Length);
					result = new byte[iv.Length + encrypted.Length];
					// 512 / 32 is 16, the IV length for a 128-bit block, so the output is 16 IV
					// bytes then the ciphertext; 5 input bytes pad to one block, giving 16 + 16 =
					// 32 bytes.
					System.Buffer.BlockCopy(iv, 0, result, 0, 512 / 32);
					System.Buffer.BlockCopy(encrypted, 0, result, 512 / 32, encrypted.Length);
				}
			}

			return result;
		}

		public static byte[] Decrypt<T>(T data)
		{
			if( data == null )
				return null;

			byte[] iv = new byte[512/32];
			byte[] data_bytes = data.ConvertByte();

			// At least one ciphertext block must follow the 16-byte IV; input of 16 bytes or fewer
			// returns null instead of throwing.
			if( data_bytes.Length <= (512/32) )
				return null;

			byte[] encrypted = new byte[data_bytes.Length - (512 / 32)];

			System.Buffer.BlockCopy(data_bytes, 0, iv, 0, 512/32);
			System.Buffer.BlockCopy(data_bytes, 512/32, encrypted, 0, data_bytes.Length - 512/32);
			byte[] result = null;

			using (var r = new RijndaelManaged())
			{
				r.BlockSize = 128;
				r.KeySize = 128;
				r.IV = iv;
				r.Key = privateKey;
				r.Mode = CipherMode.CBC;
				r.Padding = PaddingMode.PKCS7;

				using (ICryptoTransform decryptor = r.CreateDecryptor())
				{
					result = decryptor.TransformFinalBlock(encrypted, 0, encrypted.Length);
				}
			}
			return result;
		}
	}
}
