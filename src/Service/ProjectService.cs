/*
 * Fetches a community's projects from the project endpoint and turns them into Organization
 * entries, one per distinct title. Any exception raised in the request, parsing or loop is caught
 * and logged, and whatever was collected by then is returned.
 */
using FensaNix.Helpers;
using FensaNix.Model;
using FensaNix.Model.ResponseModels;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.ObjectModel;

namespace FensaNix.Service
{
    public class ProjectService
    {
        private readonly Constants _constants = new Constants();

        public async Task<ObservableCollection<Organization>> GetProjects(CommunityModel community)
        {
            var organizationCollection = new ObservableCollection<Organization>();

            try
            {
                var client = new RestClient(ApiUrls.GetProjectsUrl());
                var request = new RestRequest(Method.GET);
                // A null community sends a null community_id value rather than failing at this
                // line.
                request.AddParameter("community_id", community?.CommunityId);
                // Asks for at most 100 projects in one request; no further pages are fetched.
                request.AddParameter("limit", 100);
                request.AddHeader("Authorization", $"bearer {Authentication.Token}");

                var response = await client.ExecuteTaskAsync(request);
                var projectsResponseModels = JsonConvert.DeserializeObject<ProjectResponseModel>(response.Content);

                // The null-conditional chain treats a null parse result, missing Entities or an
                // empty list alike and returns the empty collection.
                if (projectsResponseModels?.Entities?.Count > 0)
                {
                    foreach (var entity in projectsResponseModels.Entities)
                    {
                        // Duplicates are matched on exact, case-sensitive title and the first id
                        // wins: titles "A", "A", "B" with ids 1, 2, 3 give A with id 1 and B with
                        // id 3.
                        var organizationExist = organizationCollection.FirstOrDefault(c => c.DisplayName.Equals(entity.Properties.Title));
                        if (organizationExist != null)
                        {
                            continue;
                        }

                        var organization = new Organization
                        {
                            DisplayName = entity.Properties.Title,
                            Id = entity.Properties.Id
                        };

                        organizationCollection.Add(organization);
                    }
                }

                return organizationCollection;
            }
            catch (Exception e)
            {
                Log.Logger.Error($"{_constants.GetProjects}: {e.Message}\n {e.StackTrace}");
            }

            return organizationCollection;
        }
    }
}
