// Stand-in for the MahApps.Metro package, which is not served here: a plain WPF window
// without the Metro styling, holding only what MainWindow uses.
namespace MahApps.Metro.Controls
{
    using System.Windows;

    public class MetroWindow : Window
    {
    }
}
