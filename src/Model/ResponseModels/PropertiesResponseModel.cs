/*
 * Shared property bag for CommunityResponseModel and EntitiesResponseModel; a given response fills
 * only the members it carries and leaves the others null, false or zero.
 */
using Newtonsoft.Json;

namespace FensaNix.Model.ResponseModels
{
    public class PropertiesResponseModel
    {
        /// <summary>
        /// Members without JsonProperty bind by their own name, which Newtonsoft matches
        /// case-insensitively, so a "total" key lands here.
        /// </summary>
        public string Total { get; set; }

        public string Title { get; set; }

        public string Id { get; set; }

        [JsonProperty("translation_due_date")]
        public string TranslationDueDate { get; set; }

        [JsonProperty("translation_locale")]
        public string TranslationLocale { get; set; }

        [JsonProperty("source_locale")]
        public string SourceLocale { get; set; }

        /// <summary>
        /// This flag and HasReferenceMaterial stay false when their keys are absent.
        /// </summary>
        [JsonProperty("include_leverage")]
        public bool IncludeLeverage { get; set; }

        [JsonProperty("document_last_upload_date")]
        public string DocumentLastUploadDate { get; set; }

        [JsonProperty("has_reference_material")]
        public bool HasReferenceMaterial { get; set; }

        [JsonProperty("document_name")]
        public string DocumentName { get; set; }

        [JsonProperty("reference_url")]
        public string ReferenceUrl { get; set; }

        [JsonProperty("project_name")]
        public string ProjectName { get; set; }

        [JsonProperty("document_id")]
        public string DocumentId { get; set; }

        [JsonProperty("due_date")]
        public string DueDate { get; set; }

        public string Status { get; set; }

        [JsonProperty("document_upload_date")]
        public string DocumentUploadDate { get; set; }

        /// <summary>
        /// Bound from the singular "note" key.
        /// </summary>
        [JsonProperty("note")]
        public string Notes { get; set; }

        public string Code { get; set; }
        public string Language { get; set; }

        [JsonProperty("language_code")]
        public string LanguageCode { get; set; }

        [JsonProperty("country_code")]
        public string CountryCode { get; set; }

        /// <summary>
        /// Words and WordsPerCategory read separate keys, "words" and "word_count"; being int, each
        /// stays 0 when its key is absent.
        /// </summary>
        [JsonProperty("words")]
        public int Words { get; set; }

        [JsonProperty("word_count")]
        public int WordsPerCategory { get; set; }
    }
}
