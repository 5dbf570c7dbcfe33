using System.Windows;

namespace FensaNix.Ui
{
    public partial class LoginWindow : Window
    {
        public LoginWindow()
        {
            InitializeComponent();
        }
    }
}
