using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Data.Linq.Mapping;
using System.Data.Linq;

namespace WP7Charts3
{
    /// <summary>
    /// The table name defaults to the class name.
    /// </summary>
    [Table]
    public class Kunden
    {
        /// <summary>
        /// The database makes the id, and AutoSync.OnInsert copies it back into this field after
        /// SubmitChanges. The seeding code relies on this to read each tier's id before it inserts
        /// the customers.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true, DbType = "INT NOT NULL Identity", CanBeNull=false, AutoSync=AutoSync.OnInsert)]
        public int myId;

        /// <summary>
        /// Holds a tier's myStatusId. This is the column the association on Statii matches against.
        /// </summary>
        [Column]
        public int myStatus;

        [Column]
        public string myName;

        [Column]
        public string mySurName;

    }

    [Table]
    public class Statii
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true, DbType = "INT NOT NULL Identity", CanBeNull = false, AutoSync = AutoSync.OnInsert)]
        public int myStatusId;

        [Column]
        public string myName;


        private EntitySet<Kunden> _Kunden;

        /// <summary>
        /// Links a tier to every Kunden row whose myStatus equals this tier's primary key,
        /// myStatusId. A customer whose value matches no tier belongs to no set.
        /// </summary>
        [Association(Storage = "_Kunden", OtherKey = "myStatus")]
        public EntitySet<Kunden> myKunden
        {
            get { return this._Kunden; }
            // Assign replaces the contents of the existing set instead of swapping the reference,
            // so the backing field must never be null.
            set { this._Kunden.Assign(value); }
        }
        public Statii()
        {
            // The set is created here so the getter and Assign always have a set to work on.
            _Kunden = new EntitySet<Kunden>();
        }
    }

    
    /// <summary>
    /// A context opens the file named in its connection string. Every place in this program passes
    /// the same isolated-storage file, so every context sees the same data.
    /// </summary>
    public class MyDataContext : DataContext
    {
        /// <summary>
        /// Keeps the string passed in, so a caller can read back which file this context opened.
        /// </summary>
        public string myConnStr;
        public MyDataContext(string connStr)
            : base(connStr)
        {
            myConnStr = connStr;
        }

        public Table<Statii> Statii
        {
            get
            {
                return this.GetTable<Statii>();
            }
        }
        public Table<Kunden> Kunden
        {
            get
            {
                return this.GetTable<Kunden>();
            }
        }

    }
    public partial class App : Application
    {
        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }



        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions. 
            UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // Disable the application idle detection by setting the UserIdleDetectionMode property of the
                // application's PhoneApplicationService object to Disabled.
                // Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
                // and consume battery power when the user is not using the phone.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }

        }


        /// <summary>
        /// This runs only on a fresh launch, not when the app returns from the background. The
        /// database file is created by the main page, not here.
        /// </summary>
        void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // Code to execute if a navigation fails
        void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
