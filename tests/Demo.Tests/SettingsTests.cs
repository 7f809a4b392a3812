/*
 * Checks the Demo's saved profile, its SQLite database, its embedded images and its finger name
 * conversions. The profile and database files live in the application base directory, where
 * MainFormTests uses them too, so each test removes what it adds. Test parallelization is off for
 * the assembly because these tests share those files and the reader image.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixdelor.TrustFinger;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Demo.Tests
{
    /// <summary>
    /// The Demo's profile, database, resources and finger names.
    /// </summary>
    public class SettingsTests
    {
        private static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void ProfileStartsWithDefaultsAndReadsBackWhatWasSaved()
        {
            // Removing both the profile and the data folder shows that loading defaults re-creates
            // the folder and points the capture tab at it.
            File.Delete(Path.Combine(BaseDirectory, "Profile.json"));
            string dataDir = Path.Combine(BaseDirectory, "FingerData");
            if (Directory.Exists(dataDir))
            {
                Directory.Delete(dataDir, true);
            }
            Profile profile = Profile.LoadProfile();
            Assert.True(Directory.Exists(dataDir));
            Assert.Equal(dataDir, profile.CaptureTab.StorageDirectory);
            Assert.True(profile.EnableLED);
            Assert.Equal(50, profile.EnrollTabProfile.ImageQulity);
            Assert.Equal(3, profile.VerifyTabProfile.SecurityLevelCombox);
            Assert.Equal(3, profile.IdentifyTabProfile.SecurityLevelCombox);
            // One top-level value and one nested value are changed, so the round trip covers both
            // levels of the profile.
            profile.EnableLED = false;
            profile.IdentifyTabProfile.ImageQulity = 70;
            profile.Save();
            Profile saved = Profile.LoadProfile();
            Assert.False(saved.EnableLED);
            Assert.Equal(70, saved.IdentifyTabProfile.ImageQulity);
            Assert.Equal(dataDir, saved.CaptureTab.StorageDirectory);
            // Deleted again so that later tests load defaults.
            File.Delete(Path.Combine(BaseDirectory, "Profile.json"));
        }

        [DatabaseFact]
        public void DatabaseStoresAnEnrolledFinger()
        {
            // Id is left unset: saving fills it in, and the second context then looks the row up
            // by it.
            var user = new EnrollUser { UserId = "u7", FirstName = "Grace", LastName = "Hopper", CreatedTime = DateTime.Now, FingerPosition = 7, FingerPositionName = "Left Index Finger", FingerData = new byte[] { 1, 2, 255 } };
            using (var db = new TrustFingerDbContext())
            {
                db.EnrollUser.Add(user);
                db.SaveChanges();
            }
            // Saving creates the database file in the base directory when it does not exist yet.
            Assert.True(File.Exists(Path.Combine(BaseDirectory, "trustfinger.db")));
            using (var db = new TrustFingerDbContext())
            {
                EnrollUser stored = db.EnrollUser.Single(u => u.Id == user.Id);
                Assert.Equal("Hopper", stored.LastName);
                Assert.Equal(new byte[] { 1, 2, 255 }, stored.FingerData);
                // Removed so the table keeps no row from this test.
                db.EnrollUser.Remove(stored);
                db.SaveChanges();
            }
        }

        [Fact]
        public void EveryResourceImageLoads()
        {
            // The generated Resources class is internal and its Bitmap properties are static and
            // non-public, so it is reached through reflection.
            var images = typeof(MainForm).Assembly.GetType("Demo.Properties.Resources")
                .GetProperties(BindingFlags.Static | BindingFlags.NonPublic).Where(p => p.PropertyType == typeof(Bitmap)).ToList();
            // 15 is the number of images the project embeds, so this count must change whenever an
            // image is added or removed.
            Assert.Equal(15, images.Count);
            Assert.All(images, p => Assert.NotNull(p.GetValue(null)));
        }

        [Fact]
        public void FingerNamesConvertOnlyWhenExact()
        {
            Assert.Equal(FingerPosition.LeftThumb, FormatHelper.ConvertToFingerPosition("LeftThumb"));
            // Conversion is case-sensitive: a lower-case name gives UnKnow, and UnKnow formats as
            // an empty string.
            Assert.Equal(FingerPosition.UnKnow, FormatHelper.ConvertToFingerPosition("leftthumb"));
            Assert.Equal("Left Thumb", FormatHelper.FormatFingerprintPosition(FingerPosition.LeftThumb));
            Assert.Equal(string.Empty, FormatHelper.FormatFingerprintPosition(FingerPosition.UnKnow));
        }
    }
}
