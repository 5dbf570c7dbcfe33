/*
 * Fetches the communities visible to the current token and maps each entity that has Properties to
 * a CommunityModel with its id and title. Entities without Properties are dropped, and a response
 * without an entity list yields an empty collection.
 */
using System.Collections.ObjectModel;
using FensaNix.Helpers;
using FensaNix.Model;
using FensaNix.Model.ResponseModels;
using Newtonsoft.Json;
using RestSharp;
using System.Threading.Tasks;

namespace FensaNix.Service
{
    public static class Community
    {
        public static async Task<ObservableCollection<CommunityModel>> GetCommunities()
        {
            var communityModels = new ObservableCollection<CommunityModel>();
            var client = new RestClient(ApiUrls.GetCommunitiesUrl());
            var request = new RestRequest("", Method.GET);
            // Authentication.Token must already hold the login token; the header is "bearer "
            // followed by it.
            request.AddHeader("Authorization", "bearer " + Authentication.Token);
            var response = await client.ExecuteTaskAsync(request);
            var communityResponseModel = JsonConvert.DeserializeObject<CommunityResponseModel>(response.Content);
            if (communityResponseModel.Entities != null)
            {
                foreach (var entity in communityResponseModel.Entities)
                {
                    if (entity.Properties != null)
                    {
                        var communityModel = new CommunityModel
                        {
                            CommunityId = entity.Properties.Id,
                            Title = entity.Properties.Title
                        };
                        // The collection keeps the order of the server's entity list.
                        communityModels.Add(communityModel);
                    }
                }
            }

            return communityModels;
        }
    }
}
