using System;
using System.IO;
using System.Linq;
using FoV_Calculator.ViewModel;
using LocalInfo;
using Xunit;

// The tests share the working folder, LocalModelInfo's files and the program's LocalModelInfo.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FoV_Calculator.Tests
{
    /// <summary>
    /// Runs in the output folder, where CameraInfo.db, Language\ and modelinfo_hq.db are copied.
    /// </summary>
    public class FisheyeCalculatorTests
    {
        // LocalModelInfo's folder, made the way it makes it: on Linux the relative "\Quavilor\tools\",
        // so its files are named like "\Quavilor\tools\config.txt" in the working folder.
        private static readonly string toolsFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\Quavilor\\tools\\";

        /// <summary>
        /// Puts config.txt and the HQ database where an installed program has them, then lets the
        /// program's LocalModelInfo read them anew.
        /// </summary>
        private static void UseConfig(string config)
        {
            File.WriteAllText(toolsFolder + "config.txt", config);
            File.Copy("modelinfo_hq.db", toolsFolder + "modelinfo_hq.db", true);
            Program.LocalInfo = new LocalModelInfo();
        }

        private static string[] Models(CameraGroupViewModel viewModel)
        {
            return viewModel.Cameras.Select(camera => camera.Camera.Model).ToArray();
        }

        [Fact]
        public void CameraInfoDBListsOthersThenTheRowsInItsOrder()
        {
            var cameras = new CameraInfoDB().CameraList;

            Assert.Equal(new[] { "Others", "QVB-4080", "QVD-2021", "QVF-4120", "QVF-2050", "QAF-2040" }, cameras.Select(camera => camera.Model));
            CameraInfo fisheye = cameras[3];
            Assert.Equal((CameraType.NetworkCamera, "Fisheye", "1/1.7\"", "12M", "3", true), (fisheye.Type, fisheye.Category, fisheye.LensSize, fisheye.MegaPixel, fisheye.IspVersion, fisheye.Distortion));
            // GetFloat reads at float precision.
            Assert.Equal(7.6, fisheye.Width, 5);
            Assert.Equal(5.7, fisheye.Height, 5);
            Assert.Equal(1.6, fisheye.FocalMin, 5);
            Assert.Equal(CameraType.AnalogCamera, cameras[5].Type);
            Assert.False(cameras[1].Distortion);
        }

        [Fact]
        public void CameraInfoDBWithoutItsFileHoldsOthersAlone()
        {
            string working = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateTempSubdirectory().FullName;
            try
            {
                Assert.Equal("Others", Assert.Single(new CameraInfoDB().CameraList).Model);
            }
            finally
            {
                Environment.CurrentDirectory = working;
            }
        }

        [Fact]
        public void CameraListKeepsTheFisheyeModelsTheRegionAllows()
        {
            UseConfig("Language:English,Server:HQ");
            Assert.Equal(new[] { "QVF-4120", "QAF-2040" }, Models(new CameraGroupViewModel()));
            Assert.False(Program.LocalInfo.IsModelInfo("QXX-0000"));

            // A region without its database: SQLite makes an empty one, and every model applies.
            UseConfig("Language:English,Server:STA");
            Assert.Equal(new[] { "QVF-4120", "QVF-2050", "QAF-2040" }, Models(new CameraGroupViewModel()));
        }

        [Fact]
        public void AreaRadiiFollowTheHeightAndTheUnit()
        {
            UseConfig("Language:English,Server:HQ");
            var viewModel = new CameraGroupViewModel { IsMeter = true };
            CameraViewModel camera = viewModel.SelectedCamera;

            Assert.Equal("QVF-4120", camera.Camera.Model);
            Assert.Equal(1, viewModel.InputHeight);
            Assert.Equal((2500, 15246, 7574), (camera.MoutingHeightmm, camera.AreaRadius1mm, camera.AreaRadius2mm));
            Assert.Equal(("15.2", "7.6"), (viewModel.AreaRadius1, viewModel.AreaRadius2));

            viewModel.IsMeter = false;
            Assert.Equal(3.2808, viewModel.InputHeight, 4);
            Assert.Equal(("50.0", "24.8"), (viewModel.AreaRadius1, viewModel.AreaRadius2));

            // Above the slant distance that Area #2's density allows, its radius is 0.
            viewModel.IsMeter = true;
            viewModel.InputHeight = 10;
            Assert.Equal((11500, 0), (camera.MoutingHeightmm, camera.AreaRadius2mm));
            Assert.Equal(("11.6", "0.0"), (viewModel.AreaRadius1, viewModel.AreaRadius2));

            viewModel.Reset();
            Assert.Equal(1, viewModel.InputHeight);
            Assert.Equal(("15.2", "7.6"), (viewModel.AreaRadius1, viewModel.AreaRadius2));
        }

        [Fact]
        public void TextsFollowTheConfiguredLanguage()
        {
            UseConfig("Language:Korean,Server:HQ");
            Assert.Equal("초기화", MultilingualOperation.GetTransText("Reset"));
            Assert.Equal("No such text", MultilingualOperation.GetTransText("No such text"));

            UseConfig("Language:English,Server:HQ");
            Assert.Equal("Reset", MultilingualOperation.GetTransText("Reset"));
        }
    }
}
