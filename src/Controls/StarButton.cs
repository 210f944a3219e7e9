/*
 * Button type that registers an attached Color property of type Brush with a null default;
 * GetColor and SetColor let XAML read or set it on any DependencyObject, not only on a StarButton.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace HibernatingRhinos.Profiler.Client.Controls
{
    public class StarButton : Button
    {
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.RegisterAttached("Color", typeof(Brush), typeof(StarButton),
                new UIPropertyMetadata(null));

        public static Brush GetColor(DependencyObject obj)
        {
            return (Brush)obj.GetValue(ColorProperty);
        }

        public static void SetColor(DependencyObject obj, Brush value)
        {
            obj.SetValue(ColorProperty, value);
        }
    }
}
