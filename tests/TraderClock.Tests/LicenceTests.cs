/*
 * Drives the licence checkers directly, using reflection for their private members, and checks
 * what they save and when they mark the shared session Expired. Checker gives each checker a timer
 * that never fires, so a test runs a tick itself by calling its callback through Tick. Stored
 * decrypts a saved state with the provider's own key and IV and asserts that it parses. The
 * start-up path runs on timers, so those tests poll with WaitFor.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Licensing;
using Microsoft.Win32;
using Xunit;
using ProtectionSettings = Licensing.DecryptingLicenseProvider.ProtectionSettings;
using LicenseRecord = Licensing.DecryptingLicenseProvider.LicenseRecord;
using ConfigKeys = Licensing.DecryptingLicenseProvider.ConfigKeys;

namespace TraderClock.Tests
{
    /// <summary>
    /// The licence layer, run for real. Its stores and its session are process-wide, so these tests
    /// run one at a time, and each starts from no stored state and a session that has not expired.
    /// </summary>
    public class LicenceTests
    {
        /// <summary>
        /// One flag set finds both static and instance private members: the fields, the nested
        /// types' fields and the methods.
        /// </summary>
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        /// <summary>
        /// The private key and IV of the provider, so the tests encrypt and decrypt exactly as the
        /// checkers do.
        /// </summary>
        private static readonly byte[] Key = (byte[])typeof(DecryptingLicenseProvider).GetField("Key", Hidden).GetValue(null);
        private static readonly byte[] InitializationVector = (byte[])typeof(DecryptingLicenseProvider).GetField("InitializationVector", Hidden).GetValue(null);
        // The registry keys of the usage, day and launch checkers, and their stores on disk.
        private static readonly int[] RegistryKeys = { 13768, 13780, 13792 };
        /// <summary>
        /// The same path that ReadStoredState builds for its last place to look.
        /// </summary>
        private static readonly string CommonStateFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ConfigKeys.mlfQ3vFP2 + DecryptingLicenseProvider.LLhQbsRw1X;
        /// <summary>
        /// Licensed is nested here, so its assembly, and so the folder of ReadStoredState's second
        /// file, is this test assembly's.
        /// </summary>
        private static readonly string AssemblyStateFile = Path.Combine(Path.GetDirectoryName(typeof(LicenceTests).Assembly.Location), DecryptingLicenseProvider.LLhQbsRw1X);

        /// <summary>
        /// Gives LicenseManager a type that carries the provider attribute.
        /// </summary>
        [LicenseProvider(typeof(DecryptingLicenseProvider))]
        private class Licensed
        {
        }

        public LicenceTests()
        {
            // With false, DeleteSubKeyTree does not throw when the key is absent.
            foreach (int key in RegistryKeys)
                StateRoot().DeleteSubKeyTree(RegistryKeyName(key), false);
            File.Delete(CommonStateFile);
            File.Delete(AssemblyStateFile);
            // Only the status is reset. A Pending state left by pajek2Kr1 stays as it is.
            Services.ServiceRegistry.YqBTjT44X().gILkJBKr7(Steps.StepCode.None);
        }

        private static RegistryKey StateRoot()
        {
            // The same choice of hive that ReadStoredState makes, so the tests read and clear the
            // keys the checkers use.
            return DecryptingLicenseProvider.tkCYNT6Oo() ? Registry.LocalMachine : Registry.CurrentUser;
        }

        private static string RegistryKeyName(int offset)
        {
            // Each checker's key name is the shared prefix and the assembly name, followed by its
            // offset's string.
            return ConfigKeys.cd + DecryptingLicenseProvider.TOVQLiEBe7 + Resources2.StringTable.UTDkkB5R8(offset);
        }

        /// <summary>
        /// Checks the status only, not whether the state is Active or Pending.
        /// </summary>
        private static bool Expired()
        {
            return Services.ServiceRegistry.YqBTjT44X().fb() == Steps.StepCode.Expired;
        }

        /// <summary>
        /// Terms whose notices and ending are off, so that no message box shows and the process lives.
        /// </summary>
        private static ProtectionSettings Quiet()
        {
            // The counts and the date keep their defaults: 30 days, 100 launches, and the end of
            // 2027.
            return new ProtectionSettings { o3OOBr8yW = false, rcuXFp6Cx = false, UNFFZiwfG = false, cw = false, DwL3a4nHQ = false };
        }

        private static object Checker(string name, ProtectionSettings settings, LicenseRecord record)
        {
            Type type = typeof(DecryptingLicenseProvider).GetNestedType(name, BindingFlags.NonPublic);
            // These five arguments match the checker constructors that StartChecks calls.
            object checker = Activator.CreateInstance(type, settings, record, typeof(Licensed), Key, InitializationVector);
            // A timer built with only a callback never fires, so ticks happen only through Tick.
            type.GetField("CheckTimer", Hidden).SetValue(checker, new Timer(_ => { }));
            return checker;
        }

        /// <summary>
        /// A day checker and a usage checker linked to each other, as GetLicense links them.
        /// </summary>
        private static (object day, object usage) LinkedCheckers(ProtectionSettings settings, LicenseRecord record)
        {
            object day = Checker("DayCountChecker", settings, record);
            object usage = Checker("UsageChecker", settings, record);
            // The same cross-link that StartChecks makes between these two checkers.
            day.GetType().GetField("UsageChecker", Hidden).SetValue(day, usage);
            usage.GetType().GetField("DayChecker", Hidden).SetValue(usage, day);
            return (day, usage);
        }

        private static void Tick(object checker, string method)
        {
            // A timer callback takes one state argument, and StartChecks' timers pass null for it.
            checker.GetType().GetMethod(method, Hidden).Invoke(checker, new object[] { null });
        }

        private static LicenseRecord Stored(string text)
        {
            LicenseRecord record = new LicenseRecord();
            // The test fails at this point if the text does not decrypt and parse.
            Assert.True(record.ParseLicenseData(text, Key, InitializationVector));
            return record;
        }

        private static bool WaitFor(Func<bool> condition)
        {
            // This waits at most 100 × 50 ms, about 5 s. The last check is returned, so a late
            // success still passes.
            for (int tries = 0; tries < 100 && !condition(); tries++)
                Thread.Sleep(50);
            return condition();
        }

        private static string RegistryState(int key)
        {
            using (RegistryKey registryKey = StateRoot().OpenSubKey(RegistryKeyName(key)))
                return registryKey?.GetValue(Resources2.StringTable.UTDkkB5R8(key + 6)) as string;
        }

        [Fact]
        public void FirstRunGrantsLicenceAndSavesOneLaunch()
        {
            // Validate throws when no licence is granted, and the null instance is allowed here.
            Assert.NotNull(LicenseManager.Validate(typeof(Licensed), null));

            // The launch checker ticks once at start and the usage checker at once after it: wait
            // for both to have saved.
            Assert.True(WaitFor(() => RegistryState(13768) != null && RegistryState(13792) != null && File.Exists(CommonStateFile)));
            // MajorVersion holds the launch count, so the first run saves 1 in the launch key and
            // in both files.
            Assert.Equal(1, Stored(RegistryState(13792)).MajorVersion);
            Assert.Equal(1, Stored(File.ReadAllText(CommonStateFile, Encoding.Unicode)).MajorVersion);
            Assert.Equal(1, Stored(File.ReadAllText(AssemblyStateFile, Encoding.Unicode)).MajorVersion);
            Assert.False(Expired());
        }

        [Fact]
        public void LaunchLimitExpiresOnTheLastLaunch()
        {
            ProtectionSettings settings = Quiet();
            // Starting at 100 − 2 = 98, the first tick counts 99 and does not expire. The second
            // counts 100, which meets the limit.
            LicenseRecord record = new LicenseRecord { MajorVersion = settings.cr - 2 };
            object checker = Checker("LaunchCountChecker", settings, record);

            Tick(checker, "ValidateLaunch");
            Assert.False(Expired());
            Tick(checker, "ValidateLaunch");
            Assert.True(Expired());
            // The count saved on the expiring tick is the limit itself, 100.
            Assert.Equal(settings.cr, Stored(File.ReadAllText(CommonStateFile, Encoding.Unicode)).MajorVersion);
        }

        [Fact]
        public void DayLimitExpiresPastTheLastDay()
        {
            ProtectionSettings settings = Quiet();
            // The record has been used on one day, last seen 29 days ago: today is day 30.
            LicenseRecord record = new LicenseRecord { Quantity = 1, ExpiryDate = DateTime.Today.AddDays(1 - settings.uekifTaGv) };
            (object day, _) = LinkedCheckers(settings, record);

            // Quantity counts days of use and ExpiryDate is the last day seen. 1 + 29 elapsed days
            // gives 30, which meets the limit without passing it.
            Tick(day, "ValidateDays");
            Assert.False(Expired());
            Assert.Equal(settings.uekifTaGv, record.Quantity);
            // With the last day seen as yesterday, the next tick adds one day: 31 > 30, so the
            // session expires and 31 is saved.
            record.ExpiryDate = DateTime.Today.AddDays(-1);
            Tick(day, "ValidateDays");
            Assert.True(Expired());
            Assert.Equal(settings.uekifTaGv + 1, Stored(File.ReadAllText(CommonStateFile, Encoding.Unicode)).Quantity);
        }

        [Fact]
        public void ExpiryDateHoldsWhenTheClockIsSetBack()
        {
            ProtectionSettings settings = Quiet();
            // An expiry date two days ahead, so today is still inside the evaluation.
            settings.ehvw4hpDG = DateTime.Today.AddDays(2);
            LicenseRecord record = new LicenseRecord { CreatedDate = DateTime.Today };
            (_, object usage) = LinkedCheckers(settings, record);

            Tick(usage, "ValidateUsage");
            Assert.False(Expired());
            // A last-seen date at the expiry date, later than the clock: it stays, and expires.
            record.CreatedDate = settings.ehvw4hpDG;
            Tick(usage, "ValidateUsage");
            Assert.True(Expired());
            // The later last-seen date is kept rather than replaced by today's clock.
            Assert.Equal(settings.ehvw4hpDG, record.CreatedDate);
        }

        [Fact]
        public void UnreadableStoredStateExpiresAtStart()
        {
            // Text that ParseLicenseData cannot read, placed where ReadStoredState finds it when
            // no registry key exists.
            File.WriteAllText(CommonStateFile, "not a stored state", Encoding.Unicode);

            // Quiet settings, so the StartupChecker shows no box and does not end the test
            // process.
            typeof(DecryptingLicenseProvider).GetMethod("StartChecks", Hidden).Invoke(null, new object[] { Quiet(), typeof(Licensed) });

            // The StartupChecker ticks on its own timer, so the test polls for the expiry.
            Assert.True(WaitFor(Expired));
            // The unreadable state is left on disk unchanged.
            Assert.Equal("not a stored state", File.ReadAllText(CommonStateFile, Encoding.Unicode));
        }

        [Fact]
        public void StateRoundTripsThroughItsEncryptedForm()
        {
            // ulong.MaxValue checks that the serial number's full range survives the text form,
            // and 28 February checks the yyyyMMdd dates.
            LicenseRecord record = new LicenseRecord
            {
                UserCount = 3, MajorVersion = 42, Quantity = 7, Revision = 5, SerialNumber = ulong.MaxValue,
                CreatedDate = new DateTime(2026, 2, 28), ExpiryDate = new DateTime(2027, 12, 31), Customer = "Ada"
            };

            LicenseRecord stored = Stored(record.MlesAdbNH(Key, InitializationVector));

            Assert.Equal((3, 42, 7, 5, ulong.MaxValue, "Ada"), (stored.UserCount, stored.MajorVersion, stored.Quantity, stored.Revision, stored.SerialNumber, stored.Customer));
            Assert.Equal((record.CreatedDate, record.ExpiryDate), (stored.CreatedDate, stored.ExpiryDate));
        }

        [Fact]
        public void DecryptStringOutputDecryptsBackWithTheProvidersKey()
        {
            string text = ConfigKeys.CustomerKey + "|Grace Hopper";

            // The output of DecryptString parses back with the provider's key and IV, giving the
            // customer from the plain key|value text.
            Assert.Equal("Grace Hopper", Stored(DecryptingLicenseProvider.DecryptString(text)).Customer);
        }

        [Fact]
        public void UnreadableValuesAreRefused()
        {
            LicenseRecord record = new LicenseRecord();

            // An unparsable count makes ParseLicenseData return false. Text that is not Base64
            // throws FormatException instead, which StartChecks catches.
            Assert.False(record.ParseLicenseData(DecryptingLicenseProvider.DecryptString(ConfigKeys.CountKey + "|many"), Key, InitializationVector));
            Assert.Throws<FormatException>(() => record.ParseLicenseData("not Base64!", Key, InitializationVector));
            // ParseDate reads eight characters, so a four-character date throws instead of
            // returning a value.
            Assert.Throws<ArgumentOutOfRangeException>(() => record.ParseDate("2026"));
        }

        [Fact]
        public void RsaKeySurvivesExportAndImport()
        {
            RSAParameters key;
            using (RSA rsa = RSA.Create())
                key = rsa.ExportParameters(true);
            DecryptingLicenseProvider.CustomRsa customRsa = new DecryptingLicenseProvider.CustomRsa();

            customRsa.ImportParameters(key);
            RSAParameters exported = customRsa.ExportParameters(true);

            // xUnit compares these nested arrays element by element, not by reference.
            Assert.Equal(new[] { key.Modulus, key.Exponent, key.P, key.Q, key.DP, key.DQ, key.InverseQ, key.D },
                new[] { exported.Modulus, exported.Exponent, exported.P, exported.Q, exported.DP, exported.DQ, exported.InverseQ, exported.D });
            // A public-only export leaves the private exponent null.
            Assert.Null(customRsa.ExportParameters(false).D);
        }
    }
}
