using System.Windows;

namespace FensaNix.Ui
{
    public partial class Settings : Window
    {
        public Settings()
        {
            InitializeComponent();
        }
    }
}
