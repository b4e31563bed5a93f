/*
 * A WPF user control that holds the state and colors of a safe drawing as dependency properties.
 * IsOpen is the only property with logic: its change callback writes 1 or 0 into OpenSafeOpacity,
 * which binds two-way by default, so a bound source sees the open state. The mapping runs one way
 * only, so setting OpenSafeOpacity directly leaves IsOpen unchanged. The brush properties default
 * to gray shades and can be overridden per instance.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Solroto.Controls
{
	public class SafeControl : UserControl
	{
		/// <summary>
		/// Defaults to false; the callback fires only when the value actually changes, so setting
		/// the current value again leaves OpenSafeOpacity alone.
		/// </summary>
		public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(SafeControl), new PropertyMetadata(false, IsOpenPropertyChanged));
		public static readonly DependencyProperty IsPasswordCheckingProperty = DependencyProperty.Register("IsPasswordChecking", typeof(bool), typeof(SafeControl), new PropertyMetadata(false));
		/// <summary>
		/// BindsTwoWayByDefault makes a plain binding write the opacity set by
		/// IsOpenPropertyChanged back to its source.
		/// </summary>
		public static readonly DependencyProperty OpenSafeOpacityProperty = DependencyProperty.Register("OpenSafeOpacity", typeof(double), typeof(SafeControl), new FrameworkPropertyMetadata(0.0) { BindsTwoWayByDefault = true });
		public static readonly DependencyProperty SymbolRotationAngleProperty = DependencyProperty.Register("SymbolRotationAngle", typeof(double), typeof(SafeControl), new PropertyMetadata(0.0));
		/// <summary>
		/// A metadata default is a single object, so every instance that doesn't set its own brush
		/// shares this SolidColorBrush.
		/// </summary>
		public static readonly DependencyProperty SafeHingesColorBrushProperty = DependencyProperty.Register("SafeHingesColorBrush", typeof(Brush), typeof(SafeControl), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x33, 0x33, 0x33))));
		public static readonly DependencyProperty SafeDoorColorBrushProperty = DependencyProperty.Register("SafeDoorColorBrush", typeof(Brush), typeof(SafeControl), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x99, 0x99, 0x99))));
		public static readonly DependencyProperty SafeFootColorBrushProperty = DependencyProperty.Register("SafeFootColorBrush", typeof(Brush), typeof(SafeControl), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x33, 0x33, 0x33))));
		public static readonly DependencyProperty SafeOutlineColorBrushProperty = DependencyProperty.Register("SafeOutlineColorBrush", typeof(Brush), typeof(SafeControl), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x66, 0x66, 0x66))));
		public bool IsOpen
		{
			get { return (bool)GetValue(IsOpenProperty); }
			set { SetValue(IsOpenProperty, value); }
		}
		/// <summary>
		/// Turns the new IsOpen value into OpenSafeOpacity: true gives 1.0 and false gives 0.0, so
		/// opening the safe sets the opacity to 1.
		/// </summary>
		private static void IsOpenPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SafeControl safeControl = (SafeControl)d;

			if (safeControl is null)
				return;

			if (e.NewValue is null)
				return;

			safeControl.OpenSafeOpacity = (bool)e.NewValue ? 1 : 0;
		}
		public bool IsPasswordChecking
		{
			get { return (bool)GetValue(IsPasswordCheckingProperty); }
			set { SetValue(IsPasswordCheckingProperty, value); }
		}
		/// <summary>
		/// Lists the property in designer property grids.
		/// </summary>
		[Browsable(true)]
		public double OpenSafeOpacity
		{
			get { return (double)GetValue(OpenSafeOpacityProperty); }
			set { SetValue(OpenSafeOpacityProperty, value); }
		}
		public double SymbolRotationAngle
		{
			get { return (double)GetValue(SymbolRotationAngleProperty); }
			set { SetValue(SymbolRotationAngleProperty, value); }
		}
		public Brush SafeHingesColorBrush
		{
			get { return (Brush)GetValue(SafeHingesColorBrushProperty); }
			set { SetValue(SafeHingesColorBrushProperty, value); }
		}
		public Brush SafeDoorColorBrush
		{
			get { return (Brush)GetValue(SafeDoorColorBrushProperty); }
			set { SetValue(SafeDoorColorBrushProperty, value); }
		}
		public Brush SafeFootColorBrush
		{
			get { return (Brush)GetValue(SafeFootColorBrushProperty); }
			set { SetValue(SafeFootColorBrushProperty, value); }
		}
		public Brush SafeOutlineColorBrush
		{
			get { return (Brush)GetValue(SafeOutlineColorBrushProperty); }
			set { SetValue(SafeOutlineColorBrushProperty, value); }
		}
	}
}
