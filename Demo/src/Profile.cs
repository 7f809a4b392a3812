using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Ixdelor.TrustFinger;

namespace Demo
{
    public class EnrollTabProfile
    {
        /// <summary>
        /// Minimum image quality for enrollment, 50 unless the profile file says otherwise.
        /// </summary>
        public int ImageQulity { get; set; } = 50;
    }
    public class VerifyTabProfile
    {
        public int ImageQulity { get; set; } = 50;
        /// <summary>
        /// Default security level choice, 3, used on the verify tab.
        /// </summary>
        public int SecurityLevelCombox { get; set; } = 3;
    }
    public class CaptureTabProfile
    {
        /// <summary>
        /// Folder the captured images are saved in; LoadProfile sets it for a new profile.
        /// </summary>
        public string StorageDirectory { get; set; }
    }
    public class IdentifyTabProfile
    {
        public int ImageQulity { get; set; } = 50;
        /// <summary>
        /// Default security level choice, 3, used on the identify tab.
        /// </summary>
        public int SecurityLevelCombox { get; set; } = 3;
    }
    public class Profile
    {
        /// <summary>
        /// Reads Profile.json beside the executable. A missing file gives defaults and creates the
        /// FingerData folder; a file that is present is taken as is, with no folder check.
        /// </summary>
        public static Profile LoadProfile()
        {
            var path = AppDomain.CurrentDomain.BaseDirectory;
            var confPath = Path.Combine(path, "Profile.json");
            if (File.Exists(confPath))
            {
                // Keys absent from the JSON keep their initializer defaults, so older files still
                // load.
                return JsonConvert.DeserializeObject<Profile>(File.ReadAllText(confPath));
            }
            var profile = new Profile();
            var dataDir = Path.Combine(path, "FingerData");
            if (!Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }
            profile.CaptureTab.StorageDirectory = dataDir;
            return profile;
        }
        /// <summary>
        /// Overwrites Profile.json in the application directory, which must be writable.
        /// </summary>
        public void Save()
        {
            var json = JsonConvert.SerializeObject(this);
            var path = AppDomain.CurrentDomain.BaseDirectory;
            File.WriteAllText(Path.Combine(path, "Profile.json"), json);
        }

        public bool EnableLED { get; set; } = true;

        public CaptureTabProfile CaptureTab { get; set; } = new CaptureTabProfile();

        public EnrollTabProfile EnrollTabProfile { get; set; } = new EnrollTabProfile();

        public VerifyTabProfile VerifyTabProfile { get; set; } = new VerifyTabProfile();

        public IdentifyTabProfile IdentifyTabProfile { get; set; } = new IdentifyTabProfile();


    }
}
