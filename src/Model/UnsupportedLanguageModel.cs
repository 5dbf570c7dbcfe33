/*
 * Records a task name with its initial source and target language values.
 */
namespace FensaNix.Model
{
    public class UnsupportedLanguageModel
    {
        public string TaskName { get; set; }
        public string InitialTaskSourceLanguage { get; set; }
        public string InitialTaskTargetLanguage { get; set; }
    }
}
