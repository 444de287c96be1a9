/*
 * Keeps the signed-in user's profile, flags and ids on the device as static properties. Text and
 * flag properties go through GetValue and SetValue. These name their key after the calling
 * property via CallerMemberName, so UserName uses "__UserName__". They try SecureStorage first and
 * fall back to the plain CrossSettings store only when that call throws. The ids, the device token
 * and the role use the plain store directly. SecureStorage calls are blocked on with Result or
 * Wait, so every property access is synchronous.
 */
using System;
using System.Runtime.CompilerServices;
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Utils;
using Xamarin.Essentials;
using Xamarin.Forms;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace Welritec.WE.Apps.Helpers
{
    public static class Settings
    {
        #region Constant Fields

        /// <summary>
        /// Every key uses this pattern. Renaming a property that relies on CallerMemberName changes
        /// its key, so values saved under the old name are no longer read.
        /// </summary>
        private const string SettingKey = "__{0}__";
        private static string DefaultStringValue = string.Empty;
        /// <summary>
        /// ConstituencyId and PollingStationId return this when nothing has been saved, so -1 means
        /// not set for them.
        /// </summary>
        private static int DefaultIntValue = -1;
        #endregion


        #region Property
        /// <summary>
        /// The plain store holds the ids, the device token and the role, and takes over when
        /// SecureStorage throws.
        /// </summary>
        private static ISettings AppSettings => CrossSettings.Current;
        #endregion

        #region Property settings

        /// <summary>
        /// Only the authentication token is reset. SetValue turns the null into the empty default,
        /// so on the SecureStorage path it reads back as an empty string, not null. Every other
        /// setting keeps its value.
        /// </summary>
        internal static void ClearSettings()
        {
            AuthenticationToken = null;
        }

        /// <summary>
        /// A missing key in SecureStorage gives null. The plain store is read only when the call
        /// throws; Result wraps the failure in an AggregateException, which the catch takes. A
        /// value written only to the plain store is therefore not seen while SecureStorage works.
        /// </summary>
        private static string GetValue([CallerMemberName] string memberName = "")
        {
            try
            {
                return SecureStorage.GetAsync(string.Format(SettingKey, memberName)).Result;
            }
            catch (Exception e)
            {
                return AppSettings.GetValueOrDefault(string.Format(SettingKey, memberName), DefaultStringValue);
            }
        }

        /// <summary>
        /// The write is waited for, so a SecureStorage failure, then or later, falls back to the
        /// plain store. A null value is saved as the empty default, which SecureStorage accepts.
        /// </summary>
        private static void SetValue(string value, [CallerMemberName] string memberName = "")
        {
            try
            {
                SecureStorage.SetAsync(string.Format(SettingKey, memberName), value ?? DefaultStringValue).Wait();
            }
            catch (Exception ex)
            {
                AppSettings.AddOrUpdateValue(string.Format(SettingKey, memberName), value);
            }
        }

        /// <summary>
        /// Ints go to SecureStorage as decimal text, so 12 becomes "12". The plain store keeps them
        /// as an int, which GetInt reads on its own fallback path.
        /// </summary>
        private static void SetValue(int value, [CallerMemberName] string memberName = "")
        {
            try
            {
                SecureStorage.SetAsync(string.Format(SettingKey, memberName), value.ToString()).Wait();
            }
            catch (Exception ex)
            {
                AppSettings.AddOrUpdateValue(string.Format(SettingKey, memberName), value);
            }
        }

        /// <summary>
        /// An unset key reads back as 0, because Convert.ToInt32 turns a null string into 0. The
        /// plain store keeps the number as an int, so it is read back as one.
        /// </summary>
        private static int GetInt([CallerMemberName] string memberName = "")
        {
            try
            {
                return Convert.ToInt32(SecureStorage.GetAsync(string.Format(SettingKey, memberName)).Result);
            }
            catch (Exception e)
            {
                return AppSettings.GetValueOrDefault(string.Format(SettingKey, memberName), 0);
            }
        }

        public static string UserName
        {
            get => GetValue();
            set => SetValue(value);
        }

        public static string Name
        {
            get => GetValue();
            set => SetValue(value);
        }

        public static string Address
        {
            get => GetValue();
            set => SetValue(value);
        }

        public static String CNIC
        {
            get => GetValue();
            set => SetValue(value);
        }

        public static string PollingStation
        {
            get => GetValue();
            set => SetValue(value);
        }

        public static string AuthenticationToken
        {
            get => GetValue();
            set => SetValue(value);
        }

        /// <summary>
        /// The ids build their keys with nameof and bypass SecureStorage, giving plain-store keys
        /// such as "__ConstituencyId__".
        /// </summary>
        public static int ConstituencyId
        {
            get => AppSettings.GetValueOrDefault(string.Format(SettingKey, nameof(ConstituencyId)), DefaultIntValue);
            set => AppSettings.AddOrUpdateValue(string.Format(SettingKey, nameof(ConstituencyId)), value);
        }

        public static int PollingStationId
        {
            get => AppSettings.GetValueOrDefault(string.Format(SettingKey, nameof(PollingStationId)), DefaultIntValue);
            set => AppSettings.AddOrUpdateValue(string.Format(SettingKey, nameof(PollingStationId)), value);
        }

        /// <summary>
        /// DeviceToken.GenerateUniqueToken writes this value; it reads 0 until a token has been
        /// generated.
        /// </summary>
        public static long DeviceToken
        {
            get => AppSettings.GetValueOrDefault(string.Format(SettingKey, nameof(DeviceToken)), 0L);
            set => AppSettings.AddOrUpdateValue(string.Format(SettingKey, nameof(DeviceToken)), value);
        }

        public static string Constituency
        {
            get => GetValue();
            set => SetValue(value);
        }

        public static string Team
        {
            get => GetValue();
            set => SetValue(value);
        }

        public static string Election
        {
            get => GetValue();
            set => SetValue(value);
        }

        public static string Designation
        {
            get => GetValue();
            set => SetValue(value);
        }

        /// <summary>
        /// Stored through the int overload of SetValue and read by GetInt, so an unset value reads
        /// 0 rather than the -1 of the other ids.
        /// </summary>
        public static int ElectionId
        {
            get => GetInt();
            set => SetValue(value);
        }

        /// <summary>
        /// Kept in plain settings as the role's byte value written as text, e.g. role 3 is saved as
        /// "3". Unset reads as role 0.
        /// </summary>
        public static UserRole UserRole
        {
            // Convert.ToByte throws FormatException if the stored text is not a number, and
            // OverflowException for values above 255.
            get => (UserRole)Convert.ToByte(AppSettings.GetValueOrDefault(string.Format(SettingKey, nameof(UserRole)), "0"));
            set => AppSettings.AddOrUpdateValue(string.Format(SettingKey, nameof(UserRole)), ((byte)value).ToString());
        }

        /// <summary>
        /// Copies one profile into storage with one write per property; userProfile must not be
        /// null. UserName, AuthenticationToken, ConstituencyId, PollingStationId, DeviceToken and
        /// the remaining flags keep their values.
        /// </summary>
        public static void SetUserProperties(Welritec.WE.Common.Features.Account.DTOs.UserProfileDto userProfile)
        {
            PollingStation = userProfile.PollingStation;
            Constituency = userProfile.Constituency;
            UserRole = userProfile.UserRole;
            Name = userProfile.Name;
            CNIC = userProfile.CNIC;
            // The profile uses different names here: CanSearchVote fills CanSearchVoter, and
            // SyncAll fills SyncDownAll.
            CanSearchVoter = userProfile.CanSearchVote;
            HasUniversalAccess = userProfile.HasUniversalAccess;
            SyncDownAll = userProfile.SyncAll;
            Team = userProfile.Team;
            Election = userProfile.Election;
            Address = userProfile.Address;
            // A missing ElectionId is saved as 0.
            ElectionId = userProfile.ElectionId.GetValueOrDefault();
        }

        /// <summary>
        /// Flags are saved as "True" or "False". An unset flag reads false, from SecureStorage
        /// (null) or from the plain store (the empty default).
        /// </summary>
        public static bool IsProfileCreated
        {
            get => bool.TryParse(GetValue(), out var flag) && flag;
            set => SetValue(value.ToString());
        }

        public static bool PotentialBlocksLoaded
        {
            // Uses the same text encoding as IsProfileCreated. Each flag's key follows its own
            // property name, as in "__PotentialBlocksLoaded__".
            get => bool.TryParse(GetValue(), out var flag) && flag;
            set => SetValue(value.ToString());
        }
        public static bool HasProfilePic
        {
            get => bool.TryParse(GetValue(), out var flag) && flag;
            set => SetValue(value.ToString());
        }

        public static bool CanSearchVoter
        {
            get => bool.TryParse(GetValue(), out var flag) && flag;
            set => SetValue(value.ToString());
        }
        public static bool HasUniversalAccess
        {
            get => bool.TryParse(GetValue(), out var flag) && flag;
            set => SetValue(value.ToString());
        }
        public static bool SyncedUpAll
        {
            get => bool.TryParse(GetValue(), out var flag) && flag;
            set => SetValue(value.ToString());
        }

        public static bool HasTeam
        {
            get => bool.TryParse(GetValue(), out var flag) && flag;
            set => SetValue(value.ToString());
        }

        public static bool SyncDownAll
        {
            get => bool.TryParse(GetValue(), out var flag) && flag;
            set => SetValue(value.ToString());
        }

        #endregion
    }
}
