using FensaNix.Example;
using FensaNix.Helpers;
using FensaNix.Model;
using FensaNix.Service;
using NUnit.Framework;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace FensaNix.Tests
{
    /// <summary>
    /// The server jobs, run against the Dramemex stand-in in stubs/, which this fixture starts on a
    /// free port and stops after.
    /// </summary>
    public class ServerTests
    {
        private Process _server;
        private string _baseAddress;

        [OneTimeSetUp]
        public void StartServer()
        {
            var log = Log.Instance;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var folder = new DirectoryInfo(TestContext.CurrentContext.TestDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "stubs", "dramemex_server.py")))
            {
                folder = folder.Parent;
            }
            _server = Process.Start(new ProcessStartInfo("python3",
                Path.Combine(folder.FullName, "stubs", "dramemex_server.py") + " " + port) { UseShellExecute = false });
            _baseAddress = "http://127.0.0.1:" + port + "/";
            for (var tries = 0; ; tries++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    break;
                }
                catch (SocketException) when (tries < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }

        [OneTimeTearDown]
        public void StopServer()
        {
            _server.Kill();
            _server.WaitForExit();
        }

        [SetUp]
        public async Task SignInAsAlice()
        {
            SettingsConstants.BaseUri = _baseAddress;
            SettingsConstants.AssignedTo = null;
            Authentication.Token = Program.SignIn(await Authentication.Login(), "alice", "wonderland");
        }

        [Test]
        public async Task SignInGivesTheLoginPageAndItsRedirectTokenOpensTheApi()
        {
            var loginPage = await Authentication.Login();
            StringAssert.StartsWith(_baseAddress + "sso/login?client_id=", loginPage);
            Assert.IsNull(Program.SignIn(loginPage, "alice", "wrong"));

            Authentication.Token = null;
            Assert.IsNull((await Authentication.GetAuthenticatedUser()).Id);
            Authentication.Token = Program.SignIn(loginPage, "bruno", "matterhorn");
            Assert.AreEqual("u2", (await Authentication.GetAuthenticatedUser()).Id);
        }

        [Test]
        public async Task CurrentUserIsTheSignedInOne()
        {
            var user = await Authentication.GetAuthenticatedUser();
            Assert.AreEqual("u1", user.Id);
            Assert.AreEqual("Alice Martin", user.DisplayName);
        }

        [Test]
        public async Task CommunitiesAreListed()
        {
            var communities = await Community.GetCommunities();
            CollectionAssert.AreEqual(new[] { "c1", "c2" }, communities.Select(c => c.CommunityId));
            CollectionAssert.AreEqual(new[] { "Marketing", "Legal" }, communities.Select(c => c.Title));
        }

        [Test]
        public async Task TaskCarriesItsDocumentWordCountsLanguagePairAndDates()
        {
            var task = (await DramemexTask.GetDramemexTasks("c1", 0, 0)).First();

            Assert.AreEqual("t1", task.TaskId);
            Assert.AreEqual("brochure.docx fr-FR", task.Title);
            Assert.AreEqual("Spring Campaign", task.JobWorkflow);
            Assert.AreEqual("In Translation", task.JobStatus);
            Assert.AreEqual("brochure.docx", task.DocumentName);
            Assert.AreEqual("en(US)-fr(FR)", task.LanguagePair);
            Assert.AreEqual(new[] { 150, 20, 10, 40, 225 },
                new[] { task.NewWords, task.LowFuzzies, task.HighFuzzies, task.Match, task.Total });
            Assert.AreEqual(Local(2026, 12, 20, 17), task.DueDate);
            Assert.AreEqual(Local(2026, 12, 18, 17), task.TranslationDueDate);
            Assert.AreEqual(Local(2026, 11, 2, 9, 30), task.CreationDate);
            Assert.AreEqual(Local(2026, 11, 20, 14), task.LastUpdate);
            Assert.AreEqual("Keep product names in English.", task.Notes);
            Assert.AreEqual("https://styleguide.example/marketing", task.ReferenceMaterialUrl);
            Assert.AreEqual("Glossary: Spring = Printemps", Encoding.UTF8.GetString(task.ReferenceMaterial));
            Assert.AreEqual(3, task.TotalTasksNo);
        }

        [Test]
        public async Task TasksWithoutReferenceMaterialOrCountryOrTranslationDueDateOrAnalysis()
        {
            var tasks = await DramemexTask.GetDramemexTasks("c1", 0, 0);

            Assert.AreEqual("en(US)-de(DE)", tasks[1].LanguagePair);
            Assert.AreEqual("", tasks[1].TranslationDueDate);
            Assert.AreEqual(new[] { 200, 0, 0, 10, 210 },
                new[] { tasks[1].NewWords, tasks[1].LowFuzzies, tasks[1].HighFuzzies, tasks[1].Match, tasks[1].Total });
            Assert.AreEqual("en(GB)-es", tasks[2].LanguagePair);
            Assert.IsNull(tasks[2].ReferenceMaterial);
            Assert.AreEqual("", tasks[2].Notes);

            var notAnalysed = (await DramemexTask.GetDramemexTasks("c2", 0, 0)).Single(t => t.TaskId == "t6");
            Assert.AreEqual(new[] { 0, 0 }, new[] { notAnalysed.NewWords, notAnalysed.Total });
            Assert.AreEqual("de(DE)-it(IT)", notAnalysed.LanguagePair);
        }

        [Test]
        public async Task TasksArePagedAndFilteredByAssignee()
        {
            var page = await DramemexTask.GetDramemexTasks("c1", 1, 1);
            CollectionAssert.AreEqual(new[] { "t2" }, page.Select(t => t.TaskId));
            Assert.AreEqual(3, page[0].TotalTasksNo);

            SettingsConstants.AssignedTo = "u1";
            var assigned = await DramemexTask.GetDramemexTasks("c1", 0, 0);
            CollectionAssert.AreEqual(new[] { "t1", "t3" }, assigned.Select(t => t.TaskId));
        }

        [Test]
        public async Task TaskContentIsItsBytes()
        {
            var content = Encoding.UTF8.GetString(await DramemexTask.GetTaskContent("t5"));
            StringAssert.Contains("target-language=\"fr-CH\"", content);
        }

        [Test]
        public async Task ProjectsAreOnePerDistinctTitle()
        {
            var projects = await new ProjectService().GetProjects(new CommunityModel { CommunityId = "c1" });
            CollectionAssert.AreEqual(new[] { "Spring Campaign", "Website" }, projects.Select(p => p.DisplayName));
            CollectionAssert.AreEqual(new[] { "p1", "p2" }, projects.Select(p => p.Id));
        }

        [Test]
        public async Task ProjectsOfAnUnreachableOrUnsetAddressAreEmptyAndAFailureIsLogged()
        {
            SettingsConstants.BaseUri = "http://127.0.0.1:1/";
            CollectionAssert.IsEmpty(await new ProjectService().GetProjects(new CommunityModel { CommunityId = "c1" }));

            SettingsConstants.BaseUri = null;
            CollectionAssert.IsEmpty(await new ProjectService().GetProjects(new CommunityModel { CommunityId = "c1" }));
            StringAssert.Contains(new Constants().GetProjects + ": ", JobTests.LogText());
        }

        [Test]
        public async Task SignOutLeadsBackToTheLoginPageAndNeedsNoReachableServer()
        {
            Assert.AreEqual(_baseAddress + "sso/login", await Authentication.Logout());

            SettingsConstants.BaseUri = "http://127.0.0.1:1/";
            Assert.IsNull(await Authentication.Logout());
        }

        private static string Local(int year, int month, int day, int hour, int minute = 0)
        {
            return new DateTime(year, month, day, hour, minute, 0, DateTimeKind.Utc).ToLocalTime()
                .ToString("yyyy-MM-dd HH:mm");
        }
    }
}
