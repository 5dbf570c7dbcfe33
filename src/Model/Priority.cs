/*
 * Id and display name pair used as the Priority criterion of FilterOptions.
 */
namespace FensaNix.Model
{
    public class Priority
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
    }
}
