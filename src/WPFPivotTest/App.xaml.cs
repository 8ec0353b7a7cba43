using System.Windows;

namespace WPFPivotTest
{
    public partial class App : Application
    {
    }
}
