/*
 * Draws a side view and a top view of two coverage areas for a fisheye camera on a WPF canvas,
 * using values from a CameraGroupViewModel that the window creates and sets as its DataContext.
 * Area radii and mounting height are read in millimetres, divided by 1000 and scaled to pixels.
 * The side view is a triangle from the mounting point down to a base line at y 260, and the top
 * view is a circle centred at (210, 130). A height change redraws both areas, while a change to
 * either result text box redraws only that area. Control text and view-model captions are filled
 * in through MultilingualOperation once the window has loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using FoV_Calculator.ViewModel;
using System.Windows.Media;
using System.Diagnostics;
using System.Windows.Shapes;

namespace FoV_Calculator
{
    /// <summary>
    /// FisheyeCalculator.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class FisheyeCalculator : Window
    {
        /// <summary>
        /// Both factors scale the metre radius before it becomes pixels, so a 5 m radius is drawn
        /// as 5.5.
        /// </summary>
        private const double elipse_factor = 1.1;           //반원의 반지름(or 길이) 기술기준 계산 값
        private const double pologon_factor = 1.1;          //사각형의 변(or 높이) 기술기준 계산 값
        /// <summary>
        /// Shared horizontal centre in pixels for both views: the triangle apex, the circle centre
        /// and both centre ticks sit at x 210.
        /// </summary>
        private const double poligon_base_x = 210;          //사각형의 시작 좌표(polygon) X좌표 값

        /// <summary>
        /// Created once in the constructor; every redraw reads SelectedCamera from it, so
        /// SelectedCamera must be set before any redraw handler fires.
        /// </summary>
        private CameraGroupViewModel groupViewModel;

        public FisheyeCalculator(bool isMeter)
        {
            InitializeComponent();

            groupViewModel = new CameraGroupViewModel();
            this.DataContext = groupViewModel;

            // The drawing code below never reads IsMeter; it always treats the model's values as
            // millimetres.
            groupViewModel.IsMeter = isMeter;

            // Translated text is applied on Loaded rather than here, once the named controls are
            // in the loaded window.
            this.Loaded += FisheyeCalculator_Loaded;
        }

        void FisheyeCalculator_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeCanvas();
        }

        private void InitializeCanvas()
        {
            setLanguage();
        }

        private void fisheyeHeihgt_ValueChanged(object sender, RadRangeBaseValueChangedEventArgs e)
        {
            ReDraw();
        }

        private void ResultText1Changed(object sender, TextChangedEventArgs e)
        {
            ReDraw1();
        }

        private void ResultText2Changed(object sender, TextChangedEventArgs e)
        {
            ReDraw2();
        }

        /// <summary>
        /// Area 1 is drawn first. Both calls reset the fisheye image margin from the same mounting
        /// height, so the order does not move it.
        /// </summary>
        private void ReDraw()
        {
            ReDraw1();
            ReDraw2();
        }

        #region Draw For Each Area
        private void ReDraw1()
        {
            // Example: AreaRadius1mm 5000 gives 5 m, which both the circle and the triangle draw
            // as 5.5.
            double radius = groupViewModel.SelectedCamera.AreaRadius1mm / 1000.0;
            ResetEllipse(area1Ellipse, radius * elipse_factor);
            ResetPolygon(area1Polygon, radius * pologon_factor);
        }

        private void ReDraw2()
        {
            double radius = groupViewModel.SelectedCamera.AreaRadius2mm / 1000.0;
            ResetEllipse(area2Ellipse, radius * elipse_factor);
            ResetPolygon(area2Polygon, radius * pologon_factor);
        }

        #region Polygon
        /// <summary>
        /// Half the base is 7 px per metre of radius, and the apex rises 20 px per metre of height.
        /// For radius 5.5 and MoutingHeightmm 3000 this gives xRight 248.5, xLeft 171.5 and topY
        /// 195, so the points are (210,195), (248.5,260) and (171.5,260).
        /// </summary>
        private void ResetPolygon(Polygon polygon, double radius)
        {
            double height = groupViewModel.SelectedCamera.MoutingHeightmm / 1000.0;
            double xRight = poligon_base_x + (radius * 7);
            double xLeft = poligon_base_x - (radius * 7);
            // The apex starts at y 255, five pixels above the base at 260, so a zero height still
            // leaves a 5 px triangle. Above 12.75 m, topY turns negative.
            double topY = 255 - height * 20;
            Debug.WriteLine("topY=" + topY + ", height=" + height);
            
            PointCollection pCollection = new PointCollection();
            pCollection.Add(new System.Windows.Point(poligon_base_x, topY));
            pCollection.Add(new System.Windows.Point(xRight, 260));
            pCollection.Add(new System.Windows.Point(xLeft, 260));
            
            polygon.Points = pCollection;

            // Chosen by control name: only area 1 places the shared centre tick and the radius
            // line, which runs from the centre to area 1's right corner. Area 2 gets only its
            // label, leader line and end tick.
            if (polygon.Name == "area1Polygon")
            {
                // The label sits 10 px right of the base corner at y 230, and the leader line
                // joins the corner to it.
                CreateTextDescription(area1PolygonText, xRight + 10, 230);
                CreateLine(area1PolygonLine, xRight, 260, xRight + 10, 230);
                CreateLine(polygonAreaCenter, poligon_base_x, 264, poligon_base_x, 256);
                CreateLine(polygonAreaRadius, poligon_base_x, 260, xRight, 260);
                CreateLine(polygonArea1Radius, xRight, 264, xRight, 256);
            }
            else
            {
                CreateTextDescription(area2PolygonText, xRight + 10, 230);
                CreateLine(area2PolygonLine, xRight, 260, xRight + 10, 230);
                CreateLine(polygonArea2Radius, xRight, 264, xRight, 256);
            }
            
            //신규 fisheye 각도별 필드 이미지와 사각형의 위치 정렬. 
            fisheye.Margin = new Thickness(185 , topY - 30, 0, 0);      

        }
        #endregion

        #region Ellipse
        private void ResetEllipse(Ellipse ellipse, double radius)
        {
            // The diameter is radius*10 px. For example, AreaRadius1mm 5000 gives radius 5.5,
            // diameter 55, left 182.5 and top 102.5.
            double diameter = radius * 10;      // 10은 라인의 간격
            // The right edge is xLeft + diameter. Past about 23.6 m of radius the circle is taller
            // than the 260 px canvas and is clipped.
            double xLeft = poligon_base_x - diameter / 2;
            // Vertical centre of the top view, the same y 130 on which the radius line and ticks
            // are drawn.
            double yTop = 130 - diameter / 2;

            Canvas.SetLeft(ellipse, xLeft);
            Canvas.SetTop(ellipse, yTop);
            ellipse.Width = diameter;
            ellipse.Height = diameter;

            // Area 1's label goes to y 90, above the centre line, and area 2's to y 150, below it,
            // so the two leader lines slope apart. Only area 1 draws the centre tick and the
            // radius line.
            if (ellipse.Name == "area1Ellipse")
            {
                CreateTextDescription(area1EllipseText, xLeft + diameter + 10, 90);
                CreateLine(area1EllipseLine, xLeft + diameter, 130, xLeft + diameter + 10, 90);
                CreateLine(ellipseAreaCenter, poligon_base_x, 134, poligon_base_x, 126);
                CreateLine(ellipseAreaRadius, poligon_base_x, 130, xLeft + diameter, 130);
                CreateLine(ellipseArea1Radius, xLeft + diameter, 135, xLeft + diameter, 125);
            }
            else
            {
                CreateTextDescription(area2EllipseText, xLeft + diameter + 10, 150);
                CreateLine(area2EllipseLine, xLeft + diameter, 130, xLeft + diameter + 10, 150);
                CreateLine(ellipseArea2Radius, xLeft + diameter, 135, xLeft + diameter, 125);
            }
        }
        #endregion
        #endregion Draw For Each Area

        #region Common
        /// <summary>
        /// A label whose text is exactly "0.0" is moved to the canvas corner with a zero margin
        /// instead of beside its shape. Any other text is placed at the given point.
        /// </summary>
        private void CreateTextDescription(TextBox textBox, double marginX, double marginY)
        {
            if (textBox.Text == "0.0")
                textBox.Margin = new Thickness(0, 0, 0, 0);
            else
                textBox.Margin = new Thickness(marginX, marginY, 0, 0);
        }

        /// <summary>
        /// Only moves the endpoints of a Line that already exists in the window; nothing is added
        /// to the canvas.
        /// </summary>
        private void CreateLine(Line line, double x1, double y1, double x2, double y2)
        {
            line.X1 = x1;
            line.Y1 = y1;
            line.X2 = x2;
            line.Y2 = y2;
        }
        #endregion Common

        #region Events
        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ResetButtonClick(object sender, RoutedEventArgs e)
        {
            // The window does not redraw here; only the view model is reset.
            groupViewModel.Reset();
        }

        private void MoveMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove moves the window while the button is held, and it needs the left mouse
            // button to be down when called.
            this.DragMove();
        }
        #endregion


        /// <summary>
        /// Besides setting control text, this builds the view model's caption strings. For example,
        /// H_MountingHeight becomes "H : " followed by the translated text.
        /// </summary>
        public void setLanguage()
        {
            mainName.Text = MultilingualOperation.GetTransText("Fisheye Calculator");
            model.Text = MultilingualOperation.GetTransText("Model / Unit");
            camera.Content = MultilingualOperation.GetTransText("Camera");
            units.Content = MultilingualOperation.GetTransText("Units");
            Data_Input.Text = MultilingualOperation.GetTransText("Data Input");
            mountingHeight.Content = MultilingualOperation.GetTransText("Height");
            reset.Content = MultilingualOperation.GetTransText("Reset");
            area1.Content = MultilingualOperation.GetTransText("Area #1");
            area2.Content = MultilingualOperation.GetTransText("Area #2");
            result.Text = MultilingualOperation.GetTransText("Result");
            area1RadiusText.Content = MultilingualOperation.GetTransText("Area #1 Radius");
            area2RadiusText.Content = MultilingualOperation.GetTransText("Area #2 Radius");
            sideView.Text = MultilingualOperation.GetTransText("SIDE VIEW");
            topView.Text = MultilingualOperation.GetTransText("TOP VIEW");
            area1ex.Text = MultilingualOperation.GetTransText("Area #1");
            area2ex.Text = MultilingualOperation.GetTransText("Area #2");
            Text_General.Text = MultilingualOperation.GetTransText("General surveillance");
            Text_General_Info.Text = MultilingualOperation.GetTransText("Allows for knowing of subject's shape, gender, color, approximate height, etc.");
            Text_Forensic.Text = MultilingualOperation.GetTransText("Detection");
            Text_Forensic_Info.Text = MultilingualOperation.GetTransText("Allows for detection such as human face and number license plate from video analytics module.");
            Meter.Content = MultilingualOperation.GetTransText("Meter");
            Feet.Content = MultilingualOperation.GetTransText("Feet");
            groupViewModel.H1_Height = "h1 : " + MultilingualOperation.GetTransText("Input Height");
            groupViewModel.H2_ObjectHeight = "h2 : " + MultilingualOperation.GetTransText("Object Height");
            groupViewModel.H_MountingHeight = "H : " + MultilingualOperation.GetTransText("Mouting Height");

            groupViewModel.Title = MultilingualOperation.GetTransText("Height of installed camera from Object Height");
            groupViewModel.Description = MultilingualOperation.GetTransText("Camera Mounting Height should be considered along with Object Height") + " " + MultilingualOperation.GetTransText("For example, if entered Height data is 1M and Object Height is 1.5M, Mounting Height is 2.5M");
            // Joins three translated terms with " = " and " + " to show the mounting-height sum as
            // a formula.
            groupViewModel.Modification = MultilingualOperation.GetTransText("Mouting Height") + " = " + MultilingualOperation.GetTransText("Input Height") + " + " + MultilingualOperation.GetTransText("Object Height");            
        }
    }
}
