/*
 * Adds to DecryptingLicenseProvider a long run of static helpers, a table of looked-up key strings
 * and a license record that decrypts and parses license text. Most helpers cast their object
 * arguments to one concrete type and make a single library or interface call, covering reflection,
 * collections, streams, cryptography, processes, dates and setters on
 * WJayottY179BnAMBvD.IHostSession. ConfigKeys fills its static strings once, from
 * Resources2.StringTable lookups made in its static constructor. LicenseRecord.ParseLicenseData
 * decrypts Base64 text with Rijndael in CBC mode using a caller-supplied key and IV, reads the
 * result as UTF-16 and splits it into pipe-separated key/value pairs. Each key is matched against
 * the ConfigKeys strings, which the runtime fills on first access to ConfigKeys, before any
 * comparison is made.
 */
using Licensing;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;
using System.Media;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Security.Cryptography;
namespace Licensing
{
	internal partial class DecryptingLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Each helper is marked NoInlining so it stays a distinct stack frame and call target. A
		/// wrong argument type throws InvalidCastException at the cast, and a null target throws
		/// NullReferenceException at the member access.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static LicenseUsageMode GetLicenseUsageMode(object target)
		{
			// Gives the LicenseUsageMode of the context, which tells design-time use apart from
			// runtime use.
			return ((LicenseContext)target).UsageMode;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentAppDomain()
		{
			return AppDomain.CurrentDomain;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAssemblies2(object target)
		{
			// The Assembly[] comes back boxed as object, so callers must cast it back before
			// indexing it.
			return ((AppDomain)target).GetAssemblies();
		}
		/// <summary>
		/// GetHashtableEnumerator, MoveNextEnumerator, GetDictionaryEntryKey and
		/// GetDictionaryEntryValue together walk a Hashtable. MoveNextEnumerator must return true
		/// before Key or Value is read. Reading before the first move, after it returns false, or
		/// after the table changes throws InvalidOperationException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetHashtableEnumerator(object target)
		{
			return ((Hashtable)target).GetEnumerator();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDictionaryEntryKey(object target)
		{
			return ((IDictionaryEnumerator)target).Key;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDictionaryEntryValue(object target)
		{
			return ((IDictionaryEnumerator)target).Value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool MoveNextEnumerator(object target)
		{
			return ((IEnumerator)target).MoveNext();
		}
		/// <summary>
		/// The buffer is filled in place across its whole length, so its size sets how many random
		/// bytes are produced.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FillRandomBytes(object target, object buffer)
		{
			((Random)target).NextBytes((byte[])buffer);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CopyArray(object source, int sourceIndex, object destination, int destinationIndex, int length)
		{
			// Throws ArgumentException when sourceIndex plus length or destinationIndex plus
			// length runs past either array. Overlapping ranges in the same array copy as if
			// through a temporary buffer.
			Array.Copy((Array)source, sourceIndex, (Array)destination, destinationIndex, length);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToBase64Substring(object target, int offset, int length)
		{
			// Encodes only the slice from offset for length bytes. Every 3 bytes give 4
			// characters, so 6 bytes give 8 characters and 4 bytes give 8 characters with padding.
			return Convert.ToBase64String((byte[])target, offset, length);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCallingAssembly()
		{
			// GetCallingAssembly reports the caller of the method that invokes it. Because this
			// helper cannot be inlined, the result is the assembly of whoever called the helper,
			// not a frame further up.
			return System.Reflection.Assembly.GetCallingAssembly();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AssemblyNotEquals(object left, object right)
		{
			// Uses Assembly's inequality operator, so two different assemblies, or null against a
			// non-null assembly, give true.
			return (System.Reflection.Assembly)left != (System.Reflection.Assembly)right;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AddToArrayList(object target, object item)
		{
			// Returns the zero-based index at which the item was appended, which equals the count
			// before the call.
			return ((ArrayList)target).Add(item);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEntryAssembly()
		{
			// Can be null when the process was not started from a managed executable.
			return System.Reflection.Assembly.GetEntryAssembly();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExecutingAssembly()
		{
			// Gives the assembly that contains this helper, whoever calls it.
			return System.Reflection.Assembly.GetExecutingAssembly();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReplaceString(object target, object oldValue, object newValue)
		{
			return ((String)target).Replace((String)oldValue, (String)newValue);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetArrayListItem(object target, int index)
		{
			// An index below zero or not below the count throws ArgumentOutOfRangeException.
			return ((ArrayList)target)[index];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetManifestResourceNames2(object target)
		{
			return ((System.Reflection.Assembly)target).GetManifestResourceNames();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToUpperCase(object target)
		{
			// ToUpper uses the current culture, so the same text can map differently on machines
			// with different culture settings.
			return ((String)target).ToUpper();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ReadStream(object target, object buffer, int offset, int count)
		{
			// Read may return fewer bytes than count, and returns 0 only at the end of the stream.
			// Callers that need count bytes must loop.
			return ((System.IO.Stream)target).Read((byte[])buffer, offset, count);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetArrayListCount(object target)
		{
			return ((ArrayList)target).Count;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDefaultAppDomain()
		{
			return TAUmIp1ED();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBaseDirectory(object target)
		{
			return ((AppDomain)target).BaseDirectory;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DirectoryExists(object target)
		{
			// Returns false rather than throwing for a null, empty or malformed path, or when
			// access is denied.
			return System.IO.Directory.Exists((String)target);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int IndexOfInArrayList(object target, object item)
		{
			// Matches with Equals and returns -1 when the item is absent.
			return ((ArrayList)target).IndexOf(item);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSetupInformation(object target)
		{
			return ((AppDomain)target).SetupInformation;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPrivateBinPath(object target)
		{
			// PrivateBinPath is null when the domain was set up without one.
			return ((AppDomainSetup)target).PrivateBinPath;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAppDomainData(object target, object name)
		{
			// Returns null for a name that was never stored.
			return ((AppDomain)target).GetData((String)name);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFiles(object path, object searchPattern)
		{
			// Searches only the top level of the directory and returns full paths. A missing
			// directory throws DirectoryNotFoundException.
			return System.IO.Directory.GetFiles((String)path, (String)searchPattern);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentProcess()
		{
			return System.Diagnostics.Process.GetCurrentProcess();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static IntPtr GetMainWindowHandle(object target)
		{
			// IntPtr.Zero when the process has no main window, for example a console or service
			// process.
			return ((System.Diagnostics.Process)target).MainWindowHandle;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisplayMessage(object message)
		{
			// Forwards the text, cast to string, to ShowMessage.
			ShowMessage((String)message);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime GetNow()
		{
			// Local time, including the time of day.
			return DateTime.Now;
		}
		/// <summary>
		/// From here to SetHostSynced, the host helpers pass their value unchanged to one member of
		/// IHostSession. The helper name is the only local label, and the member called is the one
		/// shown in its body.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ActivationState.n GetHostSession(object target)
		{
			return ((WJayottY179BnAMBvD.IHostSession)target).DhGnx8KvB();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Steps.StepCode GetHostHandle(object target)
		{
			return ((WJayottY179BnAMBvD.IHostSession)target).fb();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostEnabled(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).VgV9QofVsb(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostVisible(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).fh(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostIndex(object target, int value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).fC5ydCN4K(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostCount(object target, int value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).fg(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostActive(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).TQrl6KwQS(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostDate(object target, DateTime value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).dOUhqNU4g(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostLocked(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).aE6fdrrVg(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostLevel(object target, int value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).EkCbX8CP5(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostTimeout(object target, int value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).ehvw4hpDG(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostOwned(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).o3OOBr8yW(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostLimit(object target, int value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).fk(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostOffset(object target, int value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).vNPRRwQBA(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostStarted(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).fl(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostRetries(object target, int value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).FAYcDm6S6(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostValid(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).fi(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostMode(object target, int value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).UNFFZiwfG(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetHostState(object target)
		{
			return ((WJayottY179BnAMBvD.IHostSession)target).Rhk9GLO86E();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearSortedList(object target)
		{
			((SortedList)target).Clear();
		}
		/// <summary>
		/// SortedList.Add throws ArgumentException for a key already present and
		/// ArgumentNullException for a null key. All keys must be comparable with each other.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddToSortedList(object target, object key, object value)
		{
			((SortedList)target).Add(key, value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostReady(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).OiCGXjSDb(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostName(object target, object value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).fe((String)value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostKey(object target, object value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).Ot49MSU0Jd((String)value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostChecked(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).qxE9jJ9md7(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostFound(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).fn(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostDirty(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).nif9Uo3m6Z(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostSealed(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).v0k9HTKCuT(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostHidden(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).Nya9pmGtYV(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostOpen(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).UaY9ijhMr7(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostPaused(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).DH69WWmQGv(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostPriority(object target, int value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).OiB9ddDtwk(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHostSynced(object target, bool value)
		{
			((WJayottY179BnAMBvD.IHostSession)target).Y1T95SVRcN(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetProcessName(object target)
		{
			// The name has no path or file extension.
			return ((Process)target).ProcessName;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetProcessesByName(object processName)
		{
			// Expects a name without extension and returns an empty array when no process matches.
			return Process.GetProcessesByName((String)processName);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AbsoluteValue(int value)
		{
			// Math.Abs throws OverflowException for int.MinValue, because its positive value does
			// not fit in an int.
			return Math.Abs(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int CompareDates(DateTime first, DateTime second)
		{
			// Gives a negative number, zero or a positive number as first is earlier than, equal
			// to or later than second. Only ticks are compared, and DateTimeKind is ignored.
			return DateTime.Compare(first, second);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsDateAfterOrEqual(DateTime first, DateTime second)
		{
			// Like CompareDates, this compares ticks only, so a local and a UTC value with the
			// same ticks count as equal.
			return first >= second;
		}
		internal static bool ReturnTrue()
		{
			return true;
		}
		internal static bool ReturnFalse()
		{
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCipherMode(object target, CipherMode mode)
		{
			((SymmetricAlgorithm)target).Mode = mode;
		}
		/// <summary>
		/// The key and IV lengths must be valid for the algorithm, or creating the transform throws
		/// CryptographicException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateEncryptor2(object target, object key, object iv)
		{
			return ((SymmetricAlgorithm)target).CreateEncryptor((byte[])key, (byte[])iv);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetUnicodeEncoding()
		{
			// UTF-16 little-endian, two bytes per character for most text, so "AB" encodes to 4
			// bytes. GetBytes writes no byte-order mark.
			return System.Text.Encoding.Unicode;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEncodingBytes(object target, object text)
		{
			return ((System.Text.Encoding)target).GetBytes((String)text);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteStream(object target, object buffer, int offset, int count)
		{
			((System.IO.Stream)target).Write((byte[])buffer, offset, count);
		}
		/// <summary>
		/// Must be called once, after the last write, to pad and emit the final block. A second
		/// call throws NotSupportedException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FlushCryptoStream(object target)
		{
			((CryptoStream)target).FlushFinalBlock();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object MemoryStreamToArray(object target)
		{
			// ToArray copies the written bytes and still works after the stream is closed.
			return ((System.IO.MemoryStream)target).ToArray();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CloseStream(object target)
		{
			((System.IO.Stream)target).Close();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToBase64String(object target)
		{
			return Convert.ToBase64String((byte[])target);
		}
		internal static bool ReturnTrueAlt()
		{
			return true;
		}
		internal static bool ReturnFalseAlt()
		{
			return false;
		}
		/// <summary>
		/// Holds the key strings that LicenseRecord compares against. Each field stays null until
		/// the static constructor has run.
		/// </summary>
		internal class ConfigKeys
		{
			internal static string cd;
			internal static string cg;
			internal static string cKvpGNs2B;
			internal static string mlfQ3vFP2;
			internal static string s94v0ACiS;
			internal static string G8egZsG93;
			internal static string OiCGXjSDb;
			internal static string TQrl6KwQS;
			internal static string co5Y5ylfo;
			internal static string GYW4STbXq;
			internal static string ValueSlot12;
			internal static string ValueSlot13;
			internal static string ValueSlot14;
			internal static string ValueSlot15;
			internal static string ValueSlot16;
			internal static string ValueSlot17;
			internal static string ValueSlot18;
			internal static string ValueSlot19;
			internal static string ValueSlot20;
			internal static string ValueSlot21;
			internal static string ValueSlot22;
			internal static string ValueSlot23;
			internal static string ValueSlot24;
			internal static string ValueSlot25;
			internal static string CountKey;
			internal static string MajorVersionKey;
			internal static string QuantityKey;
			internal static string RevisionKey;
			internal static string SerialNumberKey;
			internal static string IssuedOnKey;
			internal static string ExpiryDateKey;
			internal static string CustomerKey;
			internal static string ValueSlot34;
			internal static string ValueSlot35;
			public ConfigKeys()
			{
				// Each new instance first calls the bootstrap initializer, like the static
				// constructor and LicenseRecord's constructor.
				AppBootstrap.BaseInitializer.SLV0fFIsptsZtjvFft17();
			}
			static ConfigKeys()
			{
				// The initializer runs before any lookup. Each field then receives the string that
				// StringTable.UTDkkB5R8 returns for the number passed to it.
				AppBootstrap.BaseInitializer.SLV0fFIsptsZtjvFft17();
				cd = Resources2.StringTable.UTDkkB5R8(8058);
				cg = Resources2.StringTable.UTDkkB5R8(8108);
				cKvpGNs2B = Resources2.StringTable.UTDkkB5R8(8124);
				mlfQ3vFP2 = Resources2.StringTable.UTDkkB5R8(8162);
				s94v0ACiS = Resources2.StringTable.UTDkkB5R8(8194);
				G8egZsG93 = Resources2.StringTable.UTDkkB5R8(8232);
				OiCGXjSDb = Resources2.StringTable.UTDkkB5R8(8274);
				TQrl6KwQS = Resources2.StringTable.UTDkkB5R8(8316);
				co5Y5ylfo = Resources2.StringTable.UTDkkB5R8(8354);
				GYW4STbXq = Resources2.StringTable.UTDkkB5R8(8392);
				ValueSlot12 = Resources2.StringTable.UTDkkB5R8(8438);
				ValueSlot13 = Resources2.StringTable.UTDkkB5R8(8472);
				ValueSlot14 = Resources2.StringTable.UTDkkB5R8(8534);
				ValueSlot15 = Resources2.StringTable.UTDkkB5R8(8566);
				ValueSlot16 = Resources2.StringTable.UTDkkB5R8(8592);
				ValueSlot17 = Resources2.StringTable.UTDkkB5R8(8622);
				ValueSlot18 = Resources2.StringTable.UTDkkB5R8(8646);
				ValueSlot19 = Resources2.StringTable.UTDkkB5R8(8684);
				ValueSlot20 = Resources2.StringTable.UTDkkB5R8(8716);
				ValueSlot21 = Resources2.StringTable.UTDkkB5R8(8758);
				ValueSlot22 = Resources2.StringTable.UTDkkB5R8(8794);
				ValueSlot23 = Resources2.StringTable.UTDkkB5R8(8832);
				ValueSlot24 = Resources2.StringTable.UTDkkB5R8(8866);
				ValueSlot25 = Resources2.StringTable.UTDkkB5R8(8902);
				// CountKey through CustomerKey are the eight keys that ParseLicenseData matches
				// against. The slots around them are not read in this file.
				CountKey = Resources2.StringTable.UTDkkB5R8(8930);
				MajorVersionKey = Resources2.StringTable.UTDkkB5R8(8936);
				QuantityKey = Resources2.StringTable.UTDkkB5R8(8942);
				RevisionKey = Resources2.StringTable.UTDkkB5R8(8948);
				SerialNumberKey = Resources2.StringTable.UTDkkB5R8(8954);
				IssuedOnKey = Resources2.StringTable.UTDkkB5R8(8960);
				ExpiryDateKey = Resources2.StringTable.UTDkkB5R8(8966);
				CustomerKey = Resources2.StringTable.UTDkkB5R8(8972);
				ValueSlot34 = Resources2.StringTable.UTDkkB5R8(8978);
				ValueSlot35 = Resources2.StringTable.UTDkkB5R8(8986);
			}
		}
		internal partial class LicenseRecord
		{
			/// <summary>
			/// Filled from decrypted license text. Fields whose key is absent keep the defaults set
			/// in the constructor.
			/// </summary>
			internal DateTime CreatedDate;
			internal DateTime ExpiryDate;
			internal int UserCount;
			internal int MajorVersion;
			internal int Quantity;
			internal UInt64 SerialNumber;
			internal int Revision;
			internal string Customer;
			private string rawData;
			public LicenseRecord()
			{
				AppBootstrap.BaseInitializer.SLV0fFIsptsZtjvFft17();
				// Both dates start as today's local date at midnight, so a license without date
				// keys reads as issued and expiring today.
				CreatedDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
				ExpiryDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
				// Quantity defaults to 1. UserCount, MajorVersion, Revision and SerialNumber stay
				// 0.
				Quantity = 1;
				Customer = "";
				rawData = "";
			}
			/// <summary>
			/// Returns false only when a value fails to convert. Decryption and Base64 errors
			/// happen outside the try block and propagate as exceptions.
			/// </summary>
			internal bool ParseLicenseData(string licenseText, byte[] key, byte[] iv)
			{
				// Text that is not valid Base64 throws FormatException here, before the try block.
				byte[] cipherBytes = Convert.FromBase64String(licenseText);
				// RijndaelManaged defaults to a 128-bit block with PKCS7 padding, so the IV must
				// be 16 bytes and the key 16, 24 or 32 bytes.
				RijndaelManaged rijndael = new RijndaelManaged();
				rijndael.Mode = CipherMode.CBC;
				ICryptoTransform decryptor = rijndael.CreateDecryptor(key, iv);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write);
				cryptoStream.Write(cipherBytes, 0, cipherBytes.Length);
				// Removes the padding. A wrong key or IV usually shows up here as a
				// CryptographicException, thrown to the caller.
				cryptoStream.FlushFinalBlock();
				byte[] plainBytes = memoryStream.ToArray();
				memoryStream.Close();
				cryptoStream.Close();
				// The parameter is reused to hold the decrypted UTF-16 text.
				licenseText = System.Text.Encoding.Unicode.GetString(plainBytes, 0, plainBytes.Length);
				try
				{
					// Pairs are read as key at even positions and value at the following odd
					// position, for parts.Length / 2 pairs. For example, "A|1|B|2|X" splits into 5
					// parts, so two pairs are read and the trailing X is ignored. Keys are
					// compared case-sensitively. Unknown keys are skipped, and a repeated key
					// keeps its last value.
					string[] parts = licenseText.Split('|');
					for(int index = 0; index < parts.Length / 2; index++)
						if(parts[index * 2] == ConfigKeys.CountKey)
							UserCount = ParseInt(parts[index * 2 + 1]);
						else
							if(parts[index * 2] == ConfigKeys.MajorVersionKey)
								MajorVersion = ParseInt(parts[index * 2 + 1]);
							else
								if(parts[index * 2] == ConfigKeys.QuantityKey)
									Quantity = ParseInt(parts[index * 2 + 1]);
								else
									if(parts[index * 2] == ConfigKeys.RevisionKey)
										Revision = ParseInt(parts[index * 2 + 1]);
									else
										if(parts[index * 2] == ConfigKeys.SerialNumberKey)
											SerialNumber = ParseUlong(parts[index * 2 + 1]);
										else
											if(parts[index * 2] == ConfigKeys.IssuedOnKey)
												CreatedDate = ParseDate(parts[index * 2 + 1]);
											else
												if(parts[index * 2] == ConfigKeys.ExpiryDateKey)
													ExpiryDate = ParseDate(parts[index * 2 + 1]);
												else
													if(parts[index * 2] == ConfigKeys.CustomerKey)
														Customer = parts[index * 2 + 1];
				}
				catch
				{
					// Any conversion failure lands here. Fields assigned from earlier pairs keep
					// their new values.
					return false;
				}
				return true;
			}
			internal bool IsMatch(string value)
			{
				// True only for an exact, case-sensitive match with the single string looked up
				// from the table.
				if(value == Resources2.StringTable.UTDkkB5R8(8992))
					return true;
				return false;
			}
			internal int ParseInt(string value)
			{
				// Throws FormatException for non-numeric text and OverflowException for values
				// outside the int range.
				return Convert.ToInt32(value);
			}
			internal UInt64 ParseUlong(string value)
			{
				// A negative or too-large number throws OverflowException.
				return Convert.ToUInt64(value);
			}
			internal DateTime ParseDate(string value)
			{
				// Expects digits in the fixed layout of four for year, two for month and two for
				// day. Text shorter than 8 characters throws ArgumentOutOfRangeException, and any
				// characters after the eighth are ignored.
				string year = value.Substring(0, 4);
				string month = value.Substring(4, 2);
				string day = value.Substring(6, 2);
				// An impossible month or day, such as month 13, makes the DateTime constructor
				// throw ArgumentOutOfRangeException.
				return new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day));
			}
		}
	}
}
