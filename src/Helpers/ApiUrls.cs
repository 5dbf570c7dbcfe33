/*
 * Builds the absolute addresses of the Dramemex endpoints by appending a fixed path to the
 * configured SettingsConstants.BaseUri. Every method reads BaseUri afresh on each call, so a
 * changed setting applies to the next address built. Ids and locales are spliced into the path
 * exactly as passed, without escaping.
 */
using FensaNix.Model;

namespace FensaNix.Helpers
{
    public class ApiUrls
    {
        public static string GetLoginUrl()
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/sso/dialog/authorize";
        }

        public static string GetLogOutUrl()
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/lingopoint/portal/logout.action";
        }

        public static string GetAnalysisInformationUrl(string taskId)
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/api/task/{taskId}/leverage";
        }

        /// <summary>
        /// Document-based overload, keyed by a document id and a locale together rather than by a
        /// task.
        /// </summary>
        public static string GetAnalysisInformationUrl(string documentId, string locale)
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/api/document/{documentId}/analysis/{locale}";
        }

        public static string GetDocumentUrl(string documentId)
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/api/document/{documentId}";
        }

        public static string GetAuthenticatedUserUrl()
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/api/user/me";
        }

        public static string GetCommunitiesUrl()
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/api/community";
        }

        public static string GetTasksUrl()
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/api/task";
        }

        public static string GetRefMaterialContentUrl(string taskId)
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/api/task/{taskId}/reference-material/content";
        }

        public static string GetTaskContentUrl(string id)
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/api/task/{id}/content";
        }

        public static string GetLanguagesUrl()
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/api/locale";
        }

        public static string GetProjectsUrl()
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/api/project";
        }

        /// <summary>
        /// Returns the address only and sends nothing; unlike most task routes it takes no id.
        /// </summary>
        public static string PatchTasks()
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/api/task/content";
        }

        /// <summary>
        /// Builds the URL of one task's completion route and performs no phase change itself.
        /// </summary>
        public static string ChangePhase(string taskId)
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/api/task/{taskId}/completion";
        }

        public static string CheckOutTask(string taskId)
        {
            return $"{NormalizeUri(SettingsConstants.BaseUri)}/api/task/{taskId}/check-out";
        }

        private static string NormalizeUri(string uri)
        {
            return uri.Trim().TrimEnd('/');
        }
    }
}
