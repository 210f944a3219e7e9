/*
 * Turns a Type, or the runtime type of any other value, into the text of its DisplayName
 * attribute, translated through the current profile. Only one-way conversion is supported.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using HibernatingRhinos.Profiler.BackEnd.Profiles;

namespace HibernatingRhinos.Profiler.Client.Converters
{
	public class DisplayNameFromAttributeConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A value that is itself a Type is used as is, so a binding can pass either a type or
			// an instance; a null value throws on GetType.
			Type type = value as Type ?? value.GetType();
			var displayNameAttribute = type.GetCustomAttributes(typeof (DisplayNameAttribute), false)
				.Select(attribute => (DisplayNameAttribute) attribute)
				.FirstOrDefault();

			// Without the attribute, a placeholder naming the type is produced instead, and it
			// still goes through translation.
			var displayName = displayNameAttribute == null ? 
				string.Format("No DisplayName attribute on {0}!", type.Name) : 
				displayNameAttribute.DisplayName;

			return Profile.Current.Translate(displayName);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
