using System.Windows;

namespace IxdaVo.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Loads the XAML-defined layout; controls exist only after this call.
            InitializeComponent();
        }

    }
}
