/*
 * Shows one menu flow page as an expandable section whose header, opacity and input state follow a
 * bound page model. While the view is loaded, a subscription follows the current PageModel's
 * IsOpen changes and runs the expand or collapse header animations. OnPageChanged sets up a page's
 * first look and adds IsCompleted and IsEnabled subscriptions, which are cleared when the next
 * page is set up. IsCompleted switches the header between count and tick indicators, IsEnabled
 * fades the expander and blocks its input, and IsOpen loads the templated content before
 * expanding. Animations are committed on this view under fixed names, one per concern.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Windows.Input;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Mvvm.Xamarin.Behaviors;
using NORRATEC.Mvvm.Xamarin.Extensions;
using ReactiveUI;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.ViewModels.MenuFlow.Interfaces;
using SolbeLio.Xamarin.Forms.CoreModule.Components;
using SolbeLio.Xamarin.Forms.CoreModule.Helpers;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowPageContainer : ContentView
    {
        #region Fields

        /// <summary>
        /// Target opacity of the expander while its page is disabled; OnIsOpenChanged also uses it
        /// as the fraction of the collapse animation in which the content fades out.
        /// </summary>
        public const double DisabledOpacity = 0.3;

        /// <summary>
        /// Holds every subscription made while loaded, including the per-page ones, so the unload
        /// behaviour ends all of them.
        /// </summary>
        private readonly CompositeDisposable _disposable;
        /// <summary>
        /// Holds only the current page's IsCompleted and IsEnabled subscriptions; OnPageChanged
        /// clears it, which disposes them, before subscribing to the new page.
        /// </summary>
        private readonly CompositeDisposable _pageCompositeDisposable;

        #endregion

        #region Bindable Properties

        /// <summary>
        /// Page being shown; the IsOpen subscription follows each non-null value set here, and
        /// OnIsEnabledChanged reads IsOpen from it.
        /// </summary>
        public SolbeLioMenuFlowPageModel PageModel
        {
            get => (SolbeLioMenuFlowPageModel)GetValue(PageModelProperty);
            set => SetValue(PageModelProperty, value);
        }

        public ICommand ProductTappedCommand
        {
            get => (ICommand)GetValue(ProductTappedCommandProperty);
            set => SetValue(ProductTappedCommandProperty, value);
        }

        public ICommand AddMoreCommand
        {
            get => (ICommand)GetValue(AddMoreCommandProperty);
            set => SetValue(AddMoreCommandProperty, value);
        }

        public ICommand RemoveButtonCommand
        {
            get => (ICommand)GetValue(RemoveButtonCommandProperty);
            set => SetValue(RemoveButtonCommandProperty, value);
        }

        public ICommand ProductSelectedCommand
        {
            get => (ICommand)GetValue(ProductSelectedCommandProperty);
            set => SetValue(ProductSelectedCommandProperty, value);
        }

        public ICommand HeaderTappedCommand
        {
            get => (ICommand)GetValue(HeaderTappedCommandProperty);
            set => SetValue(HeaderTappedCommandProperty, value);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Exposes the expander's animation length, the same duration that the open, collapse and
        /// enable fades below use.
        /// </summary>
        public uint ExpanderAnimationLength => ExpanderView.AnimationLength;
        /// <summary>
        /// Built once per instance by the initializer, not on each read.
        /// </summary>
        public global::Xamarin.Forms.PancakeView.DashPattern BorderDashPattern { get; } = PancakeBorderDashHelper.GetDashPattern(2);

        #endregion

        #region Constructors

        public MenuFlowPageContainer()
        {
            InitializeComponent();

            _disposable = new CompositeDisposable();
            _pageCompositeDisposable = new CompositeDisposable();

            // Observables are subscribed on load and disposed on unload through the behaviour. The
            // page subscriptions are also added to _disposable so they go with it, while
            // _pageCompositeDisposable itself stays usable after an unload.
            Content.Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
        }

        #endregion

        #region Methods

        /// <summary>
        /// This subscribes to IsOpen of the current PageModel and moves to each new PageModel
        /// that is set later.
        /// </summary>
        private void SubscribeToObservables()
        {
            //Subscribe to PageModel IsOpen
            this.WhenAnyValue(x => x.PageModel)
                     .Where(pageModel => pageModel != null)
                     .Select(pageModel => pageModel.GetPropertyChangedObservable(nameof(SolbeLioMenuFlowPageModel.IsOpen))
                                                   .Select(_ => pageModel))
                     .Switch()
                     .Subscribe(page =>
                     {
                         // IsOpen is read from the page at delivery time rather than taken from
                         // the change notification.
                         OnIsOpenChanged(page.IsOpen);
                     })
                     .DisposeWith(_disposable);
        }

        private void OnPageChanged(SolbeLioMenuFlowPageModel pageModel)
        {
            // Disposes the previous page's subscriptions so a replaced page can no longer restyle
            // this view.
            _pageCompositeDisposable.Clear();

            // Enabled pages go through the full handler (fade to full opacity and accept input);
            // disabled pages only block input here, without the fade to DisabledOpacity.
            if (pageModel.IsEnabled)
            {
                OnIsEnabledChanged(true);
            }
            else
            {
                ExpanderView.InputTransparent = true;
            }

            // Only an open page needs expanding now; OnIsOpenChanged still skips it when this
            // view's own IsEnabled, not the model's, is false.
            if (pageModel.IsOpen)
            {
                OnIsOpenChanged(pageModel.IsOpen);
            }

            PageIndicatorLabel.Text = string.Format(TextResources.MenuFlowPageContainerIndicatorStringFormatText, pageModel.OrderId);

            // Applies the completed colours at once, including the label text colour that the
            // animation below never sets; a page that is not completed keeps whatever text colour
            // the label already has.
            if (pageModel.IsCompleted)
            {
                PageIndicatorLabel.TextColor           = Styles.MenuFlowPageContainer.ExpandedHeaderPageIndicatorCompletedTextColor;
                ExpandedHeaderPageIndicator.BackgroundColor   = Styles.MenuFlowPageContainer.ExpandedHeaderPageIndicatorCompletedBackgroundColor;
                ExpandedHeaderSelectionIndicator.BackgroundColor = Styles.MenuFlowPageContainer.ExpandedHeaderSelectionIndicatorCompletedBackgroundColor;
            }

            // Flags the final product as last on the page; a null or empty product list is
            // skipped.
            var lastProduct = pageModel.AvailableProducts?.LastOrDefault();
            if (lastProduct != null)
            {
                lastProduct.IsLastOnPage = true;
            }

            // Each notification re-reads IsCompleted and DistinctUntilChanged drops repeats, so
            // notifications seeing true, true, false call the handler only for true and then
            // false. Added to both composites so either an unload or the next page change ends it.
            pageModel.GetPropertyChangedObservable(nameof(SolbeLioMenuFlowPageModel.IsCompleted))
                     .ObserveOn(Scheduler.Default)
                     .Select(_ => pageModel.IsCompleted)
                     .DistinctUntilChanged()
                     .Subscribe(OnPageIsCompletedChanged)
                     .DisposeWith(_disposable)
                     .DisposeWith(_pageCompositeDisposable);

            pageModel.GetPropertyChangedObservable(nameof(SolbeLioMenuFlowPageModel.IsEnabled))
                     .ObserveOn(RxApp.MainThreadScheduler)
                     .Select(_ => pageModel.IsEnabled)
                     .DistinctUntilChanged()
                     .Subscribe(OnIsEnabledChanged)
                     .DisposeWith(_disposable)
                     .DisposeWith(_pageCompositeDisposable);

            // Brings the indicators to the current state without waiting for a change
            // notification.
            OnPageIsCompletedChanged(pageModel.IsCompleted);
        }

        private void OnPageIsCompletedChanged(bool isPageCompleted)
        {
            // Over 300 ms in 16 ms steps: both indicator colours change for the whole run, the
            // count indicator fades out in the first 150 ms and the tick fades in during the last
            // 150 ms.
            if (isPageCompleted)
            {
                var animation = new Animation();
                animation.Add(0, 1, new Animation(ExpandedHeaderPageIndicator.GetBackgroundColorToAnimationCallback(Styles.MenuFlowPageContainer.ExpandedHeaderPageIndicatorCompletedBackgroundColor)));
                animation.Add(0, 1, new Animation(ExpandedHeaderSelectionIndicator.GetBackgroundColorToAnimationCallback(Styles.MenuFlowPageContainer.ExpandedHeaderSelectionIndicatorCompletedBackgroundColor)));
                animation.Add(0, 0.5, new Animation(v => ExpandedHeaderSelectionCountIndicator.Opacity = v, ExpandedHeaderSelectionCountIndicator.Opacity, 0.0));
                animation.Add(0.5, 1, new Animation(v => ExpandedHeaderSelectionTickIndicator.Opacity = v, ExpandedHeaderSelectionTickIndicator.Opacity, 1.0));
                animation.Commit(this, "PageCompletedAnimation", 16, 300);
            }
            else
            {
                // Mirror image: colours go back to the normal styles, the tick fades out first and
                // the count returns in the second half; starting opacities are read when the
                // animation is built, so a reversal mid-run starts from the current values.
                var animation = new Animation();

                animation.Add(0, 1, new Animation(ExpandedHeaderPageIndicator.GetBackgroundColorToAnimationCallback(Styles.MenuFlowPageContainer.ExpandedHeaderPageIndicatorBackgroundColor)));
                animation.Add(0, 1, new Animation(ExpandedHeaderSelectionIndicator.GetBackgroundColorToAnimationCallback(Styles.MenuFlowPageContainer.ExpandedHeaderSelectionIndicatorBackgroundColor)));
                animation.Add(0, 0.5, new Animation(v => ExpandedHeaderSelectionTickIndicator.Opacity = v, ExpandedHeaderSelectionTickIndicator.Opacity, 0.0));
                animation.Add(0.5, 1, new Animation(v => ExpandedHeaderSelectionCountIndicator.Opacity = v, ExpandedHeaderSelectionCountIndicator.Opacity, 1.0));
                animation.Commit(this, "PageCompletedAnimation", 16, 300);
            }
        }

        private void OnIsEnabledChanged(bool isEnabled)
        {
            // InputTransparent is set on the main thread through the helper.
            AsyncHelper.FireAndForget(() => ExpanderView.InputTransparent = !isEnabled, CancellationToken.None, AsyncMode.MainThread);

            // Disabled pages still reflect their open state: content is loaded if needed and the
            // expander is set to IsOpen directly, with no header animation, then faded to
            // DisabledOpacity.
            if (!isEnabled)
            {
                // Reads IsOpen from the bound PageModel, so a PageModel must be set by the time
                // this runs.
                if (PageModel.IsOpen)
                {
                    ExpanderTemplatedControl.TryLoadContent();
                }

                ExpanderView.IsExpanded = PageModel.IsOpen;

                new Animation(v => ExpanderView.Opacity = v, ExpanderView.Opacity, DisabledOpacity)
                   .Commit(this, "IsEnabledChangedAnimation", 16, ExpanderView.AnimationLength);

                return;
            }

            // Both branches commit under the same name, so enabling and disabling share one
            // opacity animation on ExpanderView.
            new Animation(v => ExpanderView.Opacity = v, ExpanderView.Opacity, 1)
               .Commit(this, "IsEnabledChangedAnimation", 16, ExpanderView.AnimationLength);
        }

        private void OnIsOpenChanged(bool isOpened)
        {
            // This view's own IsEnabled, not the page model's, gates all expand and collapse
            // handling.
            if (!IsEnabled)
            {
                return;
            }

            if (isOpened)
            {
                // Content is loaded before expanding so the expander has something to show.
                ExpanderTemplatedControl.TryLoadContent();
            }

            ExpanderView.IsExpanded = isOpened;

            // Example with an AnimationLength of 300 ms: the collapsed header fades out over 0-150
            // ms, the expanded header is made visible at 150 ms and fades in until 300 ms, the
            // content fades in over 210-300 ms, and the collapsed header is hidden at the end.
            if (ExpanderView.IsExpanded)
            {
                var headerAnimation = new Animation();

                headerAnimation.Add(0, 0.5, new Animation(v => CollapsedHeaderView.Opacity = v, CollapsedHeaderView.Opacity, 0, null, () => ExpandedHeaderView.IsVisible = true));
                headerAnimation.Add(0.5, 1, new Animation(v => ExpandedHeaderView.Opacity   = v, ExpandedHeaderView.Opacity, 1));
                headerAnimation.Add(0.7, 1, new Animation(v => ExpanderContent.Opacity      = v, ExpanderContent.Opacity, 1));

                // Same name as the collapse animation, so opening and closing act on one named
                // animation of this view.
                headerAnimation.Commit(this,
                                       "ExpanderHeaderAnimation",
                                       rate            : 16,
                                       length          : ExpanderView.AnimationLength,
                                       finished        : (_, _) => CollapsedHeaderView.IsVisible = false);

                return;
            }

            // Collapse reverses this: the expanded header fades out in the first half, the
            // collapsed header becomes visible and fades in during the second, and the content
            // fades out over the first 30% (DisabledOpacity used as the fraction), e.g. 0-90 ms of
            // 300 ms. The expanded header is hidden when the whole animation finishes.
            var animation = new Animation();

            animation.Add(0, 0.5, new Animation(v => ExpandedHeaderView.Opacity = v, ExpandedHeaderView.Opacity, 0, null, () => CollapsedHeaderView.IsVisible = true));
            animation.Add(0.5, 1, new Animation(v => CollapsedHeaderView.Opacity = v, CollapsedHeaderView.Opacity, 1));
            animation.Add(0, DisabledOpacity, new Animation(v => ExpanderContent.Opacity = v, ExpanderContent.Opacity, 0));

            animation.Commit(this,
                             "ExpanderHeaderAnimation",
                             rate                                  : 16,
                             length                                : ExpanderView.AnimationLength,
                             finished                              : (_, _) => ExpandedHeaderView.IsVisible = false);
        }

        #endregion
    }
}
