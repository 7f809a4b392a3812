/*
 * Runs an interactive console menu that drives a fingerprint scanner through the SDK imported
 * below: it initializes the SDK, opens device 0, then loops, reading a number and dispatching it
 * in one switch. Capture options save an image in raw, bitmap, ISO or ANSI form, and extraction
 * options capture an image and then save a feature. Option 8 builds a template from three
 * features, and option 9 verifies a new feature against it. The only state kept between commands
 * is the open device and the Template buffer, so verifying depends on a composite made earlier in
 * the same run. Every branch waits for Enter before the screen is cleared and the menu is redrawn,
 * and option 0 closes the device, frees the SDK and ends the loop.
 */
using System;
using System.IO;
using Ixdelor.TrustFinger;

namespace TrustFinger_netcore_test
{
    /// <summary>
    /// Holds only static members: Main does all the work, with DisplayMenu as its one helper.
    /// </summary>
    class Program
    {
        /// <summary>
        /// display main menu 
        /// </summary>
        private static void DisplayMenu()
        {
            // The number at the start of each line is what Main's switch dispatches on, and the
            // text after the dashes only describes it, so keep the two in step when adding or
            // renumbering a case.
            Console.WriteLine("------------------------Command-----------------------\n");
            Console.WriteLine("0-------------------------------------------------Quit\n");
            Console.WriteLine("1--------------------------------------Capture_RAWdata\n");
            Console.WriteLine("2--------------------------------------Capture_BMPdata\n");
            Console.WriteLine("3--------------------------------------Capture_ISOdata\n");
            Console.WriteLine("4-------------------------------------Capture_ANSIdata\n");
            Console.WriteLine("5--------------------------------------Extract_Feature\n");
            Console.WriteLine("6-----------------------------------Extract_ISOFeature\n");
            Console.WriteLine("7----------------------------------Extract_ANSIFeature\n");
            Console.WriteLine("8-----------------------------------Composite_Template\n");
            Console.WriteLine("9---------------------------------Verify_With_Template\n");
            Console.WriteLine("10----------------------------------------Device_Count\n");
            Console.WriteLine("11----------------------------------Device_Description\n");
            // Options 12 to 15 are marked for one device model only, but Main sends them to
            // whatever device is open and simply reports any exception that comes back.
            Console.WriteLine("12(only A600)------------------------------Turn_On_Red\n");
            Console.WriteLine("13(only A600)-----------------------------Turn_Off_Red\n");
            Console.WriteLine("14(only A600)----------------------------Turn_On_Green\n");
            Console.WriteLine("15(only A600)---------------------------Turn_Off_Green\n");
            // Main calls Console.ReadLine right after this prompt, so the command is typed on the
            // same line.
            Console.WriteLine("Please input command...");

        }
        /// <summary>
        /// Owns the whole session in order: SDK setup, one device handle, the menu loop and
        /// teardown on option 0. The args array is never read.
        /// </summary>
        static void Main(string[] args)
        {
            //Firstly,need init SDK
            try
            {
                // Must succeed before any device object is opened; on failure the message is shown
                // and Main returns after Enter, with no device yet to release.
                TrustFingerManager.GlobalInitialize();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Init SDK fail" + ex.Message);
                Console.ReadLine();
                return;
            }
            // The single device object for the session: every capture, extract, verify and LED
            // command below goes through it.
            TrustFingerDevice mDevice = new TrustFingerDevice();
            try
            {
                // Opens the device at index 0, the same index option 11 asks the manager to
                // describe, so with several scanners attached only that one is driven.
                mDevice.Open(0);
            }
            catch (TrustFingerException ex)
            {
                // The SDK's own exception type is caught first so its numeric ErrorCode can be
                // shown; C# requires this more specific clause to come before the general
                // Exception clause.
                Console.WriteLine("Open device fail,Error code:" + ex.ErrorCode);
                Console.ReadLine();
                return;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.ReadLine();
                return;
            }
            // Stays true until option 0 finishes both release calls without throwing; a failed
            // release leaves it true, so the menu comes back.
            System.Boolean MainLoop = true;
            // Composite template made by option 8, kept across loop iterations. It is null until
            // option 8 succeeds, each later success replaces it, and option 9 reads it as the
            // reference.
            byte[] Template = null;
            while (MainLoop)
            {
                // Clearing wipes the previous result, which is why every branch below pauses on
                // ReadLine before breaking back here.
                Console.Clear();
                DisplayMenu();
                string input = Console.ReadLine();
                Int32 command;
                try
                {
                    // Int32.Parse throws on null (end of input), empty, non-numeric or
                    // out-of-range text such as 99999999999; the bare catch treats all of these
                    // alike and restarts the loop without reaching the switch.
                    command = Int32.Parse(input);
                }
                catch
                {
                    Console.WriteLine("Please input CORRECT command");
                    Console.WriteLine();
                    Console.Write("Please press Enter key to continue...");
                    Console.ReadLine();
                    continue;
                }
                // All case sections of a switch share one declaration space, so each case declares
                // its locals under distinct names (RawData, BmpData, ISOData and so on); a new
                // case must do the same.
                switch (command)
                {
                    //Quit the loop
                    case 0:
                        try
                        {
                            // The device is closed before the SDK is freed, the reverse of the
                            // setup order at the top of Main.
                            mDevice.Close();
                            TrustFingerManager.GlobalFree();
                            // Reached only when both release calls return without throwing, so the
                            // loop ends only after both have run.
                            MainLoop = false;
                        }
                        catch (Exception)
                        {
                            Console.WriteLine("Free Resource fail");
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                        }
                        break;
                    //Capture and Save RAW Data file
                    case 1:
                        // Starts as null; because the catch below exits with break, the code after
                        // the try runs only when CaptureRawData has returned and RawData holds
                        // that result.
                        RawFingerprintImageData RawData = null;
                        try
                        {
                            Console.WriteLine("Please press your finger...");
                            RawData = mDevice.CaptureRawData(3);
                        }
                        catch (Exception ex)
                        {
                            // The break in this catch leaves the switch before the file write, so
                            // a failed capture leaves any earlier RawData.raw untouched.
                            Console.WriteLine("Capture fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        // Path.Combine with a single part returns it unchanged, so the file lands
                        // in the current working directory, and File.WriteAllBytes replaces any
                        // earlier file of that name.
                        string RawData_Path = Path.Combine("RawData.raw");
                        byte[] RawData_Buffer = RawData.FingerprintImageData;
                        File.WriteAllBytes(RawData_Path, RawData_Buffer);
                        Console.WriteLine("Capture successfully");
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    //Capture and Save BMP Data file
                    case 2:
                        BmpFingerprintImageData BmpData = null;
                        try
                        {
                            Console.WriteLine("Please press your finger...");
                            // Returns a bitmap-form image object; only its FingerprintImageData
                            // bytes are written, unchanged, to BmpData.bmp.
                            BmpData = mDevice.CaptureBitmapData(3);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Capture fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        string BmpData_Path = Path.Combine("BmpData.bmp");
                        byte[] BmpData_Buffer = BmpData.FingerprintImageData;
                        File.WriteAllBytes(BmpData_Path, BmpData_Buffer);
                        Console.WriteLine("Capture successfully");
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    //Capture and Save ISO Data file
                    case 3:
                        ISOFingerprintImage ISOData = null;
                        try
                        {
                            Console.WriteLine("Please press your finger...");
                            // The finger position is left unknown and no compression is requested;
                            // the returned record bytes go to ISOData.iso-fir.
                            ISOData = mDevice.CaptureISOImageData(FingerPosition.UnKnow, ISOImageCompressionAlgorithm.UnCompressed, 3);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Capture fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        string ISOData_Path = Path.Combine("ISOData.iso-fir");
                        byte[] ISOData_Buffer = ISOData.FingerprintImageData;
                        File.WriteAllBytes(ISOData_Path, ISOData_Buffer);
                        Console.WriteLine("Capture successfully");
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    //Capture and Save ANSI Data file
                    case 4:
                        ANSIFingerprintImage ANSIData = null;
                        try
                        {
                            Console.WriteLine("Please press your finger...");
                            // Passes the ISO compression enum for the ANSI capture as well, with
                            // the same uncompressed setting as option 3.
                            ANSIData = mDevice.CaptureANSIImageData(FingerPosition.UnKnow, ISOImageCompressionAlgorithm.UnCompressed, 3);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Capture fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        string ANSIData_Path = Path.Combine("ANSIData.ansi-fir");
                        byte[] ANSIData_Buffer = ANSIData.FingerprintImageData;
                        File.WriteAllBytes(ANSIData_Path, ANSIData_Buffer);
                        Console.WriteLine("Capture successfully");
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    //Extract and Save RAW feature file
                    case 5:
                        FingerprintFeature RawFeature = null;
                        try
                        {
                            Console.WriteLine("Please press your finger...");
                            // The returned image is not kept. The call still comes before
                            // ExtractFeature, and every extraction path here keeps this
                            // capture-then-extract order because the extract calls take no image
                            // argument.
                            mDevice.CaptureRawData(3);
                            RawFeature = mDevice.ExtractFeature(FingerPosition.UnKnow);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Extract fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        // Holds the same kind of ExtractFeature output that option 8 combines into
                        // a template and option 9 compares against it.
                        string RawFeature_Path = Path.Combine("FeaData.bione");
                        byte[] RawFeature_Buffer = RawFeature.FeatureData;
                        File.WriteAllBytes(RawFeature_Path, RawFeature_Buffer);
                        Console.WriteLine("Extract successfully");
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    //Extract and Save ISO feature file
                    case 6:
                        ISOFingerprintFeature ISOFeature = null;
                        try
                        {
                            Console.WriteLine("Please press your finger...");
                            mDevice.CaptureRawData(3);
                            // Same capture-then-extract order as option 5, but the feature comes
                            // out in ISO form and is saved as ISOFeaData.iso-fmr.
                            ISOFeature = mDevice.ExtractISOFeature(FingerPosition.UnKnow);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Extract fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        string ISOFeature_Path = Path.Combine("ISOFeaData.iso-fmr");
                        byte[] ISOFeature_Buffer = ISOFeature.FeatureData;
                        File.WriteAllBytes(ISOFeature_Path, ISOFeature_Buffer);
                        Console.WriteLine("Extract successfully");
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    //Extract and Save ANSI feature file
                    case 7:
                        ANSIFingerprintFeature ANSIFeature = null;
                        try
                        {
                            Console.WriteLine("Please press your finger...");
                            mDevice.CaptureRawData(3);
                            // Same order again, with the ANSI extractor; the result is written to
                            // ANSIFeaData.ansi-fmr.
                            ANSIFeature = mDevice.ExtractANSIFeature(FingerPosition.UnKnow);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Extract fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        string ANSIFeature_Path = Path.Combine("ANSIFeaData.ansi-fmr");
                        byte[] ANSIFeature_Buffer = ANSIFeature.FeatureData;
                        File.WriteAllBytes(ANSIFeature_Path, ANSIFeature_Buffer);
                        Console.WriteLine("Extract successfully");
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    //Composite templete with three features and save the composite templete
                    case 8:
                        // Fea2 has no initializer, yet the compiler accepts its use below: each
                        // catch exits with break, so GeneralizeTemplate is reached only after all
                        // three assignments.
                        FingerprintFeature Fea1 = null, Fea2, Fea3 = null;
                        try
                        {
                            // Three separate presses are captured in turn. A failure at any one
                            // abandons the whole composite, and Template keeps its earlier value
                            // because it is assigned only after all three succeed.
                            Console.WriteLine("Please press your finger1...");
                            mDevice.CaptureRawData(3);
                            Fea1 = mDevice.ExtractFeature(FingerPosition.UnKnow);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Capture finger1 fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        try
                        {
                            Console.WriteLine("Please press your finger2...");
                            mDevice.CaptureRawData(3);
                            Fea2 = mDevice.ExtractFeature(FingerPosition.UnKnow);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Capture finger2 fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        try
                        {
                            Console.WriteLine("Please press your finger3...");
                            mDevice.CaptureRawData(3);
                            Fea3 = mDevice.ExtractFeature(FingerPosition.UnKnow);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Capture finger3 fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        try
                        {
                            // Combines the three feature byte arrays into one template, stored in
                            // the Template variable that outlives this iteration and that option 9
                            // reads later.
                            Template = mDevice.GeneralizeTemplate(Fea1.FeatureData, Fea2.FeatureData, Fea3.FeatureData);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Capture finger3 fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        // Written only after GeneralizeTemplate returns; if it throws, both the
                        // old Template.bione and the old in-memory Template remain.
                        File.WriteAllBytes(Path.Combine("Template.bione"), Template);
                        Console.WriteLine("Composite successfully");
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    //Extract and verify feature file with composite templete
                    case 9:
                        // The sample is captured fresh each time. The reference side is the
                        // in-memory Template, not the file on disk, so after a restart option 8
                        // must run again before option 9.
                        FingerprintFeature Sample = null;
                        try
                        {
                            Console.WriteLine("Please press your finger...");
                            mDevice.CaptureRawData(3);
                            Sample = mDevice.ExtractFeature(FingerPosition.UnKnow);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Capture finger fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        VerifyResult Result = null;
                        try
                        {
                            // Compares the stored template with the new feature, passing the
                            // argument 4 through unchanged; the returned IsMatch and Similarity
                            // are printed below.
                            Result = mDevice.Verify(4, Template, Sample.FeatureData);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Verify fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        Console.WriteLine("Verify Result:" + Result.IsMatch.ToString() + " Verify Score:" + Result.Similarity.ToString());
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    //Get count of device 
                    case 10:
                        Int32 Count = 0;
                        try
                        {
                            // A static manager call that does not use mDevice, so it counts
                            // attached devices no matter which one is open.
                            Count = TrustFingerManager.GetDeviceCount();
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Get count fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        Console.WriteLine("Count:" + Count.ToString());
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    //Get description of device 
                    case 11:
                        DeviceDescription Description = null;
                        try
                        {
                            // Queries index 0, the same index Main opened, so the details shown
                            // belong to the device in use.
                            Description = TrustFingerManager.GetDeviceDescription(0);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Get Description fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        // Each description property is converted with ToString and printed on its
                        // own line, in a fixed order ending with DeviceId.
                        Console.WriteLine("SerialNumber:" + Description.SerialNumber.ToString());
                        Console.WriteLine("Manufacturer:" + Description.Manufacturer.ToString());
                        Console.WriteLine("ProductName:" + Description.ProductName.ToString());
                        Console.WriteLine("ProductModel:" + Description.ProductModel.ToString());
                        Console.WriteLine("FirmwareVersion:" + Description.FirmwareVersion.ToString());
                        Console.WriteLine("HardwareVersion:" + Description.HardwareVersion.ToString());
                        Console.WriteLine("ImagePixelWidth:" + Description.ImagePixelWidth.ToString());
                        Console.WriteLine("ImagePixelHeight:" + Description.ImagePixelHeight.ToString());
                        Console.WriteLine("Resolution:" + Description.Resolution.ToString());
                        Console.WriteLine("DeviceId:" + Description.DeviceId.ToString());
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    //Turn on Red Led,Notcie: only A600
                    case 12:
                        try
                        {
                            // Index 1 is the red LED per the menu; options 12 and 13 both target
                            // it and differ only in LedStatus.
                            mDevice.SetLedStatus(1, LedStatus.On);                 
                        }
                        catch(Exception ex)
                        {
                            // A device that rejects the LED call reports through this message, and
                            // the LED state is left as it was.
                            Console.WriteLine("Set Led Status fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        Console.WriteLine("Set Led Status successfully ");
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    //Turn off Red Led,Notcie: only A600
                    case 13:
                        try
                        {
                            mDevice.SetLedStatus(1, LedStatus.Off);                 
                        }
                        catch(Exception ex)
                        {
                            Console.WriteLine("Set Led Status fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        Console.WriteLine("Set Led Status successfully ");
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    //Turn on Green Led,Notcie: only A600
                    case 14:
                        try
                        {
                            // Index 0 is the green LED per the menu, paired with option 15, which
                            // switches it off again.
                            mDevice.SetLedStatus(0, LedStatus.On);                 
                        }
                        catch(Exception ex)
                        {
                            Console.WriteLine("Set Led Status fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        Console.WriteLine("Set Led Status successfully ");
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    //Turn off Green Led,Notcie: only A600 
                    case 15:
                        try
                        {
                            mDevice.SetLedStatus(0, LedStatus.Off);                 
                        }
                        catch(Exception ex)
                        {
                            Console.WriteLine("Set Led Status fail " + ex.Message);
                            Console.WriteLine();
                            Console.Write("Please press Enter key to continue...");
                            Console.ReadLine();
                            break;
                        }
                        Console.WriteLine("Set Led Status successfully ");
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                    // Reached by any whole number outside 0 to 15, negatives such as -1 included.
                    // Text that is not a number never gets here, because the parse catch above
                    // handles it first.
                    default:                        
                        Console.WriteLine("Please enter the correct command.");
                        Console.WriteLine();
                        Console.Write("Please press Enter key to continue...");
                        Console.ReadLine();
                        break;
                }
            }
        }
    }
}
