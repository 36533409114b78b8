/*
 * Tests the page's buttons by tapping them by name in sequence, then reading the stored tables
 * through a fresh MyDataContext or the page's own fields. Each case starts from an emptied
 * isostore, so the tap order alone sets the state.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace WP7Charts3.Tests
{
    public class ButtonsTest : Phone
    {
        /// <summary>
        /// Sorting makes the comparison ignore the order the query returns.
        /// </summary>
        private static string[] Names(IEnumerable<Kunden> kunden)
        {
            return kunden.Select(k => k.myName).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void Populate_inserts_the_tiers_and_the_customers_on_their_ids()
        {
            Tap("CmdPopulate");

            using (MyDataContext db = Store())
            {
                Statii[] tiers = db.Statii.ToArray();
                Assert.Equal(new[] { "Silver", "Gold", "Platin" }, tiers.Select(s => s.myName));
                Kunden[] kunden = db.Kunden.OrderBy(k => k.myName).ToArray();
                Assert.Equal(new[] { "A", "B", "C", "D" }, kunden.Select(k => k.myName));
                // Customers are sorted by name, so A and B are expected on the first tier's id, C
                // on the second and D on the third.
                Assert.Equal(new[] { tiers[0].myStatusId, tiers[0].myStatusId, tiers[1].myStatusId, tiers[2].myStatusId },
                    kunden.Select(k => k.myStatus));
            }
        }

        [Fact]
        public void ReadStatii_loads_the_tiers_with_their_ids()
        {
            Tap("CmdPopulate");
            Tap("CmdReadStatii");

            using (MyDataContext db = Store())
            {
                // Joining id and name into one string checks both in a single sequence comparison.
                Assert.Equal(db.Statii.Select(s => s.myStatusId + s.myName).ToArray(),
                    page.myStatiiEditingList.Select(s => s.myStatusId + s.myName));
            }
        }

        [Fact]
        public void RenameStatii_after_FindSilver_is_saved_and_FindSilver_still_finds_A_and_B()
        {
            Tap("CmdPopulate");
            Tap("CmdReadStatii");
            Tap("CmdFindSilver");
            Assert.Equal(new[] { "A", "B" }, Names(page.Silverkunden));

            Tap("CmdRenameStatii");
            Tap("CmdFindSilver");

            // The same two customers as before the rename are expected, though no tier is stored
            // as Silver any more.
            Assert.Equal(new[] { "A", "B" }, Names(page.Silverkunden));
            using (MyDataContext db = Store())
            {
                Assert.Equal(new[] { "Gold", "OW Ruby", "Platin" }, db.Statii.Select(s => s.myName).OrderBy(n => n));
            }
        }

        [Fact]
        public void RenameStatii_and_FindSilver_before_ReadStatii_find_no_tier()
        {
            Tap("CmdPopulate");
            // Without ReadStatii first, the rename is expected to leave Silver stored and
            // FindSilver to find nobody.
            Tap("CmdRenameStatii");
            Tap("CmdFindSilver");

            Assert.Empty(page.Silverkunden);
            using (MyDataContext db = Store())
            {
                Assert.Contains("Silver", db.Statii.Select(s => s.myName));
            }
        }

        [Fact]
        public void FindSilver_finds_no_customer_when_there_is_no_Silver_tier()
        {
            // With no CmdPopulate, the tables stay empty from the start.
            Tap("CmdReadStatii");
            Tap("CmdFindSilver");

            Assert.Empty(page.Silverkunden);
        }
    }
}
