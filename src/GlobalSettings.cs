/*
 * App-wide values that survive restarts. Every getter and setter goes straight to the
 * CrossSettings store on each access, with no cached copy, and the property name is used as the
 * key. Objects are kept as JSON strings through GetJson and SetJson. The endpoint properties are
 * recomputed from ServerBaseUrl on every read, so changing the base URL affects every endpoint at
 * once.
 */
using System.Collections.Generic;
using Elvirix.Models;
using Elvirix.Models.Categories;
using Newtonsoft.Json;
using Plugin.Settings;

namespace Elvirix
{
    /// <summary>
    /// App-wide values, kept in the device's settings store so that they outlive a restart.
    /// </summary>
    public static class GlobalSettings
    {
        #region Endpoints

        public static string ServerBaseUrl
        {
            // The fallback applies only until a value has been saved.
            get => CrossSettings.Current.GetValueOrDefault(nameof(ServerBaseUrl), "http://127.0.0.1:5080");
            set => CrossSettings.Current.AddOrUpdateValue(nameof(ServerBaseUrl), value);
        }

        /// <summary>
        /// The base URL is expected to have no trailing slash, because each path here starts with
        /// one.
        /// </summary>
        public static string LoginEndpoint => ServerBaseUrl + "/api/login";
        public static string DefaultServerEndpoint => ServerBaseUrl + "/api/member";
        public static string CategoriesEndpoint => ServerBaseUrl + "/wp-json/wp/v2/categories";
        public static string PostsByCategoryEndpoint => ServerBaseUrl + "/wp-json/wp/v2/posts";
        public static string StoreInfoEndpoint => ServerBaseUrl + "/api/stores";
        public static string BaseNotificationEndpoint => ServerBaseUrl + "/notification";

        #endregion

        #region Session

        /// <summary>
        /// Deserialised afresh on every get. Changing the returned object saves nothing unless it
        /// is assigned back.
        /// </summary>
        public static LoginResult UserInfo
        {
            get => GetJson<LoginResult>(nameof(UserInfo));
            set => SetJson(nameof(UserInfo), value);
        }

        public static string UserName
        {
            get => CrossSettings.Current.GetValueOrDefault(nameof(UserName), string.Empty);
            set => CrossSettings.Current.AddOrUpdateValue(nameof(UserName), value);
        }

        /// <summary>
        /// Read by App.OnInitialized to decide whether to skip the login screen.
        /// </summary>
        public static bool RememberMe
        {
            get => CrossSettings.Current.GetValueOrDefault(nameof(RememberMe), false);
            set => CrossSettings.Current.AddOrUpdateValue(nameof(RememberMe), value);
        }

        public static bool AuthRequired
        {
            // Defaults to true until a value has been stored.
            get => CrossSettings.Current.GetValueOrDefault(nameof(AuthRequired), true);
            set => CrossSettings.Current.AddOrUpdateValue(nameof(AuthRequired), value);
        }

        /// <summary>
        /// Checked by AuthenticationHelpers.Valid. While true, a stored login counts as invalid
        /// whatever its age.
        /// </summary>
        public static bool SessionExpired
        {
            get => CrossSettings.Current.GetValueOrDefault(nameof(SessionExpired), false);
            set => CrossSettings.Current.AddOrUpdateValue(nameof(SessionExpired), value);
        }

        public static string DeviceToken
        {
            get => CrossSettings.Current.GetValueOrDefault(nameof(DeviceToken), string.Empty);
            set => CrossSettings.Current.AddOrUpdateValue(nameof(DeviceToken), value);
        }

        #endregion

        /// <summary>
        /// Null until the categories are first saved, and GetCategoryId then returns null for every
        /// slug.
        /// </summary>
        public static List<Category> WpCategories
        {
            get => GetJson<List<Category>>(nameof(WpCategories));
            set => SetJson(nameof(WpCategories), value);
        }

        public static class Slug
        {
            public const string Walkthrough = "walkthrough";
            public const string Event = "event";
            public const string News = "news";
            public const string Postcategory = "postcategory";
            public const string Promotion = "promotion";
            public const string Uncategorized = "uncategorized";
        }

        private static T GetJson<T>(string key)
        {
            // A missing key reads as an empty string, so a value that was never saved comes back
            // as default(T), which is null for the list and LoginResult types used here.
            var json = CrossSettings.Current.GetValueOrDefault(key, string.Empty);
            return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }

        // Null removes the value.
        private static void SetJson<T>(string key, T value)
        {
            // After removal, the next GetJson read falls back to default(T).
            if (value == null)
                CrossSettings.Current.Remove(key);
            else
                CrossSettings.Current.AddOrUpdateValue(key, JsonConvert.SerializeObject(value));
        }
    }
}
