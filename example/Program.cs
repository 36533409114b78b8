// The phone's part: starts the app, opens its first page and taps the buttons named on standard input.
using System;
using System.Windows.Controls;
using Microsoft.Phone.Shell;
using WP7Charts3;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            App app = new App();
            PhoneApplicationService.Current.RaiseLaunching();
            // The manifest names MainPage as the first page.
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            MainPage page = (MainPage)app.RootFrame.Content;

            // A line each: the x:Name of a button to tap.
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Button button = page.FindName(line.Trim()) as Button;
                if (button != null)
                    button.Tap();
                else
                    Console.WriteLine(line + " is no button.");
            }
            PhoneApplicationService.Current.RaiseClosing();
        }
    }
}
