/*
 * Display name and id pair; ProjectService fills these from project titles and ids.
 */
namespace FensaNix.Model
{
    public class Organization 
    {
        public string DisplayName { get; set; }

        public string Id { get; set; }
    }
}
