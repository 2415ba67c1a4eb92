/*
 * Shows an online menu's pages as tiles, sized to two per row, together with the menu's name and,
 * for virtual-brand menus, a brand colour and logo. Assigning OnlineMenuModel runs
 * OnOnlineMenuModelChanged, which sets the view's visibility and fills the display properties;
 * each setter raises PropertyChanged so the XAML bindings refresh. The constructor gives a
 * DisposeOnUnloadBehavior the shared CompositeDisposable and SubscribeToObservables as its
 * callback. That method's size-change subscription recomputes PageTileWidth and is added to the
 * same disposable.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading;
using System.Windows.Input;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Mvvm.Xamarin.Behaviors;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Tags;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VirtualBrandOnlineMenuContainer : ContentView
    {
        public static readonly BindableProperty OnlineMenuModelProperty =
            BindablePropertyExtensions.CreateBindableProperty<VirtualBrandOnlineMenuContainer, OnlineMenuModel>(nameof(OnlineMenuModel), null, BindingMode.TwoWay, null,
                tuple => tuple.Item1.OnOnlineMenuModelChanged(tuple.Item3));

        public static readonly BindableProperty PageSelectedCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<VirtualBrandOnlineMenuContainer, ICommand>(nameof(PageSelectedCommand), null, BindingMode.TwoWay);

        public static readonly BindableProperty SeeAllButtonCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<VirtualBrandOnlineMenuContainer, ICommand>(nameof(SeeAllButtonCommand), null, BindingMode.TwoWay);

        /// <summary>
        /// Holds the size-change subscription from SubscribeToObservables, shared with the
        /// behaviour attached in the constructor.
        /// </summary>
        private readonly CompositeDisposable _disposable;

        private double _pageTileWidth;

        private bool _isVirtualBrand;

        private Uri _virtualBrandLogo;

        private string _name;

        public VirtualBrandOnlineMenuContainer()
        {
            InitializeComponent();

            _disposable = new CompositeDisposable();
            // The behaviour is added to Content's Behaviors, not to this view's own, so it is tied
            // to the inner content element.
            Content.Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
        }

        public OnlineMenuModel OnlineMenuModel
        {
            get => (OnlineMenuModel)GetValue(OnlineMenuModelProperty);
            set => SetValue(OnlineMenuModelProperty, value);
        }

        public ICommand SeeAllButtonCommand
        {
            get => (ICommand)GetValue(SeeAllButtonCommandProperty);
            set => SetValue(SeeAllButtonCommandProperty, value);
        }

        public ICommand PageSelectedCommand
        {
            get => (ICommand)GetValue(PageSelectedCommandProperty);
            set => SetValue(PageSelectedCommandProperty, value);
        }

        public double PageTileWidth
        {
            get => _pageTileWidth;
            private set
            {
                // Skips the assignment when the width is unchanged, so repeated size events with
                // the same width raise no PropertyChanged.
                if (value.Equals(_pageTileWidth))
                    return;

                _pageTileWidth = value;
                OnPropertyChanged();
            }
        }

        public bool IsVirtualBrand
        {
            get => _isVirtualBrand;
            set
            {
                if (value == _isVirtualBrand)
                    return;

                _isVirtualBrand = value;
                OnPropertyChanged();
            }
        }

        public Color? VirtualBrandColor
        {
            get => _virtualBrandColor;
            set
            {
                if (value == _virtualBrandColor)
                    return;

                _virtualBrandColor = value;
                OnPropertyChanged();
            }
        }

        public Uri VirtualBrandLogo
        {
            get => _virtualBrandLogo;
            set
            {
                // The static object.Equals also handles null on either side, so clearing an
                // already-null logo raises nothing.
                if (Equals(value, _virtualBrandLogo))
                    return;

                _virtualBrandLogo = value;
                OnPropertyChanged();
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                if (value == _name)
                    return;

                _name = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns a new Thickness on each read, with 5 on the left and right and 10 on the top and
        /// bottom, so HorizontalThickness is 10.
        /// </summary>
        public Thickness PageTileMargin => new Thickness(5, 10);

        private void SubscribeToObservables()
        {
            // Each container width is halved and the tile's horizontal margin is subtracted. For
            // example, a width of 400 gives 400 / 2 - 10 = 190. The assignment runs through
            // FireAndForget with ContinueOnCapturedContext.
            PagesContainer.GetSizeChangedObservable()
                .Subscribe(size => AsyncHelper.FireAndForget(() => PageTileWidth = size.Width / 2 - PageTileMargin.HorizontalThickness, CancellationToken.None, AsyncMode.ContinueOnCapturedContext))
                .DisposeWith(_disposable);
        }

        private void OnOnlineMenuModelChanged(OnlineMenuModel onlineMenu)
        {
            // The view is hidden when the model is null or has no pages.
            IsVisible = onlineMenu != null && onlineMenu.Pages.Any();
            // Falls back to an empty string, so Name is not left null when the model is cleared.
            Name = onlineMenu?.Name ?? "";

            // The colour and logo come from a VirtualBrandOnlineMenuModel and are cleared otherwise. The badge
            // also needs a non-empty logo before it shows.
            if (onlineMenu is VirtualBrandOnlineMenuModel virtualBrand)
            {
                IsVirtualBrand = true;
                // Casts the brand colour to a nullable Xamarin.Forms Color to match the
                // VirtualBrandColor property.
                VirtualBrandColor = (global::Xamarin.Forms.Color?)virtualBrand.VirtualBrandColor;
                VirtualBrandLogo = virtualBrand.Logo;
            }
            else
            {
                IsVirtualBrand = false;
                VirtualBrandColor = null;
                VirtualBrandLogo = null;
            }
        }
    }
}
