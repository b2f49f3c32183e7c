using System.Configuration;
using System.Data;
using System.Windows;

namespace SengokuSim
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }

}
