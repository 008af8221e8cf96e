/*
 * Code-behind for the main window: closing is cancelled whenever the MainViewModel in DataContext
 * returns false from OnApplicationClosing.
 */
using System.ComponentModel;
using System.Windows;

namespace BelveVex.Presentation
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            e.Cancel = !((MainViewModel)DataContext).OnApplicationClosing();
        }
    }
}
