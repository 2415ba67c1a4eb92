/*
 * Hosts the content of a menu-flow customisation popup: bindable properties carry the item's tags,
 * pages, texts, image, energy data, button view, mode and menu flow into the XAML. Setting
 * MenuFlow starts the shimmer fade-out on the main thread. Subscriptions are created through
 * SubscribeToObservables and collected in one CompositeDisposable, which is handed to a
 * DisposeOnUnloadBehavior. Scroll offsets of MainScrollView drive a hand-made transition from the
 * big header to the small header, together with the close button's opacity and the page's top
 * margin. Each page container added to PagesStackLayout is watched so that a page scrolls to the
 * top once it opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.DTO.Dietary;
using ApiService.DTO.Energy;
using BusinessLogic.Core.Models.MenuFlow;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Extensions;
using MITAREL.DependencyInjection.Abstractions;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Mvvm.Maui.Behaviors;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models.MenuFlow;
using Microsoft.Maui.Controls;
using static MITAREL.Core.Abstractions.MitarelCoreStatics;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowCustomisationPopupContentComponent : ContentView
    {
        public static readonly BindableProperty DietaryTagsProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowCustomisationPopupContentComponent, IEnumerable<DietaryTag>?>(nameof(DietaryTags));

        public static readonly BindableProperty VisiblePagesProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowCustomisationPopupContentComponent,
                IEnumerable<NorratecMenuFlowPageModel>?>(
                nameof(VisiblePages));

        public static readonly BindableProperty TitleProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowCustomisationPopupContentComponent, string?>(nameof(Title));

        public static readonly BindableProperty DescriptionProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowCustomisationPopupContentComponent, string?>(nameof(Description));

        public static readonly BindableProperty ImageProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowCustomisationPopupContentComponent, Uri?>(nameof(Image));

        public static readonly BindableProperty EnergyModelProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowCustomisationPopupContentComponent, EnergyModel?>(nameof(EnergyModel));

        public static readonly BindableProperty ButtonContentProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowCustomisationPopupContentComponent, View?>(nameof(ButtonContent));

        public static readonly BindableProperty PopupModeProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowCustomisationPopupContentComponent, ItemPopupMode>(nameof(PopupMode));

        public static readonly BindableProperty MenuFlowProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowCustomisationPopupContentComponent, SolbeLioMenuFlow?>(nameof(MenuFlow),
                propertyChanged: tuple => AsyncHelper.FireAndForget(tuple.Item1.FadeOutShimmerAsync, CancellationToken.None, AsyncMode.MainThread));

        /// <summary>
        /// Scroll positions in device-independent units: below ScrollAnimationOffset the big header
        /// is fully restored, and the same value is the start of the close-button and margin ramps.
        /// </summary>
        private const int ScrollAnimationOffset = 6;
        private const int ScrollAnimationEndPositionY = 150;
        private const int CloseButtonOpacityAnimationEndPositionY = 24;
        private const int BigHeaderOpacityAnimationStartPositionY = 16;
        private const int SmallHeaderOpacityAnimationStartPositionY = 76;
        private const int SmallHeaderOpacityAnimationEndPositionY = 136;
        /// <summary>
        /// Length in milliseconds of the whole Edit-mode fade; each half of that animation lasts
        /// 250 ms.
        /// </summary>
        private const uint FadeOutShimmerAnimationDuration = 500;

        private readonly CompositeDisposable _disposable;
        private readonly double _defaultPageTopMargin;

        private readonly NorratecThickness _safeArea;

        public MenuFlowCustomisationPopupContentComponent()
        {
            InitializeComponent();

            // Only the top inset is used, as the height of the first row of SmallHeaderGrid, so
            // the small header's content sits below the status bar or cutout.
            _safeArea = MitarelServiceProvider.Get<IDeviceSpecificService>().GetSafeAreaInsets();

            SmallHeaderGrid.RowDefinitions[0].Height = _safeArea.Top;

            _disposable = new CompositeDisposable();
            // The behaviour is given both the disposable and the subscribe callback; every
            // subscription made in SubscribeToObservables is added to _disposable.
            Content.Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));

            // Read after InitializeComponent so that it holds the margin set in XAML; the scroll
            // code later moves this amount between RootContainer's margin and MainContentGrid's
            // padding.
            _defaultPageTopMargin = RootContainer.Margin.Top;
        }

        public IEnumerable<DietaryTag>? DietaryTags
        {
            get => (IEnumerable<DietaryTag>?)GetValue(DietaryTagsProperty);
            set => SetValue(DietaryTagsProperty, value);
        }

        public IEnumerable<NorratecMenuFlowPageModel>? VisiblePages
        {
            get => (IEnumerable<NorratecMenuFlowPageModel>?)GetValue(VisiblePagesProperty);
            set => SetValue(VisiblePagesProperty, value);
        }

        public string? Title
        {
            get => (string?)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string? Description
        {
            get => (string?)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public Uri? Image
        {
            get => (Uri?)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        public EnergyModel? EnergyModel
        {
            get => (EnergyModel?)GetValue(EnergyModelProperty);
            set => SetValue(EnergyModelProperty, value);
        }

        public View? ButtonContent
        {
            get => (View?)GetValue(ButtonContentProperty);
            set => SetValue(ButtonContentProperty, value);
        }

        public ItemPopupMode PopupMode
        {
            get => (ItemPopupMode)GetValue(PopupModeProperty);
            set => SetValue(PopupModeProperty, value);
        }

        public SolbeLioMenuFlow? MenuFlow
        {
            get => (SolbeLioMenuFlow?)GetValue(MenuFlowProperty);
            set => SetValue(MenuFlowProperty, value);
        }

        private void SubscribeToObservables()
        {
            // ObserveOn(Scheduler.Default) moves child-added handling off the UI thread; a child
            // that is not a MenuFlowPageContainer becomes null through the as cast.
            PagesStackLayout.GetChildAddedObservable()
                .ObserveOn(Scheduler.Default)
                .Select(args => args.EventArgs.Element as MenuFlowPageContainer)
                .Subscribe(OnMenuFlowPageContainerAdded)
                .DisposeWith(_disposable);

            // Scrolled is not re-scheduled, so OnMainScrollViewScrolled runs inline on the thread
            // that raises the event and sets view properties there.
            Observable.FromEventPattern<EventHandler<ScrolledEventArgs>, ScrolledEventArgs>(
                    ev => MainScrollView.Scrolled += ev,
                    ev => MainScrollView.Scrolled -= ev)
                .Select(x => x.EventArgs.ScrollY)
                .Subscribe(OnMainScrollViewScrolled)
                .DisposeWith(_disposable);
        }

        /// <summary>
        /// Splits the scroll range into three cases. Below ScrollAnimationOffset the big header is
        /// restored. Past the height difference between BigHeader and SmallHeader the small header
        /// is shown. Anything in between is interpolated.
        /// </summary>
        private void OnMainScrollViewScrolled(double scrollY)
        {
            if (scrollY < ScrollAnimationOffset)
            {
                ResetToBigHeader();
                return;
            }

            // The threshold depends on measured heights. For a 200-high big header and an 80-high
            // small header, the small header takes over above 120.
            if (scrollY > BigHeader.Height - SmallHeader.Height)
            {
                ResetToSmallHeader();
                return;
            }

            AnimateScrollState(scrollY);
        }

        private void AnimateScrollState(double scrollY)
        {
            // The close button goes from opaque to transparent between 6 and 24. At scrollY 15 the
            // opacity is (24 − 15) / (24 − 6) = 0.5.
            if (scrollY <= CloseButtonOpacityAnimationEndPositionY)
            {
                CloseButtonContainer.Opacity = (CloseButtonOpacityAnimationEndPositionY - scrollY) /
                                               (CloseButtonOpacityAnimationEndPositionY -
                                                ScrollAnimationOffset);
            }
            else if (scrollY > CloseButtonOpacityAnimationEndPositionY)
            {
                CloseButtonContainer.Opacity = 0;
            }

            if (scrollY > BigHeaderOpacityAnimationStartPositionY)
            {
                // The big header fades as the scroll offset plus the small header's height eats
                // into its own height. With heights 200 and 80 at scrollY 50, this gives (200 −
                // (50 + 80 − 16)) / 200 = 0.43.
                BigHeader.Opacity = (BigHeader.Height -
                                     (scrollY + SmallHeader.Height -
                                      BigHeaderOpacityAnimationStartPositionY)) /
                                    BigHeader.Height;
            }

            if (scrollY >= SmallHeaderOpacityAnimationStartPositionY)
            {
                // The small header is made visible before its opacity rises, because at 76 its
                // opacity is still 0. At 106 the opacity is (106 − 76) / (136 − 76) = 0.5.
                SmallHeader.IsVisible = true;
                SmallHeader.Opacity = (scrollY - SmallHeaderOpacityAnimationStartPositionY) /
                                      (SmallHeaderOpacityAnimationEndPositionY -
                                       SmallHeaderOpacityAnimationStartPositionY);
            }

            // The share of the default top margin that has moved into padding. At scrollY 78 the
            // share is (78 − 6) / (150 − 6) = 0.5.
            var pageMarginScrollSwitchProportion = (scrollY - ScrollAnimationOffset) /
                                                   (ScrollAnimationEndPositionY -
                                                    ScrollAnimationOffset);
            var pageMarginScrollNoSwitchProportion = 1 - pageMarginScrollSwitchProportion;

            // Margin and padding always add up to the default top margin, so the content's overall
            // offset stays the same while the space moves inside MainContentGrid.
            RootContainer.Margin = new Thickness(0,
                _defaultPageTopMargin * pageMarginScrollNoSwitchProportion, 0, 0);
            MainContentGrid.Padding = new Thickness(0,
                _defaultPageTopMargin * pageMarginScrollSwitchProportion, 0, 0);
        }

        /// <summary>
        /// Only the header opacities and visibility are set here. The margin, the padding and the
        /// close button keep the values from the last interpolated scroll.
        /// </summary>
        private void ResetToSmallHeader()
        {
            BigHeader.Opacity = 0;
            SmallHeader.Opacity = 1;
            SmallHeader.IsVisible = true;
        }

        /// <summary>
        /// Puts every animated property back to its resting state: the full margin, no padding, an
        /// opaque close button and big header, and a hidden small header.
        /// </summary>
        private void ResetToBigHeader()
        {
            RootContainer.Margin = new Thickness(0, _defaultPageTopMargin, 0, 0);
            MainContentGrid.Padding = new Thickness(0, 0, 0, 0);

            CloseButtonContainer.Opacity = 1;
            BigHeader.Opacity = 1;
            SmallHeader.Opacity = 0;
            SmallHeader.IsVisible = false;
        }

        private async Task FadeOutShimmerAsync()
        {
            // The pages are made visible first so that their opacity can be animated, or set, from
            // their current value.
            PagesContentControl.IsVisible = true;

            if (PopupMode == ItemPopupMode.Edit)
            {
                var animation = new Animation();
                // In the first half the shimmer fades from its current opacity to 0. In the second
                // half the pages and the button content rise to 1, so the two never fade at the
                // same time.
                animation.Add(0, 0.5,
                    new Animation(v => MenuFlowPopupShimmer.Opacity = v, MenuFlowPopupShimmer.Opacity, 0));
                animation.Add(0.5, 1, new Animation(v => PagesContentControl.Opacity = v, PagesContentControl.Opacity, 1));
                animation.Add(0.5, 1, new Animation(v => ButtonContainer.Content.Opacity = v, ButtonContainer.Content.Opacity, 1));

                // The shimmer is hidden only in the finished callback, after the last frame has
                // run.
                await animation.CommitAsync(this, "IsLoadingChangedAnimation",
                    length: FadeOutShimmerAnimationDuration, finished: (d, b) => MenuFlowPopupShimmer.IsVisible = false);
            }
            else
            {
                // Outside Edit mode the switch is instant, with no animation.
                MenuFlowPopupShimmer.Opacity = 0;
                PagesContentControl.Opacity = 1;
                MenuFlowPopupShimmer.IsVisible = false;
                ButtonContainer.Content.Opacity = 1;
            }
        }

        private void OnMenuFlowPageContainerAdded(MenuFlowPageContainer pageContainer)
        {
            // Only transitions to open pass the Where filter. Throttle by the container's expander
            // animation length lets a notification through only after that much quiet time, so the
            // scroll starts after the expander has run, and quick repeated openings produce a
            // single scroll.
            pageContainer.PageModel.GetPropertyChangedObservable(nameof(SolbeLioMenuFlowPageModel.IsOpen))
                .Where(_ => pageContainer.PageModel.IsOpen)
                .Select(_ => pageContainer)
                .Throttle(TimeSpan.FromMilliseconds(pageContainer.ExpanderAnimationLength))
                .Subscribe(OnPageContainerIsExpandedChanged)
                .DisposeWith(_disposable);
        }

        /// <summary>
        /// Brings the page that has just opened to the top of the scroll view once its expander
        /// has run. The throttled notification arrives on a pool thread, so the scroll is started
        /// on the main thread.
        /// </summary>
        private void OnPageContainerIsExpandedChanged(MenuFlowPageContainer pageContainer) =>
            MITAREL.Core.Abstractions.MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(() =>
                AsyncHelper.FireTaskAndForget(() => MainScrollView.ScrollToAsync(pageContainer, ScrollToPosition.Start, true)));
    }
}
