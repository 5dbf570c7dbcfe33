/*
 * Represents one Dramemex task as a bindable row: word counts, dates, languages,
 * reference-material data and flags that drive selection and button state. Properties with a
 * backing field raise change notification through the inherited OnPropertyChanged, while plain
 * auto-properties do not, so changing those after binding leaves the view unchanged. Four commands
 * are built lazily; three only raise events for subscribers, and ClickUrlCommand itself saves this
 * task's reference materials to a path the user picks.
 */
using FensaNix.Commands;
using FensaNix.Helpers;
using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FensaNix.Model
{
    public class DramemexTaskModel : ViewModelBase
    {
        /// <summary>
        /// Cached command instances, created on first read of the matching command property.
        /// </summary>
        private ICommand _clickUrlCommand, _createProjectCommand, _downloadFilesCommand, _downloadRefCommand;

        private bool _isSelected;
        private bool _isTaskEnabled;
        private bool _isCreateEnabled;
        private bool _isRefDownloadEnabled;
        private bool _isMenuOpen;

        private int _totalTasksNo;

        private string _creationDate, _lastUpdate, _jobWorkflow, _languagePair, _sourceLanguage, _title;
        private int _newWords, _lowFuzzies, _highFuzzies, _match, _total;


        private byte[] _referenceMaterial;
        private string _referenceMaterialIconPath;
        private readonly Constants _constants = new Constants();

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public bool IsMenuOpen
        {
            get => _isMenuOpen;
            set
            {
                _isMenuOpen = value;
                OnPropertyChanged(nameof(IsMenuOpen));
            }
        }

        public bool IsTaskEnabled
        {
            get => _isTaskEnabled;
            set
            {
                _isTaskEnabled = value;
                OnPropertyChanged(nameof(IsTaskEnabled));
            }
        }

        /// <summary>
        /// Auto-properties without notification; set them before the row is bound if the view must
        /// reflect them.
        /// </summary>
        public bool HasReferenceMaterial { get; set; }
        public bool IncludeLeverage { get; set; }

        public bool IsCreateEnabled
        {
            get => _isCreateEnabled;
            set
            {
                _isCreateEnabled = value;
                OnPropertyChanged(nameof(IsCreateEnabled));
            }
        }

        public bool IsRefDownloadEnabled
        {
            get => _isRefDownloadEnabled;
            set
            {
                _isRefDownloadEnabled = value;
                OnPropertyChanged(nameof(IsRefDownloadEnabled));
            }
        }
        public int TotalTasksNo
        {
            get => _totalTasksNo;
            set
            {
                _totalTasksNo = value;
                OnPropertyChanged(nameof(TotalTasksNo));
            }
        }
        public string JobWorkflow
        {
            get => _jobWorkflow;
            set
            {
                _jobWorkflow = value;
                OnPropertyChanged(nameof(JobWorkflow));
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// Like DueDate, Notes and the other auto-properties below, this raises no change event
        /// when set.
        /// </summary>
        public string TranslationLocale { get; set; }
        public string LanguagePair
        {
            get => _languagePair;
            set
            {
                _languagePair = value;
                OnPropertyChanged(nameof(LanguagePair));
            }
        }

        public string SourceLanguage
        {
            get => _sourceLanguage;
            set
            {
                _sourceLanguage = value;
                OnPropertyChanged(nameof(SourceLanguage));
            }
        }

        public string CreationDate
        {
            get => _creationDate;
            set
            {
                _creationDate = value;
                OnPropertyChanged(nameof(CreationDate));
            }
        }

        public string DueDate { get; set; }
        public string TranslationDueDate {  get; set; }

        public string JobStatus { get; set; }
        public string ReferenceMaterialUrl { get; set; }
        public string Notes { get; set; }
        public string TaskId { get; set; }
        public string TaskPhaseUUID { get; set; }
        public string TaskDocumentUUID { get; set; }

        /// <summary>
        /// The getter ignores the stored field and recomputes each time: if any of
        /// ReferenceMaterial, ReferenceMaterialUrl or Notes is present it yields the paperclip
        /// image path, otherwise an empty string. For example, Notes "see glossary" with no bytes
        /// and no URL still shows the paperclip. A value given to the setter therefore matters only
        /// as a trigger for the change notification.
        /// </summary>
        public string ReferenceMaterialIconPath
        {
            get
            {
                if (ReferenceMaterial != null || !string.IsNullOrEmpty(ReferenceMaterialUrl) || !string.IsNullOrEmpty(Notes))
                {
                    _referenceMaterialIconPath = "../Resources/paperClip.png";
                    return _referenceMaterialIconPath;
                }
                return string.Empty;
            }
            set
            {
                _referenceMaterialIconPath = value;
                OnPropertyChanged(nameof(ReferenceMaterialIconPath));
            }
        }

        /// <summary>
        /// A non-null value also assigns the icon path, which makes the icon binding refresh; a
        /// null value notifies only for ReferenceMaterial, so the icon keeps its last shown state
        /// until something else refreshes it.
        /// </summary>
        public byte[] ReferenceMaterial
        {
            get => _referenceMaterial;
            set
            {
                _referenceMaterial = value;
                if(_referenceMaterial != null)
                {
                    ReferenceMaterialIconPath = "../Resources/paperClip.png";
                    OnPropertyChanged(nameof(ReferenceMaterial));
                }
                OnPropertyChanged(nameof(ReferenceMaterial));
            }
        }

        public string DocumentName { get; set; }

        /// <summary>
        /// Word count fields; Total is stored as set and is not summed from NewWords, LowFuzzies,
        /// HighFuzzies and Match.
        /// </summary>
        public int NewWords
        {
            get => _newWords;
            set
            {
                _newWords = value;
                OnPropertyChanged(nameof(NewWords));
            }
        }

        public int LowFuzzies
        {
            get => _lowFuzzies;
            set
            {
                _lowFuzzies = value;
                OnPropertyChanged(nameof(LowFuzzies));
            }
        }

        public int HighFuzzies
        {
            get => _highFuzzies;
            set
            {
                _highFuzzies = value;
                OnPropertyChanged(nameof(HighFuzzies));
            }
        }

        public int Match
        {
            get => _match;
            set
            {
                _match = value;
                OnPropertyChanged(nameof(Match));
            }
        }

        public int Total
        {
            get => _total;
            set
            {
                _total = value;
                OnPropertyChanged(nameof(Total));
            }
        }

        public string LastUpdate
        {
            get => _lastUpdate;
            set
            {
                _lastUpdate = value;
                OnPropertyChanged(nameof(LastUpdate));
            }
        }

        /// <summary>
        /// Each command is created once with its handler and reused on later reads.
        /// </summary>
        public ICommand ClickUrlCommand => _clickUrlCommand ?? (_clickUrlCommand = new CommandHandler(ClickUrlAction, true));

        public ICommand CreateProjectCommand => _createProjectCommand ?? (_createProjectCommand = new CommandHandler(CreateProject, true));

        public ICommand DownloadFilesCommand => _downloadFilesCommand ?? (_downloadFilesCommand = new CommandHandler(DownloadFiles, true));

        public ICommand DownloadRefCommand => _downloadRefCommand ?? (_downloadRefCommand = new CommandHandler(DownloadRefMaterials, true));

        public event CreateEventRaiser OnCreateCommandRaised;

        public event DownloadEventRaiser OnDownloadCommandRaised;

        public event DownloadReferenceMaterialsRaiser OnDownloadRefCommandRaised;

        /// <summary>
        /// These parameterless delegates give the events their signature, so subscribers receive no
        /// data about the task and must hold their own reference to it.
        /// </summary>
        public delegate void CreateEventRaiser();

        public delegate void DownloadEventRaiser();

        public delegate void DownloadReferenceMaterialsRaiser();

        /// <summary>
        /// Invokes the event only when it has subscribers; with none attached, running the command
        /// has no effect.
        /// </summary>
        private void DownloadRefMaterials()
        {
            OnDownloadRefCommandRaised?.Invoke();
        }

        private void DownloadFiles()
        {
            OnDownloadCommandRaised?.Invoke();
        }

        private void CreateProject()
        {
            OnCreateCommandRaised?.Invoke();
        }

        /// <summary>
        /// Asks for a target file with a save dialog; only on OK with a non-blank file name does it
        /// wrap this task in a one-item list and hand it, with the chosen path, to
        /// ReferenceMaterialsHelper.DownloadReferenceMaterials. Cancelling does nothing except
        /// dispose the dialog.
        /// </summary>
        private void ClickUrlAction()
        {
            var saveFileDialog = new SaveFileDialog();
            if (saveFileDialog.ShowDialog().Equals(DialogResult.OK) && !string.IsNullOrWhiteSpace(saveFileDialog.FileName))
            {
                var refMaterialHelper = new ReferenceMaterialsHelper();
                var tasks = new List<DramemexTaskModel>
                    {
                        this
                    };
                refMaterialHelper.DownloadReferenceMaterials(tasks, saveFileDialog.FileName);
            }
            saveFileDialog.Dispose();
        }
    }
}
