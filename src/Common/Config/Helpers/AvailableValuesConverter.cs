/*
 * Works as a WPF value converter that can be used directly in markup, since ProvideValue returns
 * the instance itself. It turns a settings object, plus a property name passed as the converter
 * parameter, into that property's allowed values via SettingsHelper.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Common.Config.Helpers
{
    public class AvailableValuesConverter : MarkupExtension,IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string parameter, or no values found, yields DependencyProperty.UnsetValue, so
            // the binding gives no value.
            return !(parameter is string name) ? DependencyProperty.UnsetValue : (SettingsHelper.AvailableValues(value, name) ?? DependencyProperty.UnsetValue);

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
