/*
 * Declares attached properties that describe a glyph beside an element: its width and height (16
 * by 16 by default), a template object, and the side it docks to (left by default). XAML reads and
 * writes them through the static Get/Set pairs, so a style or control template can lay out the
 * glyph from values set on the element itself.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solroto.View.Extensions
{
    public static class GlyphManager
    {
        /// <summary>
        /// The default must be the double literal 16.0, because a default value that is not of the
        /// registered type makes registration throw; an int 16 would fail when the class is first
        /// used.
        /// </summary>
        public static readonly DependencyProperty GlyphWidthProperty =
            DependencyProperty.RegisterAttached("GlyphWidth", typeof(double), typeof(GlyphManager), new PropertyMetadata(16.0, null));

        public static readonly DependencyProperty GlyphHeightProperty =
            DependencyProperty.RegisterAttached("GlyphHeight", typeof(double), typeof(GlyphManager), new PropertyMetadata(16.0, null));

        public static readonly DependencyProperty GlyphTemplateProperty =
            DependencyProperty.RegisterAttached("GlyphTemplate", typeof(object), typeof(GlyphManager), new PropertyMetadata(null));

        /// <summary>
        /// Dock.Left is the default, so an element that never sets GlyphDock shows its glyph on the
        /// left.
        /// </summary>
        public static readonly DependencyProperty GlyphDockProperty =
            DependencyProperty.RegisterAttached("GlyphDock", typeof(Dock), typeof(GlyphManager), new PropertyMetadata(Dock.Left));

        public static double GetGlyphWidth(DependencyObject obj)
        {
            // The unboxing cast holds because the property system rejects values that are not of
            // the registered double type.
            return (double)obj.GetValue(GlyphWidthProperty);
        }

        public static void SetGlyphWidth(DependencyObject obj, double value)
        {
            obj.SetValue(GlyphWidthProperty, value);
        }

        public static double GetGlyphHeight(DependencyObject obj)
        {
            return (double)obj.GetValue(GlyphHeightProperty);
        }

        public static void SetGlyphHeight(DependencyObject obj, double value)
        {
            obj.SetValue(GlyphHeightProperty, value);
        }

        public static object GetGlyphTemplate(DependencyObject obj)
        {
            return obj.GetValue(GlyphTemplateProperty);
        }

        public static void SetGlyphTemplate(DependencyObject obj, object value)
        {
            obj.SetValue(GlyphTemplateProperty, value);
        }

        public static Dock GetGlyphDock(DependencyObject obj)
        {
            return (Dock)obj.GetValue(GlyphDockProperty);
        }

        public static void SetGlyphDock(DependencyObject obj, Dock value)
        {
            obj.SetValue(GlyphDockProperty, value);
        }
    }
}
