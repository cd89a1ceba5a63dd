/*
 * Nested types of DecryptingLicenseProvider that run trial checks from timer callbacks and show a
 * limit message once a limit is reached. UsageChecker, DayCountChecker and LaunchCountChecker each
 * update a shared LicenseRecord while holding the lock skXQ36gFlq. Each then writes the value of
 * state.MlesAdbNH(cipherBytes, keyBytes) to a registry value, to a file beside the licensed
 * assembly through GEUCpTdQN, and to a file under CommonApplicationData, and compares a counter
 * against a limit in ProtectionSettings. On the limit they report Steps.StepCode.Expired to the
 * service registry, dispose their own timer and may show a templated message. When DwL3a4nHQ is
 * set they also start the ExpiryWatchdog reminder and call aw. UsageChecker and DayCountChecker
 * hold references to each other and raise each other's counters.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace Licensing;

internal partial class DecryptingLicenseProvider : LicenseProvider
{
	/// <summary>
	/// Pairs an object with a native-sized handle. The explicit cast to nint and ToIntPtr both
	/// return only Handle and drop WrappedObject.
	/// </summary>
	[ComVisible(true)]
	internal struct HandleWrapper
	{
		internal object WrappedObject;

		internal nint Handle;

		[SpecialName]
		public object GetWrappedObject()
		{
			return WrappedObject;
		}

		[SpecialName]
		public nint GetHandleValue()
		{
			return Handle;
		}

		public static explicit operator nint(HandleWrapper wrapper)
		{
			return wrapper.Handle;
		}

		public static nint ToIntPtr(HandleWrapper wrapper)
		{
			return wrapper.Handle;
		}

		/// <summary>
		/// Like every constructor in this file, calls SLV0fFIsptsZtjvFft17 before any field is
		/// assigned.
		/// </summary>
		public HandleWrapper(object wrappedObject, nint handle)
		{
			AppBootstrap.BaseInitializer.SLV0fFIsptsZtjvFft17();
			WrappedObject = wrappedObject;
			Handle = handle;
		}
	}

	private partial class StartupChecker
	{
		/// <summary>
		/// One-shot startup path: it reports expiry without comparing any counter, then acts on the
		/// settings flags.
		/// </summary>
		internal void RunStartupCheck(object state)
		{
			try
			{
				// The timer is disposed first, in its own try, so this callback is not scheduled
				// again and a failure there does not skip the rest.
				CheckTimer.Dispose();
			}
			catch
			{
			}
			try
			{
				// The activation state is queried again before the Pending test, so that test sees
				// any change the Active branch made. The same sequence appears in every checker
				// below.
				Services.ServiceRegistry.YqBTjT44X().gILkJBKr7(Steps.StepCode.Expired);
				if (Services.ServiceRegistry.YqBTjT44X().DhGnx8KvB() == ActivationState.n.Active)
				{
					Services.ServiceRegistry.YqBTjT44X().pajek2Kr1(Services.ServiceRegistry.YqBTjT44X().fb());
				}
				if (Services.ServiceRegistry.YqBTjT44X().DhGnx8KvB() == ActivationState.n.Pending)
				{
					Services.ServiceRegistry.YqBTjT44X().fc(Services.ServiceRegistry.YqBTjT44X().fb());
				}
				// Here the reminder timer starts whenever o3OOBr8yW is set, even when DwL3a4nHQ is
				// clear. The checkers below start it only when DwL3a4nHQ is set.
				if (settings.o3OOBr8yW)
				{
					// First tick after 90,000 ms with a 30,000 ms period. OnReminderTick disposes
					// the timer on that first tick, so normally only one tick runs. The timer is
					// created before ShowMessage, so its countdown does not wait for ShowMessage
					// to return.
					DecryptingLicenseProvider.ExpiryWatchdog.ReminderTimer = new Timer(new ExpiryWatchdog().OnReminderTick, null, 90000, 30000);
					if (settings.DwL3a4nHQ)
					{
						try
						{
							EJEnr4fG7(Process.GetCurrentProcess().MainWindowHandle, false);
						}
						catch
						{
						}
					}
					string message = settings.JoEzYRg36;
					ShowMessage(message);
				}
				// aw is reached only when DwL3a4nHQ is set, whether or not a message was shown.
				if (!settings.DwL3a4nHQ)
				{
					return;
				}
				try
				{
					aw(Gs6uv0klo(), 1);
				}
				catch
				{
				}
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// ReminderTimer is static, so every checker writes the same slot. A tick disposes whichever
	/// timer is stored there at that moment.
	/// </summary>
	private class ExpiryWatchdog
	{
		internal static Timer ReminderTimer;

		public ExpiryWatchdog()
		{
			AppBootstrap.BaseInitializer.SLV0fFIsptsZtjvFft17();
		}

		internal void OnReminderTick(object state)
		{
			// Disposed before aw runs, so a throwing aw cannot leave the reminder ticking.
			ReminderTimer.Dispose();
			try
			{
				aw(Gs6uv0klo(), 1);
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Counts ticks that fall on or after the date in settings.ehvw4hpDG and fires once the count
	/// condition holds.
	/// </summary>
	private class UsageChecker
	{
		internal Timer CheckTimer;

		/// <summary>
		/// TriggerCount is used only when settings.h6K0xBPR3 is set, as the exact UseCount that
		/// fires the check.
		/// </summary>
		internal int TriggerCount;

		/// <summary>
		/// UseCount is also raised by DayCountChecker.ValidateDays, so ticks of both checkers count
		/// toward TriggerCount.
		/// </summary>
		internal int UseCount;

		internal DayCountChecker DayChecker;

		private ProtectionSettings settings;

		private LicenseRecord state;

		private Type licensedType;

		private byte[] cipherBytes;

		private byte[] keyBytes;

		public UsageChecker(ProtectionSettings settings, LicenseRecord record, Type type, byte[] cipher, byte[] key)
		{
			AppBootstrap.BaseInitializer.SLV0fFIsptsZtjvFft17();
			// The empty arrays are overwritten a few lines later by the cipher and key arguments.
			cipherBytes = new byte[0];
			keyBytes = new byte[0];
			this.settings = settings;
			state = record;
			licensedType = type;
			cipherBytes = cipher;
			keyBytes = key;
		}

		/// <summary>
		/// The record is persisted only when the clock has not gone back. CreatedDate keeps the
		/// latest time seen, so after the clock is set back the later comparison still uses that
		/// saved time.
		/// </summary>
		internal void ValidateUsage(object timerState)
		{
			// skXQ36gFlq is shared by all three checkers, so their updates to the record and to
			// each other's counters never interleave.
			lock (skXQ36gFlq)
			{
				if (DateTime.Compare(DateTime.Now, state.CreatedDate) >= 0)
				{
					state.CreatedDate = DateTime.Now;
					try
					{
						string subKey = ConfigKeys.cd + TOVQLiEBe7 + Resources2.StringTable.UTDkkB5R8(13768);
						RegistryKey rootKey = Microsoft.Win32.Registry.CurrentUser;
						// tkCYNT6Oo() picks LocalMachine over CurrentUser. The choice is made
						// again before each open or create.
						if (tkCYNT6Oo())
						{
							rootKey = Microsoft.Win32.Registry.LocalMachine;
						}
						// The key is opened read-only to test that it exists, created if missing,
						// then opened again writable for SetValue. A missing writable key skips
						// the write without an error.
						RegistryKey registryKey = rootKey.OpenSubKey(subKey, writable: false);
						if (registryKey == null)
						{
							rootKey = Microsoft.Win32.Registry.CurrentUser;
							if (tkCYNT6Oo())
							{
								rootKey = Microsoft.Win32.Registry.LocalMachine;
							}
							registryKey = rootKey.CreateSubKey(ConfigKeys.cd + TOVQLiEBe7 + Resources2.StringTable.UTDkkB5R8(13768));
						}
						rootKey = Microsoft.Win32.Registry.CurrentUser;
						if (tkCYNT6Oo())
						{
							rootKey = Microsoft.Win32.Registry.LocalMachine;
						}
						registryKey = rootKey.OpenSubKey(ConfigKeys.cd + TOVQLiEBe7 + Resources2.StringTable.UTDkkB5R8(13768), writable: true);
						if (registryKey != null)
						{
							registryKey.SetValue(Resources2.StringTable.UTDkkB5R8(13774), state.MlesAdbNH(cipherBytes, keyBytes));
							registryKey.Close();
						}
					}
					catch
					{
					}
					// Each of the three writes has its own try, so one failed write does not stop
					// the others or the limit check.
					try
					{
						// The path is written only when it is non-empty and the file exists.
						// GEUCpTdQN gets its directory, not the file path.
						if (Resources2.StringTable.MpLUk1Ayg(licensedType.Assembly).ToString().Length > 0 && File.Exists(Resources2.StringTable.MpLUk1Ayg(licensedType.Assembly).ToString()))
						{
							GEUCpTdQN(Path.GetDirectoryName(Resources2.StringTable.MpLUk1Ayg(licensedType.Assembly).ToString()), LLhQbsRw1X, state.MlesAdbNH(cipherBytes, keyBytes));
						}
					}
					catch
					{
					}
					try
					{
						// FileMode.Create overwrites any earlier file. The path is plain
						// concatenation, so separators must come from ConfigKeys.mlfQ3vFP2 and
						// LLhQbsRw1X.
						FileStream fileStream = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ConfigKeys.mlfQ3vFP2 + LLhQbsRw1X, FileMode.Create, FileAccess.ReadWrite);
						// Encoding.Unicode is UTF-16 little-endian, two bytes per char, and
						// GetBytes writes no byte-order mark.
						byte[] bytes = Encoding.Unicode.GetBytes(state.MlesAdbNH(cipherBytes, keyBytes));
						fileStream.Write(bytes, 0, bytes.Length);
						fileStream.Close();
					}
					catch
					{
					}
				}
				if (state.CreatedDate >= settings.ehvw4hpDG)
				{
					DayChecker.HitCount++;
					UseCount++;
					// With h6K0xBPR3 set and TriggerCount 3, the check fires on the third counted
					// tick and only then, because the test is equality. Without the flag it fires
					// on the first counted tick, since UseCount was just incremented.
					if (settings.h6K0xBPR3 && TriggerCount == UseCount || !settings.h6K0xBPR3 && UseCount > 0)
					{
						try
						{
							Services.ServiceRegistry.YqBTjT44X().gILkJBKr7(Steps.StepCode.Expired);
							if (Services.ServiceRegistry.YqBTjT44X().DhGnx8KvB() == ActivationState.n.Active)
							{
								Services.ServiceRegistry.YqBTjT44X().pajek2Kr1(Services.ServiceRegistry.YqBTjT44X().fb());
							}
							if (Services.ServiceRegistry.YqBTjT44X().DhGnx8KvB() == ActivationState.n.Pending)
							{
								Services.ServiceRegistry.YqBTjT44X().fc(Services.ServiceRegistry.YqBTjT44X().fb());
							}
							// Disposed only after expiry is reported, so a throw before this point
							// leaves the timer running and the check repeats.
							CheckTimer.Dispose();
							if (settings.rcuXFp6Cx)
							{
								string text = settings.vNPRRwQBA;
								// The placeholder ConfigKeys.cg gets the limit date and
								// ConfigKeys.cKvpGNs2B gets the current time.
								text = text.Replace(ConfigKeys.cg, settings.ehvw4hpDG.ToString());
								text = text.Replace(ConfigKeys.cKvpGNs2B, DateTime.Now.ToString());
								if (settings.DwL3a4nHQ)
								{
									DecryptingLicenseProvider.ExpiryWatchdog.ReminderTimer = new Timer(new ExpiryWatchdog().OnReminderTick, null, 90000, 30000);
									try
									{
										EJEnr4fG7(Process.GetCurrentProcess().MainWindowHandle, false);
									}
									catch
									{
									}
								}
								ShowMessage(text);
							}
							if (!settings.DwL3a4nHQ)
							{
								return;
							}
							try
							{
								aw(Gs6uv0klo(), 1);
							}
							catch
							{
							}
						}
						catch
						{
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds the whole days elapsed since ExpiryDate into Quantity, then fires once Quantity passes
	/// settings.uekifTaGv.
	/// </summary>
	private class DayCountChecker
	{
		internal Timer CheckTimer;

		private ProtectionSettings settings;

		private LicenseRecord state;

		internal int TriggerDays;

		internal int HitCount;

		internal UsageChecker UsageChecker;

		private Type licensedType;

		private byte[] cipherBytes;

		private byte[] keyBytes;

		public DayCountChecker(ProtectionSettings settings, LicenseRecord record, Type type, byte[] cipher, byte[] key)
		{
			AppBootstrap.BaseInitializer.SLV0fFIsptsZtjvFft17();
			cipherBytes = new byte[0];
			keyBytes = new byte[0];
			this.settings = settings;
			state = record;
			licensedType = type;
			cipherBytes = cipher;
			keyBytes = key;
		}

		/// <summary>
		/// The counter and the persisted record change only when at least one whole day separates
		/// now from ExpiryDate.
		/// </summary>
		internal void ValidateDays(object timerState)
		{
			lock (skXQ36gFlq)
			{
				int quantity = state.Quantity;
				// The condition holds when the whole-day difference is nonzero. ExpiryDate Monday
				// 00:00 and now Wednesday 10:00 gives Days 2, so Quantity grows by 2. Because of
				// Math.Abs, a clock set two days back also adds 2.
				if (quantity != state.Quantity + Math.Abs(DateTime.Now.Subtract(state.ExpiryDate).Days))
				{
					state.Quantity += Math.Abs(DateTime.Now.Subtract(state.ExpiryDate).Days);
					// ExpiryDate is reset to midnight today, so later ticks on the same day add
					// nothing.
					DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
					state.ExpiryDate = today;
					Services.ServiceRegistry.YqBTjT44X().ehvw4hpDG(state.Quantity);
					try
					{
						string text = ConfigKeys.cd + TOVQLiEBe7 + Resources2.StringTable.UTDkkB5R8(13780);
						RegistryKey rootKey = Microsoft.Win32.Registry.CurrentUser;
						if (tkCYNT6Oo())
						{
							rootKey = Microsoft.Win32.Registry.LocalMachine;
						}
						RegistryKey registryKey = rootKey.OpenSubKey(text, writable: false);
						if (registryKey == null)
						{
							rootKey = Microsoft.Win32.Registry.CurrentUser;
							if (tkCYNT6Oo())
							{
								rootKey = Microsoft.Win32.Registry.LocalMachine;
							}
							registryKey = rootKey.CreateSubKey(text);
						}
						rootKey = Microsoft.Win32.Registry.CurrentUser;
						if (tkCYNT6Oo())
						{
							rootKey = Microsoft.Win32.Registry.LocalMachine;
						}
						registryKey = rootKey.OpenSubKey(text, writable: true);
						if (registryKey != null)
						{
							registryKey.SetValue(Resources2.StringTable.UTDkkB5R8(13786), state.MlesAdbNH(cipherBytes, keyBytes));
							registryKey.Close();
						}
					}
					catch
					{
					}
					try
					{
						if (Resources2.StringTable.MpLUk1Ayg(licensedType.Assembly).ToString().Length > 0 && File.Exists(Resources2.StringTable.MpLUk1Ayg(licensedType.Assembly).ToString()))
						{
							GEUCpTdQN(Path.GetDirectoryName(Resources2.StringTable.MpLUk1Ayg(licensedType.Assembly).ToString()), LLhQbsRw1X, state.MlesAdbNH(cipherBytes, keyBytes));
						}
					}
					catch
					{
					}
					try
					{
						FileStream fileStream = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ConfigKeys.mlfQ3vFP2 + LLhQbsRw1X, FileMode.Create, FileAccess.ReadWrite);
						byte[] bytes = Encoding.Unicode.GetBytes(state.MlesAdbNH(cipherBytes, keyBytes));
						fileStream.Write(bytes, 0, bytes.Length);
						fileStream.Close();
					}
					catch
					{
					}
				}
				// Ticks leave here until Quantity is strictly greater than the limit.
				if (state.Quantity <= settings.uekifTaGv)
				{
					return;
				}
				UsageChecker.UseCount++;
				HitCount++;
				// Same rule as UsageChecker: with h6K0xBPR3 set, fire only when HitCount equals
				// TriggerDays, otherwise whenever HitCount is positive. HitCount is also raised by
				// UsageChecker.
				if ((!settings.h6K0xBPR3 || TriggerDays != HitCount) && (settings.h6K0xBPR3 || HitCount <= 0))
				{
					return;
				}
				try
				{
					Services.ServiceRegistry.YqBTjT44X().gILkJBKr7(Steps.StepCode.Expired);
					if (Services.ServiceRegistry.YqBTjT44X().DhGnx8KvB() == ActivationState.n.Active)
					{
						Services.ServiceRegistry.YqBTjT44X().pajek2Kr1(Services.ServiceRegistry.YqBTjT44X().fb());
					}
					if (Services.ServiceRegistry.YqBTjT44X().DhGnx8KvB() == ActivationState.n.Pending)
					{
						Services.ServiceRegistry.YqBTjT44X().fc(Services.ServiceRegistry.YqBTjT44X().fb());
					}
					CheckTimer.Dispose();
					if (settings.UNFFZiwfG)
					{
						// Remaining days are clamped at zero. A limit of 30 with Quantity 32 gives
						// -2, which becomes 0.
						int num = settings.uekifTaGv - state.Quantity;
						if (num < 0)
						{
							num = 0;
						}
						string text2 = settings.WWFm9e7S6;
						// The three placeholders get the used days, the limit and the remaining
						// days.
						text2 = text2.Replace(ConfigKeys.s94v0ACiS, state.Quantity.ToString());
						text2 = text2.Replace(ConfigKeys.G8egZsG93, settings.uekifTaGv.ToString());
						text2 = text2.Replace(ConfigKeys.OiCGXjSDb, num.ToString());
						if (settings.DwL3a4nHQ)
						{
							Timer reminderTimer = new Timer(new ExpiryWatchdog().OnReminderTick, null, 90000, 30000);
							DecryptingLicenseProvider.ExpiryWatchdog.ReminderTimer = reminderTimer;
							try
							{
								EJEnr4fG7(Process.GetCurrentProcess().MainWindowHandle, false);
							}
							catch
							{
							}
						}
						ShowMessage(text2);
					}
					if (!settings.DwL3a4nHQ)
					{
						return;
					}
					try
					{
						aw(Gs6uv0klo(), 1);
					}
					catch
					{
					}
				}
				catch
				{
				}
			}
		}
	}

	/// <summary>
	/// Counts launches in state.MajorVersion and fires once it reaches settings.cr.
	/// </summary>
	private class LaunchCountChecker
	{
		internal Timer CheckTimer;

		private ProtectionSettings settings;

		private LicenseRecord state;

		private Type licensedType;

		private byte[] cipherBytes;

		private byte[] keyBytes;

		public LaunchCountChecker(ProtectionSettings settings, LicenseRecord record, Type type, byte[] cipher, byte[] key)
		{
			AppBootstrap.BaseInitializer.SLV0fFIsptsZtjvFft17();
			cipherBytes = new byte[0];
			keyBytes = new byte[0];
			this.settings = settings;
			state = record;
			licensedType = type;
			cipherBytes = cipher;
			keyBytes = key;
		}

		internal void ValidateLaunch(object timerState)
		{
			lock (skXQ36gFlq)
			{
				// Incremented and persisted on every call, before any limit test, so the count
				// survives even when the limit is far off.
				state.MajorVersion++;
				Services.ServiceRegistry.YqBTjT44X().vNPRRwQBA(state.MajorVersion);
				try
				{
					string subKey = ConfigKeys.cd + TOVQLiEBe7 + Resources2.StringTable.UTDkkB5R8(13792);
					RegistryKey rootKey = Microsoft.Win32.Registry.CurrentUser;
					if (tkCYNT6Oo())
					{
						rootKey = Microsoft.Win32.Registry.LocalMachine;
					}
					RegistryKey registryKey = rootKey.OpenSubKey(subKey, writable: false);
					if (registryKey == null)
					{
						rootKey = Microsoft.Win32.Registry.CurrentUser;
						if (tkCYNT6Oo())
						{
							rootKey = Microsoft.Win32.Registry.LocalMachine;
						}
						registryKey = rootKey.CreateSubKey(ConfigKeys.cd + TOVQLiEBe7 + Resources2.StringTable.UTDkkB5R8(13792));
					}
					rootKey = Microsoft.Win32.Registry.CurrentUser;
					if (tkCYNT6Oo())
					{
						rootKey = Microsoft.Win32.Registry.LocalMachine;
					}
					registryKey = rootKey.OpenSubKey(ConfigKeys.cd + TOVQLiEBe7 + Resources2.StringTable.UTDkkB5R8(13792), writable: true);
					if (registryKey != null)
					{
						registryKey.SetValue(Resources2.StringTable.UTDkkB5R8(13798), state.MlesAdbNH(cipherBytes, keyBytes));
						registryKey.Close();
					}
				}
				catch
				{
				}
				try
				{
					if (Resources2.StringTable.MpLUk1Ayg(licensedType.Assembly).ToString().Length > 0 && File.Exists(Resources2.StringTable.MpLUk1Ayg(licensedType.Assembly).ToString()))
					{
						GEUCpTdQN(Path.GetDirectoryName(Resources2.StringTable.MpLUk1Ayg(licensedType.Assembly).ToString()), LLhQbsRw1X, state.MlesAdbNH(cipherBytes, keyBytes));
					}
				}
				catch
				{
				}
				try
				{
					FileStream fileStream = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ConfigKeys.mlfQ3vFP2 + LLhQbsRw1X, FileMode.Create, FileAccess.ReadWrite);
					byte[] bytes = Encoding.Unicode.GetBytes(state.MlesAdbNH(cipherBytes, keyBytes));
					fileStream.Write(bytes, 0, bytes.Length);
					fileStream.Close();
				}
				catch
				{
				}
				// Fires on equality too. With settings.cr 5, the fifth call fires.
				if (state.MajorVersion < settings.cr)
				{
					return;
				}
				Services.ServiceRegistry.YqBTjT44X().gILkJBKr7(Steps.StepCode.Expired);
				if (Services.ServiceRegistry.YqBTjT44X().DhGnx8KvB() == ActivationState.n.Active)
				{
					Services.ServiceRegistry.YqBTjT44X().pajek2Kr1(Services.ServiceRegistry.YqBTjT44X().fb());
				}
				if (Services.ServiceRegistry.YqBTjT44X().DhGnx8KvB() == ActivationState.n.Pending)
				{
					Services.ServiceRegistry.YqBTjT44X().fc(Services.ServiceRegistry.YqBTjT44X().fb());
				}
				CheckTimer.Dispose();
				if (settings.cw)
				{
					// Same clamp as DayCountChecker. settings.cr 5 with MajorVersion 7 gives -2,
					// which becomes 0.
					int num = settings.cr - state.MajorVersion;
					if (num < 0)
					{
						num = 0;
					}
					string text = settings.GA0EojYxn;
					text = text.Replace(ConfigKeys.TQrl6KwQS, state.MajorVersion.ToString());
					text = text.Replace(ConfigKeys.co5Y5ylfo, settings.cr.ToString());
					text = text.Replace(ConfigKeys.GYW4STbXq, num.ToString());
					if (settings.DwL3a4nHQ)
					{
						Timer reminderTimer = new Timer(new ExpiryWatchdog().OnReminderTick, null, 90000, 30000);
						DecryptingLicenseProvider.ExpiryWatchdog.ReminderTimer = reminderTimer;
						try
						{
							EJEnr4fG7(Process.GetCurrentProcess().MainWindowHandle, false);
						}
						catch
						{
						}
					}
					ShowMessage(text);
				}
				if (!settings.DwL3a4nHQ)
				{
					return;
				}
				try
				{
					aw(Gs6uv0klo(), 1);
				}
				catch
				{
				}
			}
		}
	}

	/// <summary>
	/// The attribute makes LicenseManager use DecryptingLicenseProvider for this type.
	/// </summary>
	[LicenseProvider(typeof(DecryptingLicenseProvider))]
	private class LicenseValidator
	{
		private void ValidateLicense()
		{
			// The type is resolved from a numeric handle. LicenseManager.Validate throws
			// LicenseException when its provider grants no valid license.
			LicenseManager.Validate(Type.GetTypeFromHandle(TypeHandles.HandleProvider.e53w34m968awCm9P85taUZe(33554456)));
		}

		public LicenseValidator()
		{
			AppBootstrap.BaseInitializer.SLV0fFIsptsZtjvFft17();
		}
	}

	/// <summary>
	/// Minimal License that keeps the owner and the key string it was built with. LicenseKey
	/// returns that string.
	/// </summary>
	private class ProviderLicense : License
	{
		private object owner;

		private string licenseKey;

		public override string LicenseKey => licenseKey;

		public ProviderLicense(object owner, string key)
		{
			AppBootstrap.BaseInitializer.SLV0fFIsptsZtjvFft17();
			this.owner = owner;
			licenseKey = key;
		}

		/// <summary>
		/// Releases nothing, since the instance holds only two references.
		/// </summary>
		public override void Dispose()
		{
		}
	}

	internal partial class CustomRsa : RSA
	{
		/// <summary>
		/// Blob type tags: 1 for public and 2 for private.
		/// </summary>
		private const int blobTypePublic = 1;

		private const int blobTypePrivate = 2;

		/// <summary>
		/// Static, so the two key blobs are shared by every CustomRsa instance.
		/// </summary>
		private static byte[] publicKeyBlob;

		private static byte[] privateKeyBlob;

		private int keySizeBits;

		/// <summary>
		/// The constructors set none of these eight number fields. Only keySizeBits is set.
		/// </summary>
		private iZhxNG1XGXx3rA1FPg modulus;

		private iZhxNG1XGXx3rA1FPg exponent;

		private iZhxNG1XGXx3rA1FPg primeP;

		private iZhxNG1XGXx3rA1FPg primeQ;

		private iZhxNG1XGXx3rA1FPg dp2;

		private iZhxNG1XGXx3rA1FPg dq2;

		private iZhxNG1XGXx3rA1FPg inverseQ;

		private iZhxNG1XGXx3rA1FPg privateExponent;

		public CustomRsa()
		{
			AppBootstrap.BaseInitializer.SLV0fFIsptsZtjvFft17();
			keySizeBits = 256;
		}

		public CustomRsa(int keySize)
		{
			AppBootstrap.BaseInitializer.SLV0fFIsptsZtjvFft17();
			// Stores keySize / 8, so 2048 gives 256, the same value the parameterless constructor
			// sets.
			keySizeBits = keySize / 8;
		}
	}
}
