/*
 * Encodes the input string to bytes, pushes them through a CBC-mode Rijndael transform from
 * CreateEncryptor2 using the static key and IV, collects the output in a MemoryStream, and returns
 * it as Base64 text.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Licensing
{
	internal partial class DecryptingLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// 32 bytes gives a 256-bit key.
		/// </summary>
		private static readonly byte[] Key = new byte[32];

		/// <summary>
		/// 16 bytes matches Rijndael's default 128-bit block, the IV length CBC expects.
		/// </summary>
		private static readonly byte[] InitializationVector = new byte[16];

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string DecryptString(string value)
		{
			byte[] key = Key;
			byte[] iv = InitializationVector;
			RijndaelManaged rijndaelManaged = new RijndaelManaged();
			SetCipherMode(rijndaelManaged, CipherMode.CBC);
			ICryptoTransform transform = (ICryptoTransform)CreateEncryptor2(rijndaelManaged, key, iv);
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
			byte[] input = (byte[])GetEncodingBytes(GetUnicodeEncoding(), value);
			WriteStream(cryptoStream, input, 0, input.Length);
			// Runs before the buffer is read so any final block still held by the crypto stream
			// reaches memoryStream.
			FlushCryptoStream(cryptoStream);
			byte[] output = (byte[])MemoryStreamToArray(memoryStream);
			CloseStream(memoryStream);
			CloseStream(cryptoStream);
			return (string)ToBase64String(output);
		}
	}
}
