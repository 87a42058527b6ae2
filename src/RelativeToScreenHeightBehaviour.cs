using System.Windows;
using System.Windows.Media;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// A behaviour implementation which makes a height value relative to the display size.
    /// </summary>
    public static class RelativeToScreenHeightBehaviour
    {
        /// <summary>
        /// Identifies the attached <see cref="HeightFactorProperty"/>.
        /// </summary>
        public static readonly DependencyProperty HeightFactorProperty =
            DependencyProperty.RegisterAttached(
                "HeightFactor", typeof(double), typeof(RelativeToScreenHeightBehaviour),
                new PropertyMetadata(double.NaN, OnHeightFactorChanged));

        /// <summary>
        /// The factor of the display height to be used.
        /// </summary>
        /// <param name="obj">Instance under test.</param>
        /// <returns>The height factor as <see cref="double"/>.</returns>
        public static double GetHeightFactor(FrameworkElement obj)
        {
            return (double)obj.GetValue(HeightFactorProperty);
        }

        /// <summary>
        /// The factor of the display height to be used.
        /// </summary>
        /// <param name="obj">Instance under test.</param>
        /// <param name="value">New height factor.</param>
        public static void SetHeightFactor(FrameworkElement obj, double value)
        {
            obj.SetValue(HeightFactorProperty, value);
        }

        private static void OnHeightFactorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Using the smallest screen lets the element fit on every monitor, whichever one the
            // window is on.
            double smallestScreenHeight = double.MaxValue;
            foreach (System.Windows.Forms.Screen s in System.Windows.Forms.Screen.AllScreens)
            {
                if (s.Bounds.Height < smallestScreenHeight)
                {
                    smallestScreenHeight = s.Bounds.Height;
                }
            }

            FrameworkElement obj = d as FrameworkElement;
            if (obj != null)
            {
                // Example: with screens 1080 and 768 pixels high, a factor of 0.5 and 100% scaling,
                // MaxHeight is 384. Screen bounds are pixels, so they are divided by the DPI scale
                // to give device-independent units. The default factor of NaN leaves MaxHeight
                // unlimited.
                obj.MaxHeight = double.IsNaN(GetHeightFactor(obj)) ? double.PositiveInfinity
                    : smallestScreenHeight / VisualTreeHelper.GetDpi(obj).DpiScaleY * GetHeightFactor(obj);
            }
        }
    }
}
