/*
 * A reusable view that exposes a list of sizing options, the selected option, an expanded flag and
 * a command as bindable properties for XAML bindings. It also exposes a fixed border dash pattern.
 * When the expander is tapped, the content fades in if IsExpanded is true at that moment.
 * Otherwise the content's opacity drops straight to zero.
 */
using System;
using System.Windows.Input;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.OrderingModule.Models.Product;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    public partial class ProductSizingOptionsContainer : ContentView
    {
        public ProductSizingOptionsContainer()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// The default passed here is the type default, so SizingOptions is null until a binding
        /// supplies a list.
        /// </summary>
        public static readonly BindableProperty SizingOptionsProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductSizingOptionsContainer,
                System.Collections.Generic.IEnumerable<SolbeLioSizingOption>>(nameof(SizingOptions), default);
        public System.Collections.Generic.IEnumerable<SolbeLioSizingOption> SizingOptions
        {
            get => (System.Collections.Generic.IEnumerable<SolbeLioSizingOption>)GetValue(SizingOptionsProperty);
            set => SetValue(SizingOptionsProperty, value);
        }
        
        /// <summary>
        /// Starts as false, so the content begins hidden until IsExpanded is set or bound to true.
        /// </summary>
        public static readonly BindableProperty IsExpandedProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductSizingOptionsContainer, bool>(nameof(IsExpanded), default);
        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }
        
        public static readonly BindableProperty SelectedSizingOptionProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductSizingOptionsContainer,
                SolbeLioSizingOption>(nameof(SelectedSizingOption), default);
        public SolbeLioSizingOption SelectedSizingOption
        {
            get => (SolbeLioSizingOption)GetValue(SelectedSizingOptionProperty);
            set => SetValue(SelectedSizingOptionProperty, value);
        }

        public static readonly BindableProperty CommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductSizingOptionsContainer, ICommand>(nameof(Command), default);
        public ICommand Command { get => (ICommand) GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        /// <summary>
        /// Computed once per instance from the helper with argument 2; it has no setter, so it
        /// cannot be bound or changed later.
        /// </summary>
        public global::Xamarin.Forms.PancakeView.DashPattern BorderDashPattern { get; }
            = CoreModule.Helpers.PancakeBorderDashHelper.GetDashPattern(2);

        private void OnExpanderTapped(object sender, EventArgs e)
        {
            if (IsExpanded)
            {
                var animation = new Animation();
                // The child spans the parent's whole 0 to 1 range and starts from the current
                // opacity, so a half-visible content keeps fading from where it is instead of
                // restarting at 0.
                animation.Add(0, 1, 
                    new Animation( v => 
                             ExpanderContent.Opacity = v, 
                         ExpanderContent.Opacity, 1));
                // Reusing the same name on this view means a new commit replaces an animation of
                // that name that is still running.
                animation.Commit(this, "IsExpandedChangedAnimation", 
                    length: 300);

                return;
            }

            // Collapsing hides the content at once without animating, so the next expand fades in
            // from 0.
            ExpanderContent.Opacity = 0;
        }
    }
}
