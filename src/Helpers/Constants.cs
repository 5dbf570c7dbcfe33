/*
 * Holds the program's fixed strings: UI state names, folder, file and other names, user-facing
 * messages and the labels prefixed to log entries. All members are instance readonly fields, not
 * const or static, so each user creates its own Constants object, as DramemexTaskModel and
 * ProjectService do. The two ApplicationData paths are computed when that object is constructed.
 */
namespace FensaNix.Helpers
{
    public class Constants
    {
        // visibility
        public readonly string Visible = "Visible";
        public readonly string Hidden = "Hidden";
        public readonly string Collapsed = "Collapsed";
        public readonly string SignInContent = "Sign In";
        public readonly string SignOutContent = "Sign Out";
        public readonly string AutoRowHeight = "auto";

        public readonly string DramemexProjects = "DramemexProjects";
        public readonly string DramemexTempProject = "DramemexTempProject";
        public readonly string DramemexTempProj = "DramemexTempProj";
        /// <summary>
        /// Only this entry carries a file extension; the nearby names are bare.
        /// </summary>
        public readonly string ProjectEmptyFile = "ProjectEmptyFile.txt";
        public readonly string SelectedCommunity = "SelectedCommunity";
        public readonly string InitialSourceLanguage = "InitialSourceLanguage";
        public readonly string InitialTargetLanguage = "InitialTargetLanguage";

        public readonly string InformativeLabel = "Informative message";
        public readonly string SuccessLabel = "Success message";

        /// <summary>
        /// User-facing messages; TaskNotUploaded ends with "Status code: " so that a caller can
        /// append the code directly after it.
        /// </summary>
        public readonly string TaskUploadSuccessfully = "Task(s) uploaded successfully!";
        public readonly string TaskNotUploaded = "Upload process failed, please try again! Status code: ";
        public readonly string ProjectComplete = "Project was marked as complete";
        public readonly string SignInInfoMessage = "Please ensure that you are logged-in into Dramemex environment!";
        public readonly string ValidDramemexURL = "Please provide a valid Dramemex URL!";
        public readonly string LoginFailMessage = "Please try later, slowness occured in Dramemex LTMS.";
        public readonly string InternalServerError = "Internal Server Error";
        public readonly string ReferenceMaterialsMessage = "Your reference materials were downloaded on specified path";
        public readonly string NoReferenceMaterialsMessage = "No Reference materials/Notes/Reference URL were found";
        public readonly string ProjectCreationMessage = "Please be aware that projects can only be created using the same Language Pair and Stage.";
        /// <summary>
        /// The {0} placeholder is filled by string.Format with the language value shown in quotes,
        /// and the backslash-escaped quotes are plain apostrophes in the resulting text; the target
        /// message below works the same way.
        /// </summary>
        public readonly string SourceLangUnsupportMessage = "Studio doesn\'t provide any support for \'{0}\'. Please select an alternative source language to continue";
        public readonly string TargetLangUnsupportMessage = "Studio doesn\'t provide any support for \'{0}\'. Please select an alternative target language to continue";
        /// <summary>
        /// The folder is found through ApplicationData, like the log folder, wherever the profile is kept.
        /// </summary>
        public readonly string DramemexFolderPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "DALDAVEL AppStore", "FensaNix");
        /// <summary>
        /// Repeats the parts of DramemexFolderPath with a ReferenceMaterials subfolder instead of
        /// combining with that field, so a change to one path does not carry over to the other.
        /// Both start from ApplicationData, which on Windows is the roaming profile folder.
        /// </summary>
        public readonly string RefMaterialsFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "DALDAVEL AppStore", "FensaNix", "ReferenceMaterials");
        public readonly string ChangePhaseMessage = "Dramemex phase can be changed only for fully Translated files";
        /// <summary>
        /// File name only; no folder is attached here.
        /// </summary>
        public readonly string JsonFileName = "DramemexURLSettings.json";

        /// <summary>
        /// From here on, each string names an operation; ProjectService writes its label, a colon,
        /// the exception message and the stack trace into one error line, for example "GetProjects
        /// method: " followed by the message.
        /// </summary>
        public readonly string LoginWindow = "Login window";
        public readonly string FormatLanguageCode = "Format language code method";

        public readonly string SaveFile = "Save file method";
        public readonly string DownloadRefMaterials = "Download reference materials method";
        public readonly string ChangePhase = "Change phase method";
        public readonly string DeleteTempFoloder = "Delete temp folder";
        public readonly string ProjectsChanged = "Projects changed method";
        public readonly string CreateProject = "Create project method";
        public readonly string LoadNextPage = "Load next page method";
        public readonly string RunStudioAutomaticTask = "RunStudioAutomaticTask method";
        public readonly string ExportFiles = "ExportFiles method";
        public readonly string AddFilesToArchive = "AddFilesToArchive method";
        public readonly string UpdateUnsupportedLanguages = "UpdateUnsupportedLanguages method";

        public readonly string GetCommunities = "GetCommunities method";
        public readonly string GetLanguages = "GetLanguages method";
        public readonly string GetDramemexTasks = "GetDramemexTasks method";
        public readonly string UploadTasks = "UploadTasks method";
        public readonly string GetAnalysisInformation = "GetAnalysisInformation method";
        public readonly string GetReferenceMaterialContentAsync = "GetReferenceMaterialContentAsync method";
        public readonly string GetTaskContent = "GetTaskContent method";
        public readonly string MarkTasksCompleted = "MarkTasksCompleted method";
        /// <summary>
        /// These two further labels for MarkTasksCompleted tell apart which of its responses a log
        /// line refers to.
        /// </summary>
        public readonly string MarkTasksCompletedPhase = "MarkTasksCompleted method, newTaskForPhase response";
        public readonly string MarkTasksCompletedUpload = "MarkTasksCompleted method, uploadResponse message";
        public readonly string CheckOutTask = "CheckOutTask method";
        public readonly string GetTaskBasedOnDocumentId = "GetTaskBasedOnDocumentId method";
        public readonly string GetProjects = "GetProjects method";
        public readonly string UploadFinishedTasksAction = "UploadFinishedTasksAction method";
        public readonly string UploadMidProjectTasksAction = "UploadMidProjectTasksAction method";
    }
}
