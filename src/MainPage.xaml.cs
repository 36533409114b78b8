/*
 * Keeps a local LINQ to SQL database in isolated storage and drives it from button handlers. The
 * constructor creates the database if it is missing, Populate seeds tiers and customers with a
 * short-lived context, and the other handlers share the page's myDb context. Read Statii must run
 * first: it replaces myDb and loads the tier list that Rename and Find Silver work on. Entities
 * loaded through myDb are tracked by it, so renaming them and calling myDb.SubmitChanges writes
 * the change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Data.Linq;


namespace WP7Charts3
{
    public partial class MainPage : PhoneApplicationPage
    {
         /// <summary>
         /// Assigned only in Populate, from the context created there.
         /// </summary>
         public Table<Kunden> myKunden;
         public Table<Statii> myStatii;
         /// <summary>
         /// Empty until Read Statii fills it. Rename Statii and Find Silver both loop over this
         /// list, so before Read Statii they find no tier.
         /// </summary>
         public List<Statii> myStatiiEditingList = new List<Statii>();
         /// <summary>
         /// Filled by Find Silver with the customers of the Silver tier.
         /// </summary>
         public List<Kunden> Silverkunden;
         private MyDataContext myDb;

         #region Konstruktoren

        // Constructor
        public MainPage()
        {
            InitializeComponent();
           

            myDb = new MyDataContext(@"Data Source=isostore:/DB.sdf");
            // The using block disposes myDb once the existence check is done; Read Statii replaces
            // it with a new context.
            using (MyDataContext db = myDb)
            {
                if (!db.DatabaseExists())
                {
                    db.CreateDatabase();
                }
            }
            

            
        }

        #endregion
         
        private void CmdPopulate_Click(object sender, RoutedEventArgs e)
        {
            using (MyDataContext thatDb = new MyDataContext(@"Data Source=isostore:/DB.sdf"))
            {
                //Initial fuellen
                myStatii = thatDb.Statii;
                myKunden = thatDb.Kunden;
                Statii silverStatus = new Statii();
                silverStatus.myName = "Silver";
                myStatii.InsertOnSubmit(silverStatus);
                Statii goldStatus = new Statii();
                goldStatus.myName = "Gold";
                myStatii.InsertOnSubmit(goldStatus);
                Statii platinStatus = new Statii();
                platinStatus.myName = "Platin";
                myStatii.InsertOnSubmit(platinStatus);
                // Submitting here lets the database generate the tier ids, and AutoSync.OnInsert
                // copies them back into myStatusId, so the customers below can refer to them.
                thatDb.SubmitChanges();

                // Seeds two Silver customers, one Gold and one Platin. Each run inserts all rows
                // again, so repeated runs give duplicate tier names.
                Kunden K = new Kunden();
                K.myName = "A";
                K.mySurName = "SurA";
                K.myStatus = silverStatus.myStatusId;
                myKunden.InsertOnSubmit(K);
                K = new Kunden();
                K.myName = "B";
                K.mySurName = "SurB";
                K.myStatus = silverStatus.myStatusId;
                myKunden.InsertOnSubmit(K);
                K = new Kunden();
                K.myName = "C";
                K.mySurName = "SurC";
                K.myStatus = goldStatus.myStatusId;
                myKunden.InsertOnSubmit(K);
                K = new Kunden();
                K.myName = "D";
                K.mySurName = "SurD";
                K.myStatus = platinStatus.myStatusId;
                myKunden.InsertOnSubmit(K);
                thatDb.SubmitChanges();
                thatDb.Dispose();
            }
        }

        private void CmdReadStatii_Click(object sender, RoutedEventArgs e)
        {
            // A new context drops anything cached or tracked by the old one, so the list is read
            // fresh from the database.
            myDb.Dispose();
            myDb = new MyDataContext(@"Data Source=isostore:/DB.sdf");

            var queryStatii = from d in myDb.Statii
                                    select d;
            myStatiiEditingList = new List<Statii>();
            // Enumerating runs the query, and each loaded tier is tracked by myDb.
            foreach (Statii s in queryStatii)
            {
                myStatiiEditingList.Add(s);
            }

        }

        private void CmdRenameStatii_Click(object sender, RoutedEventArgs e)
        {
            foreach (Statii mystat in this.myStatiiEditingList)
            {
                if (mystat.myName == "Silver")
                {
                    mystat.myName = "OW Ruby";
                    // Runs once for each matching tier. Each call writes the new name because the
                    // tier was loaded through myDb.
                    myDb.SubmitChanges();
                }
            }            
        }

        private void CmdFindSilver_Click(object sender, RoutedEventArgs e)
        {
            Statii mySilverStatus = null;
            foreach (Statii mystat in this.myStatiiEditingList)
            {
                // Both names match, so the lookup works before and after the rename. If several
                // match, the last one wins. If none match, there is no Silver customer.
                if (mystat.myName == "Silver" || mystat.myName == "OW Ruby") mySilverStatus = mystat;
            }
            if (mySilverStatus == null) { Silverkunden = new List<Kunden>(); return; }
            // The query is deferred. It runs in the loop below and returns the customers whose
            // myStatus equals the chosen tier's id, for example two after Populate.
            var querySilverKunden = from p in myDb.Kunden
                     where p.myStatus == mySilverStatus.myStatusId
                     select p;
            Silverkunden = new List<Kunden>();
            foreach (Kunden k in querySilverKunden)
            {
                Silverkunden.Add(k);
            }
        }
    }
}
