/*
 * A reusable search bar whose text, placeholder and back command are bindable properties for a
 * parent page to bind, and which lets that page move keyboard focus into its entry with
 * FocusSearchEntry.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Toolbox;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage
{
    public partial class SearchBarComponent : ContentView
    {
        #region Bindable Properties

        public string SearchText
        {
            get => (string)GetValue(SearchTextProperty);
            set => SetValue(SearchTextProperty, value);
        }
        /// <summary>
        /// Made with the two-way helper, unlike the two properties below that pass
        /// BindingMode.OneWay, so text typed here can flow back to the bound source.
        /// </summary>
        public static readonly BindableProperty SearchTextProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<SearchBarComponent, string>(nameof(SearchText));

        
        public string PlaceholderText
        {
            get => (string)GetValue(PlaceholderTextProperty);
            set => SetValue(PlaceholderTextProperty, value);
        }
        public static readonly BindableProperty PlaceholderTextProperty = BindablePropertyExtensions.CreateBindableProperty<SearchBarComponent, string>(nameof(PlaceholderText), null, BindingMode.OneWay);

        
        public ICommand BackToTitleHeaderCommand
        {
            get => (ICommand)GetValue(BackToTitleHeaderCommandProperty);
            set => SetValue(BackToTitleHeaderCommandProperty, value);
        }
        public static readonly BindableProperty BackToTitleHeaderCommandProperty = BindablePropertyExtensions.CreateBindableProperty<SearchBarComponent, ICommand>(nameof(BackToTitleHeaderCommand), null, BindingMode.OneWay);
        #endregion

        /// <summary>
        /// InitializeComponent loads the XAML and assigns SearchEntry, which FocusSearchEntry
        /// relies on.
        /// </summary>
        public SearchBarComponent() => InitializeComponent();

        public void FocusSearchEntry()
        {
            // The bool returned by Focus is discarded, so callers cannot tell whether focus was
            // taken.
            SearchEntry.Focus();
        }
    }
}
