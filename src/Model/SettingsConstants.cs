/*
 * Process-wide mutable settings; DramemexTask reads AssignedTo to filter task queries.
 */
namespace FensaNix.Model
{
    public static class SettingsConstants
    {
        public static string BaseUri;
        public static string AssignedTo;
        public static int TasksNo;
    }
}
