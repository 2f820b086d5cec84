/*
 * Builds the list of fisheye cameras that the program's LocalModelInfo allows, wraps each in a
 * CameraViewModel and selects the first. The height h1 is kept in millimetres, and InputHeight and
 * the radius texts are converted through UnitMm, which is 1000 for metres or 304.8 for feet. The
 * setters of SelectedCamera, IsMeter and InputHeight each rerun Calculate before raising
 * PropertyChanged. Calculate has the selected camera work out its radii from h1 and the fixed h2,
 * then formats them to one decimal in the current unit. The label texts are plain notified
 * properties.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace FoV_Calculator.ViewModel
{
    /// <summary>
    /// The window's data: the region's fisheye cameras, the input height h1 in m or ft, and the
    /// two area radii of the selected camera.
    /// </summary>
    public class CameraGroupViewModel : INotifyPropertyChanged
    {
        private const double object_height_mm = 1500;      // h2
        private const double start_height_mm = 1000;       // h1 at the start and after Reset
        private const double foot_mm = 304.8;

        /// <summary>
        /// This is false by default, so the window starts in feet until IsMeter is set.
        /// </summary>
        private bool m_IsMeter;
        /// <summary>
        /// Kept in millimetres so that switching the unit changes only how h1 is shown, not the
        /// height itself.
        /// </summary>
        private double m_InputHeightmm = start_height_mm;
        private CameraViewModel m_SelectedCamera;
        private string m_AreaRadius1;
        private string m_AreaRadius2;
        private string m_H1_Height;
        private string m_H2_ObjectHeight;
        private string m_H_MountingHeight;
        private string m_Title;
        private string m_Description;
        private string m_Modification;

        public event PropertyChangedEventHandler PropertyChanged;

        public CameraGroupViewModel()
        {
            Cameras = new CameraInfoDB().CameraList
                .Where(camera => camera.Category == "Fisheye" && Program.LocalInfo.IsModelInfo(camera.Model))
                .Select(camera => new CameraViewModel(camera))
                .ToList();
            // If no camera is left after filtering, this is null, Calculate returns at once and
            // both radius texts stay null.
            SelectedCamera = Cameras.FirstOrDefault();
        }

        public List<CameraViewModel> Cameras { get; private set; }

        public CameraViewModel SelectedCamera
        {
            get { return m_SelectedCamera; }
            set { m_SelectedCamera = value; Calculate(); OnPropertyChanged("SelectedCamera"); }
        }

        public bool IsMeter
        {
            get { return m_IsMeter; }
            // InputHeight is announced too because its shown value changes with the unit: 1000 mm
            // reads 1 in metres and about 3.2808 in feet.
            set { m_IsMeter = value; Calculate(); OnPropertyChanged("IsMeter"); OnPropertyChanged("InputHeight"); }
        }

        /// <summary>
        /// h1 in the chosen unit.
        /// </summary>
        public double InputHeight
        {
            get { return m_InputHeightmm / UnitMm; }
            // Typing 10 with metres chosen stores 10000 mm.
            set { m_InputHeightmm = value * UnitMm; Calculate(); OnPropertyChanged("InputHeight"); }
        }

        public string AreaRadius1
        {
            get { return m_AreaRadius1; }
            private set { m_AreaRadius1 = value; OnPropertyChanged("AreaRadius1"); }
        }
        public string AreaRadius2
        {
            get { return m_AreaRadius2; }
            private set { m_AreaRadius2 = value; OnPropertyChanged("AreaRadius2"); }
        }

        public string H1_Height
        {
            get { return m_H1_Height; }
            set { m_H1_Height = value; OnPropertyChanged("H1_Height"); }
        }
        public string H2_ObjectHeight
        {
            get { return m_H2_ObjectHeight; }
            set { m_H2_ObjectHeight = value; OnPropertyChanged("H2_ObjectHeight"); }
        }
        public string H_MountingHeight
        {
            get { return m_H_MountingHeight; }
            set { m_H_MountingHeight = value; OnPropertyChanged("H_MountingHeight"); }
        }
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; OnPropertyChanged("Title"); }
        }
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; OnPropertyChanged("Description"); }
        }
        public string Modification
        {
            get { return m_Modification; }
            set { m_Modification = value; OnPropertyChanged("Modification"); }
        }

        private double UnitMm
        {
            get { return IsMeter ? 1000 : foot_mm; }
        }

        public void Reset()
        {
            // This goes through the InputHeight setter, so the radii are recomputed and announced;
            // in feet, 1000 / 304.8 is about 3.2808, which multiplies back to 1000 mm.
            InputHeight = start_height_mm / UnitMm;
        }

        /// <summary>
        /// Runs before a setter tells of its change, so every redraw that follows a change, from
        /// the radius texts or the height box, reads the new millimetre values.
        /// </summary>
        private void Calculate()
        {
            if (SelectedCamera == null)
                return;
            SelectedCamera.Calculate(m_InputHeightmm, object_height_mm);
            // Camera radii are whole millimetres: 15246 mm shows as 15.2 in metres and as 50.0 in
            // feet.
            AreaRadius1 = (SelectedCamera.AreaRadius1mm / UnitMm).ToString("0.0");
            AreaRadius2 = (SelectedCamera.AreaRadius2mm / UnitMm).ToString("0.0");
        }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
