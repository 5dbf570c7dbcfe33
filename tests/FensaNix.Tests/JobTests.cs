using FensaNix.Helpers;
using FensaNix.Model;
using FensaNix.ViewModel;
using NLog;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ApartmentState = System.Threading.ApartmentState;
using System.Windows.Forms;
using static FensaNix.Helpers.Enums;

namespace FensaNix.Tests
{
    /// <summary>
    /// The jobs that need no server.
    /// </summary>
    public class JobTests
    {
        private string _folder;

        /// <summary>
        /// What Log.Instance has written so far to DramemexLogs.txt.
        /// </summary>
        public static string LogText()
        {
            LogManager.Flush();
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "DALDAVEL AppStore", "DramemexLogs", "DramemexLogs.txt");
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        private static void AddControls(Control parent, List<Control> controls)
        {
            foreach (Control control in parent.Controls)
            {
                controls.Add(control);
                AddControls(control, controls);
            }
        }

        [SetUp]
        public void SetUp()
        {
            var log = Log.Instance;
            _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(_folder);
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(_folder, true);
        }

        [Test]
        public void PhaseReasonsOfferTheSevenTextsAndOkRaisesItsEvent()
        {
            var viewModel = new PhaseReasonViewModel();
            CollectionAssert.AreEqual(new[] { "Technical Issue", "Force Majeure", "Human Error", "Translation Bandwidth",
                "Eng Bandwidth", "Review Bandwidth", "Prioritization" }, viewModel.PhaseReasons);

            string raisedWith = null;
            viewModel.SelectedPhaseReason = viewModel.PhaseReasons[2];
            viewModel.OnOkCommandRaised += () => raisedWith = viewModel.SelectedPhaseReason;
            viewModel.OkCommand.Execute(null);

            Assert.AreEqual("Human Error", raisedWith);
        }

        [Test]
        public void TaskRowCommandsRaiseTheirEvents()
        {
            var task = new DramemexTaskModel();
            var raised = new List<string>();
            task.OnCreateCommandRaised += () => raised.Add("create");
            task.OnDownloadCommandRaised += () => raised.Add("download");
            task.OnDownloadRefCommandRaised += () => raised.Add("reference");

            task.CreateProjectCommand.Execute(null);
            task.DownloadFilesCommand.Execute(null);
            task.DownloadRefCommand.Execute(null);

            CollectionAssert.AreEqual(new[] { "create", "download", "reference" }, raised);
        }

        [Test, Apartment(ApartmentState.STA)]
        public void SavingReferenceMaterialAsksForAFileAndWritesItsBytesAndNotes()
        {
            var path = Path.Combine(_folder, "reference.pdf");
            var task = new DramemexTaskModel
            {
                ReferenceMaterial = new byte[] { 1, 2, 3 },
                Notes = "Keep product names.",
                ReferenceMaterialUrl = "https://styleguide.example/"
            };
            // The user's part: type the file name into the save dialog and press Save.
            var timer = new Timer { Interval = 500 };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                var dialog = Application.OpenForms.Cast<Form>().Single();
                var controls = new List<Control>();
                AddControls(dialog, controls);
                controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First().Text = path;
                controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            };
            timer.Start();

            task.ClickUrlCommand.Execute(null);

            CollectionAssert.AreEqual(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
            StringAssert.Contains("Keep product names.", File.ReadAllText(path + ".txt"));
            StringAssert.Contains("https://styleguide.example/", File.ReadAllText(path + ".txt"));
        }

        [Test]
        public void ATaskWithoutReferenceMaterialOrNotesSavesNothing()
        {
            var path = Path.Combine(_folder, "empty.pdf");
            new ReferenceMaterialsHelper().DownloadReferenceMaterials(new List<DramemexTaskModel> { new DramemexTaskModel() }, path);
            CollectionAssert.IsEmpty(Directory.GetFiles(_folder));
        }

        [Test]
        public void ReferenceMaterialThatCannotBeWrittenIsLogged()
        {
            var path = Path.Combine(_folder, "missing", "reference.pdf");
            var task = new DramemexTaskModel { ReferenceMaterial = new byte[] { 1 } };

            new ReferenceMaterialsHelper().DownloadReferenceMaterials(new List<DramemexTaskModel> { task }, path);

            StringAssert.Contains(new Constants().DownloadRefMaterials + ": ", LogText());
        }

        [Test]
        public void LogLinesReachDramemexLogs()
        {
            var line = "log test " + Guid.NewGuid();
            Log.Logger.Info(line);
            StringAssert.Contains(line, LogText());
        }

        [Test]
        public void SignInTokenIsReadFromTheFragmentOfTheRedirect()
        {
            Assert.AreEqual("a b", Utils.GetTokenFromUri("#token_type=bearer&access_token=a%20b"));
            Assert.IsNull(Utils.GetTokenFromUri("#token_type=bearer"));
        }

        [Test]
        public void AddressesAreBuiltFromTheTrimmedBaseAddress()
        {
            SettingsConstants.BaseUri = "  http://dramemex.test:8080/ ";
            Assert.AreEqual("http://dramemex.test:8080/api/task", ApiUrls.GetTasksUrl());
            Assert.AreEqual("http://dramemex.test:8080/api/document/d1/analysis/fr-FR",
                ApiUrls.GetAnalysisInformationUrl("d1", "fr-FR"));
        }

        [Test]
        public void EnumTextIsItsDescriptionAndAValueWithNoMemberThrows()
        {
            Assert.AreEqual("Last Uploaded date", EnumHelper.GetEnumDescription(DateRangeType.LAST_UPLOADED_DATE));
            Assert.Throws<NullReferenceException>(() => EnumHelper.GetEnumDescription((PhaseReason)42));
        }
    }
}
