/*
 * Keeps the app's settings in the Plugin.Settings store and exposes each one as a typed static
 * property. Each getter asks the store for its key and gets the paired default when nothing has
 * been saved. Each setter writes through with AddOrUpdateValue, so values last across restarts
 * with no separate save step. The class holds no state of its own; all reads and writes go to
 * CrossSettings.Current.
 */
using System.Collections.Generic;

using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace PelsaNix.Helpers
{
    public static class Settings
    {
        /// <summary>
        /// The key strings are the stored names. Editing one, even its spelling, leaves values
        /// saved under the old name unread, and the getter returns the default instead.
        /// </summary>
        private const string SettingsKey = "settings_key";
        /// <summary>
        /// String defaults are what the getters return until a value is written under their key.
        /// </summary>
        private static readonly string SettingsDefault = string.Empty;
        private const string IsLoggedInTokenKey = "isloggedid_key";
        private static readonly bool IsLoggedInTokenDefault = false;
        private const string BasicAuthKey = "basicauth_key";
        private static readonly string BasicAuthDefault = string.Empty;
        private const string NombreUsuarioKey = "nombreusuario_key";
        private static readonly string NombreUsuarioDefault = string.Empty;
        private const string InstallIdKey = "installid_key";
        private static readonly string InstallIdDefault = string.Empty;
        private const string PlatformKey = "platform_key";
        private static readonly string PlatformDefault = string.Empty;
        private const string IsVisitorTokenKey = "isvisitor_key";
        private static readonly bool IsVisitorTokenDefault = false;
        private const string ApiUrlKey = "apiurl_key";
        /// <summary>
        /// ApiUrl returns this only until a value is saved. After that the stored address is
        /// returned on every read, even if this default changes.
        /// </summary>
        private static readonly string ApiUrlDefault = "http://203.0.113.10:8082/api";

        /// <summary>
        /// Looked up on each use instead of held in a field, so every property goes through the
        /// current store instance.
        /// </summary>
        private static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        public static string GeneralSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(SettingsKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(SettingsKey, value);
            }
        }
        /// <summary>
        /// False until some code sets it. Like IsVisitor, it is a plain stored flag, and nothing
        /// here keeps the two consistent with each other.
        /// </summary>
        public static bool IsLoggedIn
        {
            get
            {
                return AppSettings.GetValueOrDefault(IsLoggedInTokenKey, IsLoggedInTokenDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(IsLoggedInTokenKey, value);
            }
        }
        public static string BasicAuth
        {
            get
            {
                return AppSettings.GetValueOrDefault(BasicAuthKey, BasicAuthDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(BasicAuthKey, value);
            }
        }
        public static string NombreUsuario
        {
            get
            {
                return AppSettings.GetValueOrDefault(NombreUsuarioKey, NombreUsuarioDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(NombreUsuarioKey, value);
            }
        }
        public static string InstallId
        {
            get
            {
                return AppSettings.GetValueOrDefault(InstallIdKey, InstallIdDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(InstallIdKey, value);
            }
        }
        public static string Platform
        {
            get
            {
                return AppSettings.GetValueOrDefault(PlatformKey, PlatformDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(PlatformKey, value);
            }
        }
        public static bool IsVisitor
        {
            get
            {
                return AppSettings.GetValueOrDefault(IsVisitorTokenKey, IsVisitorTokenDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(IsVisitorTokenKey, value);
            }
        }
        /// <summary>
        /// Base address of the school's REST API that ApiServices calls.
        /// </summary>
        public static string ApiUrl
        {
            get
            {
                return AppSettings.GetValueOrDefault(ApiUrlKey, ApiUrlDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(ApiUrlKey, value);
            }
        }
    }
}
