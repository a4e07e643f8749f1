/*
 * A XAML markup extension that turns a resource key into a one-way binding on the localization
 * singleton.
 */
using Microsoft.Maui.Controls.Xaml;
using System;

namespace NameGenerator.Localization
{
    [ContentProperty(nameof(Name))]
    public class TranslateExtension : IMarkupExtension<BindingBase>
    {
        public string Name {  get; set; }

        public BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            // For example, a Name of "Welcome" gives the path "[Welcome]". The binding calls the
            // singleton's indexer and reads it again whenever SetCulture raises a notification.
            var binding = new Binding { Mode = BindingMode.OneWay, Path = $"[{Name}]", Source = LocalizationResourceManager.Instance };
            return binding;
        }

        /// <summary>
        /// The non-generic interface member forwards to the typed overload, so both return the same
        /// binding.
        /// </summary>
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
