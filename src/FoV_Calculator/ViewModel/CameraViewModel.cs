using System;
using System.Globalization;

namespace FoV_Calculator.ViewModel
{
    /// <summary>
    /// One camera of the list, with the heights and radii that the window draws for it, in whole
    /// millimetres.
    /// </summary>
    public class CameraViewModel
    {
        // Pixels per metre that Area #1 (general surveillance, observe) and Area #2 (detection,
        // recognise) need, after IEC 62676-4.
        private const double area1_density = 62.5;
        private const double area2_density = 125;

        public CameraInfo Camera { get; private set; }
        public int MoutingHeightmm { get; private set; }
        public int AreaRadius1mm { get; private set; }
        public int AreaRadius2mm { get; private set; }

        public CameraViewModel(CameraInfo camera)
        {
            Camera = camera;
        }

        /// <summary>
        /// h1 is the camera's height above the object plane and h2 the object's height, so the
        /// camera is mounted at h1 + h2.
        /// </summary>
        public void Calculate(double h1mm, double h2mm)
        {
            MoutingHeightmm = (int)Math.Round(h1mm + h2mm);
            // The fisheye image circle spans the sensor's short side and 180 degrees.
            double megaPixel = double.Parse(Camera.MegaPixel.TrimEnd('M'), CultureInfo.InvariantCulture);
            double pixels = Math.Sqrt(megaPixel * 1e6 * Camera.Height / Camera.Width);
            AreaRadius1mm = Radiusmm(pixels, area1_density, h1mm);
            AreaRadius2mm = Radiusmm(pixels, area2_density, h1mm);
        }

        /// <summary>
        /// A target s metres away gets (pixels / pi) / s pixels per metre, so the density holds up
        /// to that slant distance; the radius is where it meets the object plane, h1 below.
        /// </summary>
        private static int Radiusmm(double pixels, double density, double h1mm)
        {
            double slantmm = pixels / Math.PI / density * 1000;
            if (slantmm <= h1mm)
                return 0;
            return (int)Math.Round(Math.Sqrt(slantmm * slantmm - h1mm * h1mm));
        }
    }
}
