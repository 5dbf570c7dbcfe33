using System.Windows.Input;
using FensaNix.Commands;
using FensaNix.Helpers;
using FensaNix.Model;
using FensaNix.Service;
using FensaNix.Ui;

namespace FensaNix.ViewModel
{
    /// <summary>
    /// The main view's sign-in button: signed out it opens the Settings window, signed in it signs
    /// out. WebBrowserBindableSourceBehaviour switches it to signed in once a token arrives.
    /// </summary>
    public class MainViewControlViewModel : ViewModelBase
    {
        private readonly Constants _constants = new Constants();
        private ICommand _signInCommand;
        private string _menuButtonContent, _userIconVisibility, _signOutIconVisibility, _arrowIconVisibility;
        private bool _isLoginButtonEnabled;

        public MainViewControlViewModel()
        {
            SetSignedOut();
        }

        public string MenuButtonContent
        {
            get => _menuButtonContent;
            set
            {
                _menuButtonContent = value;
                OnPropertyChanged(nameof(MenuButtonContent));
            }
        }

        public bool IsLoginButtonEnabled
        {
            get => _isLoginButtonEnabled;
            set
            {
                _isLoginButtonEnabled = value;
                OnPropertyChanged(nameof(IsLoginButtonEnabled));
            }
        }

        public string UserIconVisibility
        {
            get => _userIconVisibility;
            set
            {
                _userIconVisibility = value;
                OnPropertyChanged(nameof(UserIconVisibility));
            }
        }

        public string SignOutIconVisibility
        {
            get => _signOutIconVisibility;
            set
            {
                _signOutIconVisibility = value;
                OnPropertyChanged(nameof(SignOutIconVisibility));
            }
        }

        public string ArrowIconVisibility
        {
            get => _arrowIconVisibility;
            set
            {
                _arrowIconVisibility = value;
                OnPropertyChanged(nameof(ArrowIconVisibility));
            }
        }

        public ICommand SignInCommand => _signInCommand ?? (_signInCommand = new CommandHandler(SignInAction, true));

        private async void SignInAction()
        {
            if (string.IsNullOrEmpty(Authentication.Token))
            {
                var settingsWindow = new Settings();
                settingsWindow.DataContext = new SettingsViewModel(this, settingsWindow);
                settingsWindow.Show();
                return;
            }

            await Authentication.Logout();
            Authentication.Token = null;
            SetSignedOut();
        }

        private void SetSignedOut()
        {
            MenuButtonContent = _constants.SignInContent;
            IsLoginButtonEnabled = true;
            UserIconVisibility = _constants.Visible;
            SignOutIconVisibility = _constants.Collapsed;
            ArrowIconVisibility = _constants.Collapsed;
        }
    }
}
