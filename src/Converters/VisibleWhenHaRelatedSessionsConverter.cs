/*
 * One-way WPF converter that makes an element visible only when the bound value is an
 * AggregatedAlertSnapshot or a QueryAggregation.
 */
using System;
using System.Windows;
using System.Windows.Data;
using HibernatingRhinos.Profiler.BackEnd;
using HibernatingRhinos.Profiler.BackEnd.Reports;

namespace HibernatingRhinos.Profiler.Client.Converters
{
    [ValueConversion(typeof(object), typeof(Visibility))]
    public class VisibleWhenHaRelatedSessionsConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is AggregatedAlertSnapshot || value is QueryAggregation) return Visibility.Visible;

            // Hidden rather than Collapsed, so for any other value, null included, the element
            // still takes up its layout space.
            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only binding from source to target is supported.
            throw new NotSupportedException();
        }

        #endregion
    }
}
