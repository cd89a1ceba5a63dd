using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace Licensing
{
	internal partial class DecryptingLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// The day and usage checkers tick at start, then once in this many milliseconds.
		/// </summary>
		private const int CheckPeriod = 60000;

		private static readonly object skXQ36gFlq = new object();

		internal static readonly string TOVQLiEBe7 = typeof(DecryptingLicenseProvider).Assembly.GetName().Name;

		internal static readonly string LLhQbsRw1X = TOVQLiEBe7 + ".lic";

		/// <summary>
		/// Grants the licence and, at run time, starts the checks of the evaluation terms.
		/// </summary>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (GetLicenseUsageMode(context) != LicenseUsageMode.Designtime)
				StartChecks(new ProtectionSettings(), type);
			return new ProviderLicense(instance, TOVQLiEBe7);
		}

		/// <summary>
		/// Reads the stored state back and starts the checkers on it. A stored state that cannot be
		/// read starts the StartupChecker alone.
		/// </summary>
		private static void StartChecks(ProtectionSettings settings, Type type)
		{
			LicenseRecord record = new LicenseRecord();
			string storedState = ReadStoredState(type);
			bool readable;
			try
			{
				readable = storedState == null || record.ParseLicenseData(storedState, Key, InitializationVector);
			}
			catch
			{
				readable = false;
			}
			if (!readable)
			{
				new StartupChecker(settings).CheckTimer.Change(0, Timeout.Infinite);
				return;
			}
			LaunchCountChecker launchChecker = new LaunchCountChecker(settings, record, type, Key, InitializationVector);
			DayCountChecker dayChecker = new DayCountChecker(settings, record, type, Key, InitializationVector);
			UsageChecker usageChecker = new UsageChecker(settings, record, type, Key, InitializationVector);
			dayChecker.UsageChecker = usageChecker;
			usageChecker.DayChecker = dayChecker;
			launchChecker.CheckTimer = new Timer(launchChecker.ValidateLaunch, null, Timeout.Infinite, Timeout.Infinite);
			dayChecker.CheckTimer = new Timer(dayChecker.ValidateDays, null, Timeout.Infinite, Timeout.Infinite);
			usageChecker.CheckTimer = new Timer(usageChecker.ValidateUsage, null, Timeout.Infinite, Timeout.Infinite);
			launchChecker.CheckTimer.Change(0, Timeout.Infinite);
			dayChecker.CheckTimer.Change(0, CheckPeriod);
			usageChecker.CheckTimer.Change(0, CheckPeriod);
		}

		/// <summary>
		/// The state the checkers saved: from the registry, else the assembly's folder, else the
		/// common application data folder. Null when none holds one.
		/// </summary>
		private static string ReadStoredState(Type type)
		{
			// Of the checkers' registry keys, the launch checker's is read: every start writes it with
			// the launch just counted, while a day or usage tick may have saved its key before that.
			RegistryKey rootKey = tkCYNT6Oo() ? Registry.LocalMachine : Registry.CurrentUser;
			using (RegistryKey registryKey = rootKey.OpenSubKey(ConfigKeys.cd + TOVQLiEBe7 + Resources2.StringTable.UTDkkB5R8(13792)))
				if (registryKey?.GetValue(Resources2.StringTable.UTDkkB5R8(13798)) is string value)
					return value;
			string assemblyPath = Resources2.StringTable.MpLUk1Ayg(type.Assembly).ToString();
			string[] files = { assemblyPath.Length > 0 ? Path.Combine(Path.GetDirectoryName(assemblyPath), LLhQbsRw1X) : "", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ConfigKeys.mlfQ3vFP2 + LLhQbsRw1X };
			foreach (string file in files)
				if (File.Exists(file))
					return File.ReadAllText(file, Encoding.Unicode);
			return null;
		}

		/// <summary>
		/// True when the program runs with administrator rights, so the machine hive can be written.
		/// </summary>
		internal static bool tkCYNT6Oo()
		{
			return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
		}

		/// <summary>
		/// Writes the state file into a folder as UTF-16LE, replacing an earlier one.
		/// </summary>
		internal static void GEUCpTdQN(string folder, string fileName, string text)
		{
			File.WriteAllBytes(Path.Combine(folder, fileName), Encoding.Unicode.GetBytes(text));
		}

		[DllImport("user32.dll", EntryPoint = "EnableWindow")]
		internal static extern bool EJEnr4fG7(IntPtr hWnd, bool enable);

		[DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess")]
		internal static extern IntPtr Gs6uv0klo();

		[DllImport("kernel32.dll", EntryPoint = "TerminateProcess")]
		internal static extern bool aw(IntPtr process, uint exitCode);

		internal static void ShowMessage(string text)
		{
			System.Windows.Forms.MessageBox.Show(text);
		}

		internal static AppDomain TAUmIp1ED()
		{
			return AppDomain.CurrentDomain;
		}

		/// <summary>
		/// The program's evaluation terms, and what the checkers do when one runs out.
		/// </summary>
		internal class ProtectionSettings
		{
			// Days of use allowed.
			internal int uekifTaGv = 30;
			// Launches allowed.
			internal int cr = 100;
			// The date the evaluation ends.
			internal DateTime ehvw4hpDG = new DateTime(2027, 12, 31);
			// Notices at start, on the expiry date, on the day limit and on the launch limit.
			internal bool o3OOBr8yW = true;
			internal bool rcuXFp6Cx = true;
			internal bool UNFFZiwfG = true;
			internal bool cw = true;
			// End the program when the evaluation has expired.
			internal bool DwL3a4nHQ = true;
			// Expire only on the tick where a checker's count meets its trigger.
			internal bool h6K0xBPR3 = false;
			internal string JoEzYRg36 = "The evaluation of this program has expired.";
			internal string vNPRRwQBA = "The evaluation ended on " + ConfigKeys.cg + ". It is now " + ConfigKeys.cKvpGNs2B + ".";
			internal string WWFm9e7S6 = "The program has been used on " + ConfigKeys.s94v0ACiS + " days of the " + ConfigKeys.G8egZsG93 + " allowed. Days left: " + ConfigKeys.OiCGXjSDb + ".";
			internal string GA0EojYxn = "The program has been started " + ConfigKeys.TQrl6KwQS + " times of the " + ConfigKeys.co5Y5ylfo + " allowed. Starts left: " + ConfigKeys.GYW4STbXq + ".";
		}

		private partial class StartupChecker
		{
			internal Timer CheckTimer;

			private ProtectionSettings settings;

			public StartupChecker(ProtectionSettings settings)
			{
				AppBootstrap.BaseInitializer.SLV0fFIsptsZtjvFft17();
				this.settings = settings;
				CheckTimer = new Timer(RunStartupCheck, null, Timeout.Infinite, Timeout.Infinite);
			}
		}

		internal partial class LicenseRecord
		{
			/// <summary>
			/// The inverse of ParseLicenseData: the fields as key|value pairs, dates as yyyyMMdd,
			/// encoded as UTF-16LE, encrypted with AES-CBC and written as Base64.
			/// </summary>
			internal string MlesAdbNH(byte[] key, byte[] iv)
			{
				string licenseText = string.Join("|", ConfigKeys.CountKey, UserCount, ConfigKeys.MajorVersionKey, MajorVersion, ConfigKeys.QuantityKey, Quantity, ConfigKeys.RevisionKey, Revision, ConfigKeys.SerialNumberKey, SerialNumber,
					ConfigKeys.IssuedOnKey, CreatedDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture), ConfigKeys.ExpiryDateKey, ExpiryDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture), ConfigKeys.CustomerKey, Customer);
				RijndaelManaged rijndael = new RijndaelManaged();
				rijndael.Mode = CipherMode.CBC;
				using (MemoryStream memoryStream = new MemoryStream())
				using (CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndael.CreateEncryptor(key, iv), CryptoStreamMode.Write))
				{
					byte[] plainBytes = Encoding.Unicode.GetBytes(licenseText);
					cryptoStream.Write(plainBytes, 0, plainBytes.Length);
					cryptoStream.FlushFinalBlock();
					return Convert.ToBase64String(memoryStream.ToArray());
				}
			}
		}

		internal partial class CustomRsa
		{
			public override RSAParameters ExportParameters(bool includePrivateParameters)
			{
				RSAParameters parameters = new RSAParameters();
				parameters.Modulus = modulus.GetBytes();
				parameters.Exponent = exponent.GetBytes();
				if (includePrivateParameters)
				{
					parameters.P = primeP.GetBytes();
					parameters.Q = primeQ.GetBytes();
					parameters.DP = dp2.GetBytes();
					parameters.DQ = dq2.GetBytes();
					parameters.InverseQ = inverseQ.GetBytes();
					parameters.D = privateExponent.GetBytes();
				}
				return parameters;
			}

			public override void ImportParameters(RSAParameters parameters)
			{
				modulus = new iZhxNG1XGXx3rA1FPg(parameters.Modulus);
				exponent = new iZhxNG1XGXx3rA1FPg(parameters.Exponent);
				primeP = new iZhxNG1XGXx3rA1FPg(parameters.P);
				primeQ = new iZhxNG1XGXx3rA1FPg(parameters.Q);
				dp2 = new iZhxNG1XGXx3rA1FPg(parameters.DP);
				dq2 = new iZhxNG1XGXx3rA1FPg(parameters.DQ);
				inverseQ = new iZhxNG1XGXx3rA1FPg(parameters.InverseQ);
				privateExponent = new iZhxNG1XGXx3rA1FPg(parameters.D);
			}
		}
	}

	/// <summary>
	/// An unsigned big integer, held as the big-endian bytes that RSAParameters carry (none for a
	/// part that a public key leaves out).
	/// </summary>
	internal class iZhxNG1XGXx3rA1FPg
	{
		private readonly byte[] value;

		public iZhxNG1XGXx3rA1FPg(byte[] value)
		{
			this.value = (byte[])value?.Clone();
		}

		internal byte[] GetBytes()
		{
			return (byte[])value?.Clone();
		}
	}
}
