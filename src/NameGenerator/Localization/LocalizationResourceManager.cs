/*
 * A single shared source for localized resources that XAML bindings can read through its indexer.
 * Changing the culture raises a change notification for all properties, so every bound value is
 * read again in the new language.
 */
using NameGenerator.Resources.Localization;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace NameGenerator.Localization
{
    public class LocalizationResourceManager : INotifyPropertyChanged
    {
        static readonly LocalizationResourceManager _instance = new();

        LocalizationResourceManager()
        {
            // Runs once, when the singleton is created, and seeds lookups with the culture that is
            // current at that moment.
            AppLocalization.Culture = System.Globalization.CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// A missing key gives an empty byte array instead of null.
        /// </summary>
        public object this[string resourceKey] =>
            AppLocalization.ResourceManager.GetObject(resourceKey, AppLocalization.Culture) ?? Array.Empty<byte>();

        public static LocalizationResourceManager Instance => _instance;

        public event PropertyChangedEventHandler? PropertyChanged;

        public void SetCulture(CultureInfo culture)
        {
            AppLocalization.Culture = culture;
            // A null property name tells listeners that every property has changed, and that
            // includes indexer bindings such as "[Welcome]".
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
        }
    }

}
