using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace BriveRio
{
    /// <summary>
    /// Add the following to the XAML of the UI Window containing this control:
    /// xmlns:l="clr-namespace:BriveRio"
    /// 
    /// Then, in the XAML, when you need to insert a string that will be translated to a Label element or similar:
    /// Content="{l:Translate HomeSignOutButton}"
    /// </summary>
    [MarkupExtensionReturnType(typeof(string))]
    public sealed class TranslateExtension : MarkupExtension
    {
        public string? Key { get; set; }

        public TranslateExtension(string key) { Key = key; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var binding = new Binding
            {
                Source    = TranslatorProxy.Instance,
                Path      = new PropertyPath(nameof(TranslatorProxy.Language)),
                Mode      = BindingMode.OneWay,
                Converter = new TranslationConverter(),
                ConverterParameter = Key
            };

            return binding.ProvideValue(serviceProvider);
        }
    }

    internal sealed class TranslationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Translator.Localized(parameter?.ToString());

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// Don't use TranslatorProxy.Instance directly. Use the markup extension above instead.
    /// </summary>
    internal sealed class TranslatorProxy : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        public static TranslatorProxy Instance { get; } = new TranslatorProxy();

        private TranslatorProxy()
        {
            Translator.LanguageChanged += (_, __) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Language)));
        }

        public string Language => Translator.Language;
    }

}
