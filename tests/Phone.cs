using System;
using System.IO;
using System.Windows.Controls;
using Xunit;

// Every case works on the one database file in isostore: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WP7Charts3.Tests
{
    /// <summary>
    /// Starts the app on an empty store as the phone does: App, then RootFrame to /MainPage.xaml.
    /// </summary>
    public abstract class Phone
    {
        protected readonly App app;
        protected readonly MainPage page;

        protected Phone()
        {
            string store = Path.Combine(AppContext.BaseDirectory, "isostore");
            if (Directory.Exists(store))
                Directory.Delete(store, true);
            app = new App();
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            page = app.RootFrame.Content as MainPage;
        }

        protected void Tap(string name)
        {
            ((Button)page.FindName(name)).Tap();
        }

        protected static MyDataContext Store()
        {
            return new MyDataContext(@"Data Source=isostore:/DB.sdf");
        }
    }
}
