/*
 * Gives true for a bound string with any non-space character, and false for null, whitespace or a
 * non-string value; one-way only.
 */
using System.Globalization;

namespace LevelUp.Converters;

public class StringToBoolConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        !string.IsNullOrWhiteSpace(value as string);

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}
