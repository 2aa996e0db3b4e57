/*
 * Turns a bound DateTime into a day label, either "Today", "Yesterday" or a culture-formatted
 * date, and anything else into an empty string; one-way only.
 */
using System.Globalization;

namespace LevelUp.Converters;

public class EntryDateConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not DateTime date)
            return "";
        // Both sides drop the time of day, so any time on the current date counts.
        if (date.Date == DateTime.Today)
            return "Today";
        return date.Date == DateTime.Today.AddDays(-1) ? "Yesterday" : date.ToString("MMM d, yyyy", culture);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}
