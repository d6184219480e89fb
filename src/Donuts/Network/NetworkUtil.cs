using System;
using System.Security.Cryptography;
using System.Text;

namespace Donuts.Network
{
	// HMAC-SHA1 as lowercase hex; TripleDES-CBC/PKCS7 with Base64 iv and data,
	// the key's UTF-8 bytes cut or zero-padded to 24 bytes.
	public static class NetworkUtil
	{
		public static string MakeSignature( string key, string text ) {
			// SHA1 gives 20 bytes, so the signature is always 40 hex characters.
			using( var hmac = new HMACSHA1( Encoding.UTF8.GetBytes( key ) ) ) {
				var hash = hmac.ComputeHash( Encoding.UTF8.GetBytes( text ) );
				var sb = new StringBuilder();
				foreach( var b in hash ) sb.Append( b.ToString( "x2" ) );
				return sb.ToString();
			}
		}

		public static string DecryptByTripleDES( string key, string iv, string encrypted ) {
			var keyBytes = new byte[24];
			var raw = Encoding.UTF8.GetBytes( key );
			// Keys over 24 UTF-8 bytes are cut; shorter ones end in zero bytes.
			Buffer.BlockCopy( raw, 0, keyBytes, 0, Math.Min( raw.Length, keyBytes.Length ) );
			var data = Convert.FromBase64String( encrypted );
			using( var des = TripleDES.Create() ) {
				des.Mode = CipherMode.CBC;
				des.Padding = PaddingMode.PKCS7;
				// iv must decode to 8 bytes, the TripleDES block size. Bad Base64 in iv or data
				// throws FormatException.
				using( var decryptor = des.CreateDecryptor( keyBytes, Convert.FromBase64String( iv ) ) ) {
					return Encoding.UTF8.GetString( decryptor.TransformFinalBlock( data, 0, data.Length ) );
				}
			}
		}
	}
}
