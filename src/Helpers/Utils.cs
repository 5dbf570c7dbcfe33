using System;
using System.Globalization;
using System.Linq;

namespace FensaNix.Helpers
{
    /// <summary>
    /// Text helpers for the sign-in redirect, server dates and language codes.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// Gives the access_token value of a fragment such as "#access_token=abc&amp;token_type=bearer",
        /// or null when it has none.
        /// </summary>
        public static string GetTokenFromUri(string fragment)
        {
            var token = (fragment ?? string.Empty).TrimStart('#').Split('&')
                .Select(pair => pair.Split(new[] { '=' }, 2))
                .FirstOrDefault(pair => pair.Length == 2 && pair[0] == "access_token");
            return token == null ? null : Uri.UnescapeDataString(token[1]);
        }

        /// <summary>
        /// Gives a server date (UTC unless it names its offset) as local time in one fixed format,
        /// and empty text for null or unreadable input.
        /// </summary>
        public static string GetCorespondingDate(string date)
        {
            return DateTimeOffset.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal,
                out var parsed)
                ? parsed.LocalDateTime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture)
                : string.Empty;
        }

        /// <summary>
        /// Gives "fr(FR)" for "fr-FR" or "fr_FR"; a code without a country stays as it is.
        /// </summary>
        public static string FormatLanguageCode(string languageCode)
        {
            var parts = languageCode.Split('-', '_');
            return parts.Length == 2 ? parts[0] + "(" + parts[1] + ")" : languageCode;
        }
    }
}
