/*
 * Id and display name pair used as the Status criterion of FilterOptions.
 */
namespace FensaNix.Model
{
    public class DramemexStatus
    {
        public string DisplayName { get; set; }
        public string Id { get; set; }
    }
}
