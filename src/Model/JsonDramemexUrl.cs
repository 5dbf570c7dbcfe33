namespace FensaNix.Model
{
    /// <summary>
    /// Holds the configured Dramemex address read from the settings file.
    /// </summary>
    public class JsonDramemexUrl
    {
        public string DramemexUrl { get; set; }
    }
}
