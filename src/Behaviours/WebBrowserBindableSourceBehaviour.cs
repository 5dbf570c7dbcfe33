/*
 * Exposes an attached string property that drives a WebBrowser's address through data binding and
 * handles the sign-in flow. Setting the property navigates the browser and attaches the load and
 * navigation handlers. Once a page loads while the login window is loaded, cookie persistence is
 * suppressed, the browser is silenced, the login window shows and the settings window closes. When
 * a navigated address carries an access token, it becomes the authentication token and the main
 * view model switches to its signed-in state. The static window and view-model fields must be
 * assigned before navigation, because the handlers read them directly.
 */
using FensaNix.Helpers;
using FensaNix.Ui;
using FensaNix.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace FensaNix.Behaviours
{
    public static class WebBrowserBindableSourceBehaviour
    {
        public static LoginWindow LoginWindow;
        public static Settings SettingsWindow;
        public static SettingsViewModel SettingsViewModel;
        public static MainViewControlViewModel MainViewModel;

        /// <summary>
        /// Defaults to null; every change runs BindableSourcePropertyChanged, which casts the
        /// target to WebBrowser, so the property belongs only on WebBrowser elements.
        /// </summary>
        public static readonly DependencyProperty BindableSourceProperty = DependencyProperty.RegisterAttached(
            "BindableSource",
            typeof(string),
            typeof(WebBrowserBindableSourceBehaviour),
            new UIPropertyMetadata(null, BindableSourcePropertyChanged));

        public static Utils Utils = new Utils();
        public static Constants Constants = new Constants();
        public static readonly Log Log = Log.Instance;

        public static string GetBindableSource(DependencyObject obj)
        {
            return (string)obj.GetValue(BindableSourceProperty);
        }

        public static void SetBindableSource(DependencyObject obj, string value)
        {
            obj.SetValue(BindableSourceProperty, value);
        }

        public static void BindableSourcePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var browser = (WebBrowser)o;
            browser.Navigate((string)e.NewValue);

            // Removing before adding leaves at most one subscription per handler, so rebinding the
            // source repeatedly does not make each event run twice.
            browser.Navigated -= WebBrowser_Navigated;
            browser.LoadCompleted -= WebBrowser_LoadCompleted;
            browser.Navigated += WebBrowser_Navigated;
            browser.LoadCompleted += WebBrowser_LoadCompleted;
        }

        private static void WebBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            if (LoginWindow.IsLoaded)
            {
                WinInetHelper.SupressCookiePersist();
                WinInetHelper.SetSilent(sender as WebBrowser, true);

                try
                {

                    LoginWindow?.Show();

                    // Hides the progress indicator once the login page is ready.
                    SettingsViewModel.ProgressVisibility = Constants.Collapsed;
                    SettingsWindow?.Close();

                }
                catch (Exception ex)
                {
                    Log.Logger.Error(Constants.LoginWindow + ": " + ex.Message + "\n " + ex.StackTrace);
                }
            }
        }

        private static void WebBrowser_Navigated(object sender, NavigationEventArgs e)
        {
            // Only redirects whose address contains the token text finish sign-in; other pages
            // pass through untouched.
            if (e.Uri.AbsoluteUri.Contains("access_token"))
            {
               
                    // The token is read from the fragment, the part after '#'.
                    var token = Utils.GetTokenFromUri(e.Uri.Fragment);
                    Service.Authentication.Token = token;

                    WinInetHelper.EndBrowserSession();
                    LoginWindow.Close();
               
              
                    // Menu shows sign-out text and the sign-out icon replaces the user icon.
                    MainViewModel.MenuButtonContent = Constants.SignOutContent;
                    MainViewModel.IsLoginButtonEnabled = true;
                    MainViewModel.UserIconVisibility = Constants.Collapsed;
                    MainViewModel.SignOutIconVisibility = Constants.Visible;
            }
        }
    }
}
