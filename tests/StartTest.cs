/*
 * Checks the start alone: the frame is the root visual and shows MainPage, and the database file
 * exists with both tables empty.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace WP7Charts3.Tests
{
    public class StartTest : Phone
    {
        [Fact]
        public void Start_opens_MainPage_and_creates_the_empty_database()
        {
            Assert.Same(app.RootFrame, app.RootVisual);
            Assert.IsType<MainPage>(app.RootFrame.Content);
            // The file sits where DataContext maps isostore:/DB.sdf.
            Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, "isostore", "DB.sdf")));
            using (MyDataContext db = Store())
            {
                Assert.Empty(db.Statii.ToList());
                Assert.Empty(db.Kunden.ToList());
            }
        }
    }
}
