using System.Windows;

namespace BelveVex.Presentation
{
    public partial class App : Application
    {
    }
}
