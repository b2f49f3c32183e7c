/*
 * Maps a bound bool to a space-led icon, a castle for true and a map for false; converting back is
 * unsupported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SengokuSim;
public class OwnedIconConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return ((bool)value == true) ? " 🏯" : " 🗺\uFE0F";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
