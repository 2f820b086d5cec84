// Stand-in for Telerik UI for WPF, which no registry here serves: the controls that the Fisheye
// Calculator's window names, each the plain WPF control of the same kind, with only the members
// that the window uses.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class Label : System.Windows.Controls.Label { }

    public class RadComboBox : ComboBox { }

    public class RadSlider : Slider { }

    public class RadRangeBaseValueChangedEventArgs : EventArgs { }

    /// <summary>
    /// A text box holding a number: what is typed sets Value, and a Value set from code or a
    /// binding is shown as text. ValueChanged follows every change of Value.
    /// </summary>
    public class RadNumericUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double?), typeof(RadNumericUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        // Set while the text and Value are being brought into step, so that neither change
        // rewrites the other: typed text stays as typed.
        private bool syncing;

        public event EventHandler<RadRangeBaseValueChangedEventArgs> ValueChanged;

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadNumericUpDown box = (RadNumericUpDown)d;
            if (!box.syncing)
            {
                box.syncing = true;
                box.Text = box.Value?.ToString("0.##", CultureInfo.CurrentCulture);
                box.syncing = false;
            }
            box.ValueChanged?.Invoke(box, new RadRangeBaseValueChangedEventArgs());
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            double value;
            if (!syncing)
            {
                syncing = true;
                SetCurrentValue(ValueProperty, double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : (double?)null);
                syncing = false;
            }
        }
    }
}
