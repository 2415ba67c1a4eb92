/*
 * Shows a short text badge for a dietary tag. Setting the DietaryTag bindable property calls
 * OnDietaryTagChanged, which writes either the tag's icon text or an abbreviation of its name into
 * ContentLabel.
 */
using ApiService.DTO.Dietary;
using NORRATEC.Mvvm.Xamarin.Extensions;
using System;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Tags
{
    public partial class DietaryTagBadge : ContentView
    {
        public static readonly BindableProperty DietaryTagProperty = BindablePropertyExtensions
            .CreateBindableProperty<DietaryTagBadge, DietaryTag>(nameof(DietaryTag), default, onPropertyChanged:
            props => props.bindable.OnDietaryTagChanged(props.toValue));

        public DietaryTag DietaryTag
        {
            get => (DietaryTag)GetValue(DietaryTagProperty);
            set => SetValue(DietaryTagProperty, value);
        }

        public DietaryTagBadge()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null tag, or one with empty icon text and an empty name, leaves the label's previous
        /// text unchanged.
        /// </summary>
        private void OnDietaryTagChanged(DietaryTag newDietaryTag)
        {
            if (newDietaryTag == null)
            {
                return;
            }

            // Icon text takes precedence over the name.
            if (!string.IsNullOrEmpty(newDietaryTag.CustomerFriendlyIconText))
            {
                ContentLabel.Text = newDietaryTag.CustomerFriendlyIconText;
            }
            else if (!string.IsNullOrEmpty(newDietaryTag.Name))
            {
                ContentLabel.Text = ShortenName(newDietaryTag.Name);
            }
        }

        /// <summary>
        /// Callers pass only non-empty names, so name[0] exists. For example, "Gluten-free" gives
        /// "Gf" and "Dairy Free" gives "DF".
        /// </summary>
        private static string ShortenName(string name)
        {
            var stb = new StringBuilder();
            stb.Append(name[0]);

            var hyphenIndex = name.IndexOf('-', StringComparison.Ordinal);
            var spaceIndex = name.IndexOf(' ', StringComparison.Ordinal);

            // A hyphen wins over a space wherever each sits, so "Low fat-free" gives "Lf". A
            // trailing hyphen, as in "Nut-", adds nothing and gives "N".
            if (hyphenIndex > 0 && hyphenIndex + 1 < name.Length)
            {
                stb.Append(name[hyphenIndex + 1]);
            }
            else if (spaceIndex > 0 && spaceIndex + 1 < name.Length)
            {
                stb.Append(name[spaceIndex + 1]);
            }

            return stb.ToString();
        }
    }
}
