/*
 * Holds the shared bearer token and wraps three REST calls against ApiUrls endpoints. Login asks
 * for a token-type response and returns the address RestSharp ended on after following redirects.
 * Logout does the same for the logout URL. WebBrowserExtentions fills Token from the redirect
 * fragment, and the calls here and in the other services send it as "bearer " plus the token.
 */
using FensaNix.Helpers;
using FensaNix.Model.ResponseModels;
using Newtonsoft.Json;
using RestSharp;
using System.Threading.Tasks;

namespace FensaNix.Service
{
    public static class Authentication
    {
        public static string Token;

        public static string ClientId = "YOUR_CLIENT_ID";
        public static async Task<string> Login()
        {
            var client = new RestClient(ApiUrls.GetLoginUrl());
            var request = new RestRequest("", Method.GET);
            request.AddParameter("client_id", ClientId);
            request.AddParameter("redirect_uri", "http://www.tms-portal.example/");
            request.AddParameter("response_type", "token");
            request.AddHeader("Cache-Control", "no-cache");
            var response = await client.ExecuteTaskAsync(request);
            // The result is the final URL after redirects, not the response body.
            return response.ResponseUri.AbsoluteUri;
        }

        public static async Task<string> Logout()
        {
            var client = new RestClient(ApiUrls.GetLogOutUrl());
            var request = new RestRequest("", Method.GET);
            var response = await client.ExecuteTaskAsync(request);
            // A response without a ResponseUri gives null instead of throwing.
            return response.ResponseUri?.AbsoluteUri;
        }

        /// <summary>
        /// A failed call leaves Content unparseable, which makes the result null or throws.
        /// </summary>
        public static async Task<AuthenticatedUserResponseModel> GetAuthenticatedUser()
        {
            var client = new RestClient(ApiUrls.GetAuthenticatedUserUrl());
            var request = new RestRequest("", Method.GET);
            request.AddHeader("Authorization", "bearer " + Token);
            var response = await client.ExecuteTaskAsync(request);
            return JsonConvert.DeserializeObject<AuthenticatedUserResponseModel>(response.Content);
        }
    }
}
