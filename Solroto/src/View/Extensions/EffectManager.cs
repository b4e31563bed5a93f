/*
 * Declares two attached properties, BorderEffect and ContentEffect, that let any DependencyObject
 * carry an arbitrary object with a null default. XAML sets and reads them through the static
 * Get/Set pairs, which styles or templates can use to pick an effect per element.
 */
using System.Windows;

namespace Solroto.View.Extensions
{
    public static class EffectManager
    {
        /// <summary>
        /// Because the property is typed as object, any value is accepted and nothing checks
        /// whether it is actually an effect.
        /// </summary>
        public static readonly DependencyProperty BorderEffectProperty =
            DependencyProperty.RegisterAttached("BorderEffect", typeof(object), typeof(EffectManager), new PropertyMetadata(null));

        public static readonly DependencyProperty ContentEffectProperty =
            DependencyProperty.RegisterAttached("ContentEffect", typeof(object), typeof(EffectManager), new PropertyMetadata(null));

        public static object GetBorderEffect(DependencyObject obj)
        {
            return obj.GetValue(BorderEffectProperty);
        }

        public static void SetBorderEffect(DependencyObject obj, object value)
        {
            obj.SetValue(BorderEffectProperty, value);
        }

        public static object GetContentEffect(DependencyObject obj)
        {
            return obj.GetValue(ContentEffectProperty);
        }

        public static void SetContentEffect(DependencyObject obj, object value)
        {
            obj.SetValue(ContentEffectProperty, value);
        }
    }
}
