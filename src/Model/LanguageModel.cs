/*
 * Describes a language by name, ISO code, locale title and language; FilterOptions uses it for
 * source and target.
 */
namespace FensaNix.Model
{
    public class LanguageModel
    {
        public string LanguageName { get; set; }
        public string IsoCode { get; set; }
        public string LocaleTitle { get; set; }
        public string Language { get; set; }
    }
}
