namespace SilverlightApplication27
{
    public partial class App : System.Windows.Application
    {
        private void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/SilverlightApplication27;component/App.xaml", System.UriKind.Relative));
        }
    }
}
