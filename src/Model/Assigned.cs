/*
 * Id and display name of an assignee, used as the Assigned criterion of FilterOptions.
 */
namespace FensaNix.Model
{
    public class Assigned 
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
    }
}
