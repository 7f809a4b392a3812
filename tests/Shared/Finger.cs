using System;
using System.IO;
using System.Runtime.InteropServices;

namespace TrustFinger.Tests
{
    /// <summary>
    /// Puts a finger on the native stand-in's reader: writes a 256 x 360 PGM image and names it in
    /// TRUSTFINGER_FINGER, which the stand-in reads at every capture.
    /// </summary>
    public static class Finger
    {
        public static readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "trustfinger-test-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".pgm");

        /// <summary>
        /// Ridges in circles around the image's centre.
        /// </summary>
        public static void Whorl() => Put((x, y) => Math.Sin(Math.Sqrt((x - 128) * (x - 128) + (y - 180) * (y - 180)) * 2 * Math.PI / 9));

        /// <summary>
        /// Straight ridges at the angle, in radians.
        /// </summary>
        public static void Arch(double angle = 0.5) => Put((x, y) => Math.Sin((x * Math.Cos(angle) + y * Math.Sin(angle)) * 2 * Math.PI / 9));

        /// <summary>
        /// One grey level: an image with no contrast.
        /// </summary>
        public static void Blank() => Put((x, y) => 0);

        public static void Lift()
        {
            File.Delete(Path);
        }

        private static void Put(Func<int, int, double> ridges)
        {
            using (var file = new BinaryWriter(File.Create(Path)))
            {
                file.Write(System.Text.Encoding.ASCII.GetBytes("P5\n256 360\n255\n"));
                for (int y = 0; y < 360; y++)
                {
                    for (int x = 0; x < 256; x++)
                    {
                        file.Write((byte)(128 + 100 * ridges(x, y)));
                    }
                }
            }
            setenv("TRUSTFINGER_FINGER", Path, 1);
        }

        // The native stand-in reads the process environment, which Environment.SetEnvironmentVariable
        // does not change on .NET for Linux.
        [DllImport("libc.so.6")]
        private static extern int setenv(string name, string value, int overwrite);
    }
}
