/*
 * Loads a page of active tasks for one community and enriches each task with document details,
 * reference material and word-count analysis. GetDramemexTasks sends the community, paging and
 * optional assignee filters. For every entity with Properties it builds a DramemexTaskModel and
 * runs three further requests together, each writing different fields of that same model. Only
 * after all three finish is LanguagePair derived, from the SourceLanguage that
 * GetDocumentInformation set and the target locale. Entities are handled one after another, so a
 * page with n such entities costs 1 + 3n requests. GetTaskContent stands apart and returns one
 * task's raw bytes.
 */
using FensaNix.Helpers;
using FensaNix.Model;
using FensaNix.Model.ResponseModels;
using Newtonsoft.Json;
using RestSharp;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace FensaNix.Service
{
    public class DramemexTask
    {
        public static async Task<ObservableCollection<DramemexTaskModel>> GetDramemexTasks(string communityId, int limit,
            int offset)
        {
            var dramemexTaskModels = new ObservableCollection<DramemexTaskModel>();
            var client = new RestClient(ApiUrls.GetTasksUrl());
            var request = new RestRequest("", Method.GET);
            request.AddParameter("community_id", communityId);
            request.AddParameter("active", true);

            // A limit or offset of zero or less leaves that parameter out. Example: limit 20 and
            // offset 0 send limit=20 and no offset.
            if (limit > 0)
            {
                request.AddParameter("limit", limit.ToString());
            }

            if (offset > 0)
            {
                request.AddParameter("offset", offset.ToString());
            }

            // AssignedTo is a global setting; when it is null, empty or whitespace, no assignee
            // filter is sent.
            if (!string.IsNullOrWhiteSpace(SettingsConstants.AssignedTo))
            {
                request.AddParameter("assigned_to", SettingsConstants.AssignedTo);
            }
            request.AddHeader("Authorization", "bearer " + Authentication.Token);

            var response = await client.ExecuteTaskAsync(request);

            var communityResponseModel = JsonConvert.DeserializeObject<CommunityResponseModel>(response.Content);
            if (communityResponseModel.Entities != null)
            {
                // Total arrives as text and is parsed again for every model built from this page.
                var totalTasksNo = communityResponseModel.Properties?.Total;
                foreach (var entity in communityResponseModel.Entities)
                {
                    // Entities without Properties are skipped and trigger none of the three extra
                    // requests.
                    if (entity.Properties != null)
                    {
                        var dramemexTaskModel = new DramemexTaskModel
                        {
                            JobWorkflow = entity.Properties.ProjectName,
                            TaskId = entity.Properties.Id,
                            Title = entity.Properties.Title,
                            TranslationLocale = entity.Properties.TranslationLocale,
                            DueDate = Utils.GetCorespondingDate(entity.Properties.DueDate),
                            TranslationDueDate = Utils.GetCorespondingDate(entity.Properties.TranslationDueDate),
                            JobStatus = entity.Properties.Status,
                            DocumentName = entity.Properties.DocumentName,
                            ReferenceMaterialUrl = entity.Properties.ReferenceUrl,
                            TotalTasksNo = int.Parse(totalTasksNo)
                        };
                        // The three requests run at the same time and write separate fields, so
                        // they do not overwrite each other. The reference fetch returns bytes, so
                        // a continuation stores them. The await must finish before LanguagePair
                        // below, which reads SourceLanguage.
                        await Task.WhenAll(
                                  GetReferenceMaterialContentAsync(entity.Properties.DocumentId)
                                      .ContinueWith(t => dramemexTaskModel.ReferenceMaterial = t.Result),
                                  GetDocumentInformation(entity.Properties.DocumentId, dramemexTaskModel),
                                  GetAnalysisInformation(dramemexTaskModel, entity.Properties.DocumentId,
                                        entity.Properties.TranslationLocale));

                        // Example: SourceLanguage "en(US)" with a locale gives "en(US)-" plus the
                        // formatted locale. A locale with no source gives only the formatted
                        // locale. A source with no locale gives "en(US)", and neither gives an
                        // empty string.
                        if (!string.IsNullOrEmpty(dramemexTaskModel.TranslationLocale))
                        {
                            dramemexTaskModel.LanguagePair = !string.IsNullOrEmpty(dramemexTaskModel.SourceLanguage)
                                ? dramemexTaskModel.SourceLanguage + "-" +
                                  Utils.FormatLanguageCode(dramemexTaskModel.TranslationLocale)
                                : Utils.FormatLanguageCode(dramemexTaskModel.TranslationLocale);
                        }
                        else
                        {
                            dramemexTaskModel.LanguagePair = !string.IsNullOrEmpty(dramemexTaskModel.SourceLanguage)
                                ? dramemexTaskModel.SourceLanguage
                                : string.Empty;
                        }
                        dramemexTaskModels.Add(dramemexTaskModel);
                    }
                }
            }

            return dramemexTaskModels;
        }

        /// <summary>
        /// Every field is assigned even when the body deserializes to null: missing dates become ""
        /// and missing notes string.Empty.
        /// </summary>
        private static async Task GetDocumentInformation(string documentId, DramemexTaskModel dramemexTaskModel)
        {
            var client = new RestClient(ApiUrls.GetDocumentUrl(documentId));
            var request = new RestRequest("", Method.GET);
            request.AddHeader("Authorization", "bearer " + Authentication.Token);

            var documentResponse = await client.ExecuteTaskAsync(request);

            var communityResponseModel =
                JsonConvert.DeserializeObject<CommunityResponseModel>(documentResponse.Content);

            dramemexTaskModel.CreationDate = communityResponseModel?.Properties?.DocumentUploadDate != null
                ? Utils.GetCorespondingDate(communityResponseModel.Properties.DocumentUploadDate)
                : "";

            dramemexTaskModel.LastUpdate = communityResponseModel?.Properties?.DocumentLastUploadDate != null
                ? Utils.GetCorespondingDate(communityResponseModel.Properties.DocumentLastUploadDate)
                : "";

            dramemexTaskModel.Notes = communityResponseModel?.Properties?.Notes != null
                ? communityResponseModel.Properties.Notes
                : string.Empty;

            // Only the second entity is read, and only when its Code is present. Example:
            // LanguageCode "en" and CountryCode "US" give "en(US)". Otherwise SourceLanguage is
            // not set here.
            if (communityResponseModel?.Entities?.Count > 1)
            {
                if (communityResponseModel.Entities[1].Properties?.Code != null)
                {
                    var languageCode = communityResponseModel.Entities[1].Properties.LanguageCode;
                    var countryCode = communityResponseModel.Entities[1].Properties.CountryCode;
                    dramemexTaskModel.SourceLanguage = languageCode + "(" + countryCode + ")";
                }
            }
        }

        private static async Task GetAnalysisInformation(DramemexTaskModel dramemexTaskModel, string documentId,
           string locale)
        {
            var client = new RestClient(ApiUrls.GetAnalysisInformationUrl(documentId, locale));
            var request = new RestRequest("", Method.GET);
            request.AddUrlSegment("id", documentId);
            request.AddUrlSegment("locale", locale);
            request.AddHeader("Authorization", "bearer " + Authentication.Token);

            var analysisResponse = await client.ExecuteTaskAsync(request);

            var communityResponseModel = JsonConvert.DeserializeObject<CommunityResponseModel>(analysisResponse.Content);
            // A document not analysed yet has no entities and keeps its counts at 0.
            if (communityResponseModel?.Entities?.Count > 0)
            {
                // Only the first entity's bands are used; any further entities are ignored.
                GetWordCountAnalysisInfo(dramemexTaskModel, communityResponseModel.Entities[0]);
            }
        }

        private static async Task<byte[]> GetReferenceMaterialContentAsync(string documentId)
        {
            var client = new RestClient(ApiUrls.GetRefMaterialContentUrl(documentId));
            var request = new RestRequest("", Method.GET);
            request.AddHeader("Authorization", "bearer " + Authentication.Token);
            request.AddHeader("Accept", "application/json, text/plain, */*");

            var refMaterialContent = await client.ExecuteTaskAsync(request);
            // A 404 makes ReferenceMaterial null. Any other status returns RawBytes as received.
            return refMaterialContent.StatusCode.Equals(HttpStatusCode.NotFound)
                ? null
                : refMaterialContent.RawBytes;
        }

        /// <summary>
        /// Groups match bands by their exact title text; a missing band adds
        /// 0. Example: "No Match" 120 and "74% - 50%" 30 give NewWords 150.
        /// </summary>
        private static void GetWordCountAnalysisInfo(DramemexTaskModel dramemexTaskModel,
            EntitiesResponseModel entity)
        {
            // FirstOrDefault takes the first band with a given title, so a repeated title counts
            // only once. Titles not listed here add nothing to any field.
            dramemexTaskModel.NewWords = entity.Entities?.Where(e => e.Properties.Title.Equals("74% - 50%"))
                .FirstOrDefault()?.Properties.WordsPerCategory ?? 0;
            dramemexTaskModel.NewWords += entity.Entities?.Where(e => e.Properties.Title.Equals("No Match"))
                .FirstOrDefault()?.Properties.WordsPerCategory ?? 0;

            dramemexTaskModel.LowFuzzies = entity.Entities?.Where(e => e.Properties.Title.Equals("84% - 75%"))
                .FirstOrDefault()?.Properties.WordsPerCategory ?? 0;

            // Match takes only the exact band, while HighFuzzies adds the "94% - 85%" and "99% -
            // 95%" bands.
            dramemexTaskModel.Match = entity.Entities?.Where(e => e.Properties.Title.Equals("Exact 100%"))
                .FirstOrDefault()?.Properties.WordsPerCategory ?? 0;
            dramemexTaskModel.HighFuzzies = entity.Entities?.Where(e => e.Properties.Title.Equals("94% - 85%"))
                .FirstOrDefault()?.Properties.WordsPerCategory ?? 0;

            dramemexTaskModel.HighFuzzies += entity.Entities?.Where(e => e.Properties.Title.Equals("99% - 95%"))
                .FirstOrDefault()?.Properties.WordsPerCategory ?? 0;

            // Repetitions has no field of its own and counts only toward Total.
            var repetitions = entity.Entities?.Where(e => e.Properties.Title.Equals("Repetitions"))
                .FirstOrDefault()?.Properties.WordsPerCategory ?? 0;

            // Example: NewWords 150, LowFuzzies 20, Match 40, HighFuzzies 10 and repetitions 5
            // give Total 225.
            dramemexTaskModel.Total = dramemexTaskModel.NewWords + dramemexTaskModel.LowFuzzies +
                                      dramemexTaskModel.Match +
                                      dramemexTaskModel.HighFuzzies + repetitions;
        }

        /// <summary>
        /// The body bytes are returned without any status check, so an error response's body comes
        /// back as content.
        /// </summary>
        public static async Task<byte[]> GetTaskContent(string taskId)
        {
            var client = new RestClient(ApiUrls.GetTaskContentUrl(taskId));
            var request = new RestRequest("", Method.GET);
            request.AddHeader("Authorization", "bearer " + Authentication.Token);
            request.AddHeader("Accept", "application/json, text/plain, */*");
            var content = await client.ExecuteTaskAsync(request);

            return content.RawBytes;
        }
    }
}
