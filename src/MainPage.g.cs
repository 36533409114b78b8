namespace WP7Charts3
{
    public partial class MainPage
    {
        /// <summary>
        /// InitializeComponent
        /// </summary>
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/WP7Charts3;component/MainPage.xaml", System.UriKind.Relative));
        }
    }
}
