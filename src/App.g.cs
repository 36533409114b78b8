namespace WP7Charts3
{
    public partial class App
    {
        /// <summary>
        /// InitializeComponent
        /// </summary>
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/WP7Charts3;component/App.xaml", System.UriKind.Relative));
        }
    }
}
