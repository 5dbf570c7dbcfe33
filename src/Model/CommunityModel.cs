/*
 * Identifies a community by id and title; ProjectService sends its CommunityId as the community_id
 * query parameter.
 */
namespace FensaNix.Model
{
    public class CommunityModel 
    {
        public string CommunityId { get; set; }

        public string Title { get; set; }
    }
}
