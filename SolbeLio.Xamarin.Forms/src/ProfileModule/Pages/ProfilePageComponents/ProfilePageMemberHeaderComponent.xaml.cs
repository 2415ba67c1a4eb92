/*
 * A content view whose AdditionalTopPadding property shifts the inner ContentStackLayout down.
 * Each time the bindable property changes, the handler records the layout's padding once as a
 * baseline. It then either restores that baseline or rebuilds it with the extra amount added to
 * the top.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.CoreModule.Toolbox;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.ProfileModule.ViewModels;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Pages.ProfilePageComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePageMemberHeaderComponent : ContentView
    {
        /// <summary>
        ///     Bindable property for <see cref="AdditionalTopPadding" />.
        /// </summary>
        public static readonly BindableProperty AdditionalTopPaddingProperty
            = BindablePropertyExtensions.CreateBindableProperty<ProfilePageMemberHeaderComponent, double>(view => view.AdditionalTopPadding, 0.0d,
                BindingMode.OneWay, propertyChanged: (tuple) => tuple.Item1.OnAdditionalTopPaddingChanged(tuple.Item3));
        
        /// <summary>
        ///     For adding additional top padding values.
        /// </summary>
        public double AdditionalTopPadding
        {
            get { return (double)GetValue(AdditionalTopPaddingProperty); }
            set { SetValue(AdditionalTopPaddingProperty, value); }
        }
        
        #region Private properties

        /// <summary>
        /// Baseline padding, recorded on the first change and reused afterwards so that repeated
        /// changes do not add up.
        /// </summary>
        private Thickness? _defaultMainContentPadding;

        #endregion

        #region Public methods

        public ProfilePageMemberHeaderComponent()
        {
            InitializeComponent();
        }

        #endregion
        
        #region Private methods

        /// <summary>
        ///     Called when <see cref="AdditionalTopPadding" /> changed.
        /// </summary>
        private void OnAdditionalTopPaddingChanged(double additionalTopPadding)
        {
            // The baseline is read only once. With a baseline top of 10, setting 20 gives a top of
            // 30, and then setting 5 gives 15, not 35.
            var defaultMainContentPadding
                = _defaultMainContentPadding ??= ContentStackLayout.Padding;

            // A value of exactly zero puts back the recorded baseline as it was.
            if (additionalTopPadding == 0.0d)
            {
                ContentStackLayout.Padding
                    = defaultMainContentPadding;
            }
            else
            {
                // Only the top edge is changed, so a negative value reduces the top padding below
                // the baseline.
                ContentStackLayout.Padding
                    = new Thickness(defaultMainContentPadding.Left,
                        defaultMainContentPadding.Top + additionalTopPadding,
                        defaultMainContentPadding.Right,
                        defaultMainContentPadding.Bottom);
            }
        }

        #endregion
    }
}
