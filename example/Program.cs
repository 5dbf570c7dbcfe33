using FensaNix.Helpers;
using FensaNix.Model;
using FensaNix.Service;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace FensaNix.Example
{
    /// <summary>
    /// Does the caller's part: points FensaNix at a Dramemex server, signs in as the login window's
    /// browser would, prints what the services give and signs out.
    /// Usage: FensaNix.Example.exe BASE_ADDRESS USER PASSWORD
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("Usage: FensaNix.Example.exe BASE_ADDRESS USER PASSWORD");
                return 2;
            }

            Run(args[0], args[1], args[2]).GetAwaiter().GetResult();
            return 0;
        }

        /// <summary>
        /// The browser's part of sign-in: posts the user and password to the login page and hands
        /// the fragment of the address it is sent back to over to Utils.GetTokenFromUri.
        /// </summary>
        public static string SignIn(string loginPage, string user, string password)
        {
            var client = new RestClient(loginPage) { FollowRedirects = false };
            var request = new RestRequest("", Method.POST);
            request.AddParameter("username", user);
            request.AddParameter("password", password);
            var location = client.Execute(request).Headers.FirstOrDefault(h => h.Name == "Location")?.Value as string;
            return location == null ? null : Utils.GetTokenFromUri(new Uri(location).Fragment);
        }

        private static async Task Run(string baseAddress, string user, string password)
        {
            var log = Log.Instance;
            SettingsConstants.BaseUri = baseAddress;

            var loginPage = await Authentication.Login();
            Console.WriteLine("Login page: " + loginPage);
            Authentication.Token = SignIn(loginPage, user, password);
            if (Authentication.Token == null)
            {
                Console.WriteLine("Sign-in refused.");
                return;
            }

            var authenticatedUser = await Authentication.GetAuthenticatedUser();
            Console.WriteLine("Signed in as " + authenticatedUser.DisplayName + " (" + authenticatedUser.Id + ")");

            var communities = await Community.GetCommunities();
            Console.WriteLine("Communities: " + string.Join(", ", communities.Select(c => c.Title)));
            var community = communities.First();

            var projects = await new ProjectService().GetProjects(community);
            Console.WriteLine("Projects of " + community.Title + ": " + string.Join(", ", projects.Select(p => p.DisplayName)));

            var tasks = await DramemexTask.GetDramemexTasks(community.CommunityId, 10, 0);
            Console.WriteLine("Tasks of " + community.Title + ":");
            foreach (var task in tasks)
            {
                Console.WriteLine("  " + task.Title + " [" + task.LanguagePair + "] new " + task.NewWords + ", low " +
                                  task.LowFuzzies + ", high " + task.HighFuzzies + ", exact " + task.Match + ", total " +
                                  task.Total + "; due " + task.DueDate + ", translation due " + task.TranslationDueDate +
                                  "; reference material: " + (task.ReferenceMaterial != null ? "yes" : "no"));
            }

            var first = tasks.First();
            var contentFile = first.TaskId + ".content";
            File.WriteAllBytes(contentFile, await DramemexTask.GetTaskContent(first.TaskId));
            Console.WriteLine("Saved the content of " + first.Title + " to " + contentFile);
            var referenceFile = first.TaskId + ".reference";
            new ReferenceMaterialsHelper().DownloadReferenceMaterials(new List<DramemexTaskModel> { first }, referenceFile);
            Console.WriteLine("Saved its reference material to " + referenceFile + " and its notes to " + referenceFile + ".txt");

            Console.WriteLine("Signed out: " + await Authentication.Logout());
            Authentication.Token = null;
        }
    }
}
