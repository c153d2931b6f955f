namespace SilverlightApplication27
{
  public partial class MainPage
  {
    internal System.Windows.Controls.Grid LayoutRoot;
    internal ExtendedRadTreeListView RadTreeListView1;

    private void InitializeComponent()
    {
      System.Windows.Application.LoadComponent(this, new System.Uri("/SilverlightApplication27;component/MainPage.xaml", System.UriKind.Relative));
    }
  }
}
