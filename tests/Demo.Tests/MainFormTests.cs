/*
 * Drives the main window through its named controls to check capture, enrolment, verification,
 * identification and closing, against the reader image that Finger writes. Each test gets a new
 * MainForm. The constructor deletes the saved profile so the security levels and quality threshold
 * start from their defaults, puts a whorl on the reader and shows the form. Dispose closes the
 * form unless the test already did, then lifts the finger. Database tests empty the enrolled table
 * first, because the database file outlives each test. Between clicks, the tests switch the reader
 * image with Finger.Whorl, Arch, Blank and Lift.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ixdelor.TrustFinger;
using TrustFinger.Tests;
using Xunit;

namespace Demo.Tests
{
    /// <summary>
    /// The main window as its user drives it: controls found by name, against the native stand-in.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        private readonly MainForm form = new MainForm();

        public MainFormTests()
        {
            // With no saved profile the form starts from the defaults that SettingsTests checks,
            // such as the quality threshold of 50 behind the enroll test's "below 50" message.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Profile.json"));
            Finger.Whorl();
            form.Show();
        }

        public void Dispose()
        {
            // ClosingFreesTheSdkAndSavesTheSecurityLevels closes the form itself, and a shown form
            // that was closed is disposed, so it is not closed a second time.
            if (!form.IsDisposed)
            {
                form.Close();
            }
            Finger.Lift();
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches all nested controls, since the inputs sit inside tab pages. Single throws
            // when the name is missing or repeated, so a renamed control fails the test at once.
            return (T)form.Controls.Find(name, true).Single();
        }

        private string Text(string label)
        {
            return Find<Label>(label).Text;
        }

        /// <summary>
        /// Shows the tab and clicks its button.
        /// </summary>
        private void Click(string tab, string button)
        {
            // PerformClick raises Click only when the button can be selected, and controls on a
            // tab that is not selected are not visible, so the tab is chosen first.
            Find<TabControl>("mainTabControl").SelectedTab = Find<TabPage>(tab);
            Find<Button>(button).PerformClick();
        }

        /// <summary>
        /// Fills the enroll tab as a user would. The last name is always Tester, which the verify
        /// and identify messages then show, and the finger is chosen by the string of its
        /// FingerPosition name.
        /// </summary>
        private void Enroll(string userId, string firstName, string fingerName)
        {
            Find<TextBox>("userIdTextBox").Text = userId;
            Find<TextBox>("firstNameTextBox").Text = firstName;
            Find<TextBox>("lastNameTextBox").Text = "Tester";
            Find<ComboBox>("fingerComboBox").SelectedItem = fingerName;
            Click("enrollTabPage", "enrollButton");
        }

        private static int EnrolledCount()
        {
            // A new context on each call reads what the form has committed, with no entities
            // cached from earlier calls.
            using (var db = new TrustFingerDbContext())
            {
                return db.EnrollUser.Count();
            }
        }

        private static void ClearEnrolled()
        {
            using (var db = new TrustFingerDbContext())
            {
                // Removes every row, so each database test counts and picks users from an empty
                // table.
                db.EnrollUser.RemoveRange(db.EnrollUser);
                db.SaveChanges();
            }
        }

        [Fact]
        public void CaptureTabShowsAndSavesTheImageOfTheListedReader()
        {
            // Single: the reader list holds exactly one entry, reader 0.
            var reader = (DeviceItem)Find<ComboBox>("deviceComboBox").Items.Cast<object>().Single();
            Assert.Equal(0, reader.DeviceIndex);
            Assert.Equal("Fingerprint reader stand-in", reader.Name);
            string dataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FingerData");
            // The files are counted first, so the check after the capture expects exactly one new
            // image file.
            int before = Directory.GetFiles(dataDir).Length;
            Click("captureTabPage", "captureButton");
            Assert.StartsWith("Saved " + dataDir, Text("messageLabel"));
            Assert.Equal(before + 1, Directory.GetFiles(dataDir).Length);
            Assert.Equal("Quality: 100", Text("qualityLabel"));
            Assert.NotNull(Find<PictureBox>("fingerPictureBox").Image);
            // With no finger image the capture times out, and the form shows the timeout in its
            // message label.
            Finger.Lift();
            Click("captureTabPage", "captureButton");
            Assert.Contains("Timeout", Text("messageLabel"));
        }

        [DatabaseFact]
        public void EnrollTabStoresOneFingerAndRefusesAnEmptyIdOrAPoorImage()
        {
            ClearEnrolled();
            // A user id of only a space counts as empty, so nothing is stored.
            Enroll(" ", "Ada", "LeftIndexFinger");
            Assert.Equal("Please enter the user id.", Text("messageLabel"));
            // A blank image has no contrast, so its quality falls below the default threshold of
            // 50 and the form refuses it. The count then confirms that no row was written.
            Finger.Blank();
            Enroll("u1", "Ada", "LeftIndexFinger");
            Assert.Contains("below 50", Text("messageLabel"));
            Assert.Equal(0, EnrolledCount());
            Finger.Whorl();
            Enroll("u1", "Ada", "LeftIndexFinger");
            using (var db = new TrustFingerDbContext())
            {
                EnrollUser user = db.EnrollUser.Single();
                Assert.Equal("u1", user.UserId);
                Assert.Equal("Ada", user.FirstName);
                Assert.Equal((int)FingerPosition.LeftIndexFinger, user.FingerPosition);
                Assert.Equal("Left Index Finger", user.FingerPositionName);
                // 512 is the length of one extracted feature, as DeviceTests checks.
                Assert.Equal(512, user.FingerData.Length);
            }
        }

        [DatabaseFact]
        public void VerifyTabAcceptsTheOwnFingerAndFailsAnother()
        {
            ClearEnrolled();
            // The first user is enrolled with the whorl put on in the constructor and the second
            // with an arch. At verify time the arch then matches only the second user.
            Enroll("u1", "Ada", "RightThumb");
            Finger.Arch();
            Enroll("u2", "Bob", "RightThumb");
            var enrolled = Find<ComboBox>("enrolledComboBox");
            Assert.Equal(2, enrolled.Items.Count);
            enrolled.SelectedIndex = 0;
            // Verifying the first user against the arch fails. A second device object on reader 0
            // then reads back the LED state the form left: LED 1 is on after a failure.
            Click("verifyTabPage", "verifyButton");
            Assert.StartsWith("Failed: u1 Ada", Text("resultLabel"));
            var reader = new TrustFingerDevice();
            reader.Open(0);
            Assert.Equal(LedStatus.On, reader.GetLedStatus(1));
            enrolled.SelectedIndex = 1;
            Click("verifyTabPage", "verifyButton");
            Assert.Equal("Accepted: u2 Bob Tester, Right Thumb, similarity 100", Text("resultLabel"));
            // A success lights LED 0 and turns LED 1 off.
            Assert.Equal(LedStatus.On, reader.GetLedStatus(0));
            Assert.Equal(LedStatus.Off, reader.GetLedStatus(1));
            Finger.Whorl();
            enrolled.SelectedIndex = 0;
            // Picks the fifth entry of the verify level list instead of the default. The whorl
            // still verifies as the first user there.
            Find<ComboBox>("verifyLevelComboBox").SelectedIndex = 4;
            Click("verifyTabPage", "verifyButton");
            Assert.StartsWith("Accepted: u1 Ada", Text("resultLabel"));
        }

        [DatabaseFact]
        public void IdentifyTabNamesTheMatchingUserOrNone()
        {
            ClearEnrolled();
            // Whorl on a right thumb, arch on a left thumb. Identification searches every enrolled
            // finger, so the image on the reader decides which user is named.
            Enroll("u1", "Ada", "RightThumb");
            Finger.Arch();
            Enroll("u2", "Bob", "LeftThumb");
            Click("identifyTabPage", "identifyButton");
            Assert.StartsWith("Identified: u2 Bob Tester, Left Thumb", Text("resultLabel"));
            Finger.Whorl();
            Click("identifyTabPage", "identifyButton");
            Assert.StartsWith("Identified: u1 Ada", Text("resultLabel"));
            // An arch at 2.0 radians, instead of the 0.5 that was enrolled, matches nobody.
            Finger.Arch(2.0);
            Click("identifyTabPage", "identifyButton");
            Assert.Equal("No enrolled finger matches.", Text("resultLabel"));
        }

        [Fact]
        public void ClosingFreesTheSdkAndSavesTheSecurityLevels()
        {
            // Indices that differ from the defaults, so the saved profile can only hold them if
            // closing the form wrote them.
            Find<ComboBox>("verifyLevelComboBox").SelectedIndex = 1;
            Find<ComboBox>("identifyLevelComboBox").SelectedIndex = 4;
            form.Close();
            Profile saved = Profile.LoadProfile();
            Assert.Equal(1, saved.VerifyTabProfile.SecurityLevelCombox);
            Assert.Equal(4, saved.IdentifyTabProfile.SecurityLevelCombox);
            // A second initialize throws SDKAlreadyInited, as DeviceTests shows, so this succeeds
            // only because closing the form freed the SDK. Freeing again leaves the SDK as the
            // next test expects.
            TrustFingerManager.GlobalInitialize();
            TrustFingerManager.GlobalFree();
        }
    }
}
