/*
 * Binds a login address onto a WebBrowser from XAML and turns the browser's navigation into login
 * state. Setting the attached value navigates the browser and hooks two handlers. When an address
 * containing access_token arrives, the token from its fragment goes into Authentication.Token, the
 * login window closes and the main view model switches its menu. When a page finishes loading
 * while the login window is loaded, that window is shown, the settings progress is hidden and the
 * settings window closes. The four static fields must be set before navigation starts, because the
 * handlers dereference them.
 */
using FensaNix.Service;
using System.Windows;
using System.Windows.Controls;
using FensaNix.Ui;
using FensaNix.ViewModel;

namespace FensaNix.Helpers
{
    public static class WebBrowserExtentions
    {
        /// <summary>
        /// WPF calls BindableSourcePropertyChanged only when the new value differs from the old
        /// one, so binding the same URL again does not navigate again.
        /// </summary>
        public static readonly DependencyProperty BindableSourceProperty =
            DependencyProperty.RegisterAttached("BindableSource", typeof(string), typeof(WebBrowserExtentions),
                new UIPropertyMetadata
                {
                    PropertyChangedCallback =
                        BindableSourcePropertyChanged
                });

        public static LoginWindow LoginWindow;
        public static Settings SettingsWindow;
        public static SettingsViewModel SettingsViewModel;
        public static MainViewControlViewModel MainViewModel;

        public static string GetBindableSource(DependencyObject obj)
        {
            return (string)obj.GetValue(BindableSourceProperty);
        }

        public static void SetBindableSource(DependencyObject obj, string value)
        {
            obj.SetValue(BindableSourceProperty, value);
        }

        /// <summary>
        /// Handlers are removed before they are added, so each event runs its handler once however
        /// often the source changes.
        /// </summary>
        public static void BindableSourcePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var webBrowser = (WebBrowser)o;
            webBrowser.Navigate((string)e.NewValue);
            webBrowser.Navigated -= WebBrowser_Navigated;
            webBrowser.LoadCompleted -= WebBrowser_LoadCompleted;
            webBrowser.Navigated += WebBrowser_Navigated;
            webBrowser.LoadCompleted += WebBrowser_LoadCompleted;
        }

        private static void WebBrowser_LoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // Once the Navigated handler closes the login window, IsLoaded turns false, so later
            // loads skip this block.
            if (LoginWindow.IsLoaded)
            {
                LoginWindow?.Show();
                SettingsViewModel.ProgressVisibility = "Hidden";
                SettingsWindow?.Close();
            }
        }

        private static void WebBrowser_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            if (e.Uri.AbsoluteUri.Contains("access_token"))
            {
                var token = Utils.GetTokenFromUri(e.Uri.Fragment);
                Authentication.Token = token;
                LoginWindow.Close();
                MainViewModel.MenuButtonContent = "User name";
                MainViewModel.UserIconVisibility = "Hidden";
                MainViewModel.ArrowIconVisibility = "Visible";
            }
        }
    }
}
