using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Licensing
{
	internal partial class DecryptingLicenseProvider : LicenseProvider
	{
		private static readonly byte[] Key = new byte[32];

		private static readonly byte[] InitializationVector = new byte[16];

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string DecryptString(string value)
		{
			byte[] key = Key;
			byte[] iv = InitializationVector;
			RijndaelManaged rijndaelManaged = new RijndaelManaged();
			Lydks6MeRU(rijndaelManaged, CipherMode.CBC);
			ICryptoTransform transform = (ICryptoTransform)g7Jkz75X0H(rijndaelManaged, key, iv);
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
			byte[] input = (byte[])ekVQ9GVfU0(cc(), value);
			WQQQkGMJ4Y(cryptoStream, input, 0, input.Length);
			P99QQo5hMa(cryptoStream);
			byte[] output = (byte[])cwxQUkg6Jb(memoryStream);
			CxQQJUl4uq(memoryStream);
			CxQQJUl4uq(cryptoStream);
			return (string)XVfQqOGqbH(output);
		}
	}
}
