using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Elvirix.Helpers
{
    public static class ElvirixHelpers
    {
        /// <summary>
        /// The id of the WordPress category with this slug, from GlobalSettings.WpCategories;
        /// null while the categories are not loaded or no category has the slug.
        /// </summary>
        public static int? GetCategoryId(this string slug)
        {
            return GlobalSettings.WpCategories?.FirstOrDefault(x => x.slug == slug)?.id;
        }

        public static ImageSource GetImageSource(string imageUrl)
        {
            return string.IsNullOrEmpty(imageUrl) ? null : ImageSource.FromUri(new Uri(imageUrl));
        }

        /// <summary>
        /// A card expiry date as "MM/yy"; text that is not a date is returned as it is.
        /// </summary>
        public static string GetExpiryDate(string cardExpiry)
        {
            return DateTime.TryParse(cardExpiry, CultureInfo.InvariantCulture, DateTimeStyles.None, out var expiry)
                ? expiry.ToString("MM/yy", CultureInfo.InvariantCulture)
                : cardExpiry;
        }

        public static bool CheckValidEmail(string email)
        {
            return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
