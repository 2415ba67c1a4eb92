/*
 * A Xamarin.Forms header for an ordering details page that cross-fades between a title bar and a
 * search bar, and between a strip of group pills and a nutritional-preference panel. The page
 * supplies commands, title, search text, groups and preferences through bindable properties, while
 * the two toggle methods own the IsSearchMode and AreFiltersVisible flags and the matching
 * opacity, visibility and height changes. SubscribeToObservables is handed to a
 * DisposeOnUnloadBehavior on Content together with _disposable, which collects the back-tap
 * subscription and a hook that clears the per-group subscriptions. Each group's IsSelected is
 * observed, and a newly selected group scrolls its pill to the centre of GroupsView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Collections.Concurrent;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Xamarin.Behaviors;
using NORRATEC.Mvvm.Xamarin.Commands;
using NORRATEC.Mvvm.Xamarin.Extensions;
using ReactiveUI;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.OrderingModule.Models;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailsPageHeader : NotifyContentView
    {
        #region Bindable Properties
        
        public static readonly BindableProperty BackToMainPageCommandProperty = BindablePropertyExtensions.CreateBindableProperty<DetailsPageHeader, ICommand>(view => view.BackToMainPageCommand);

        public static readonly BindableProperty TitleProperty = BindablePropertyExtensions.CreateBindableProperty<DetailsPageHeader, string>(view => view.Title);

        /// <summary>
        /// The final callback receives the owning view as tuple.Item1 and calls
        /// OnGroupsCollectionChanged, so a new group list gets its selection subscriptions rebuilt.
        /// </summary>
        public static readonly BindableProperty GroupsProperty = BindablePropertyExtensions.CreateCollectionBindableProperty<DetailsPageHeader, ConcurrentObservableList<OnlineMenuGroupModel>>(
            nameof(Groups),
            null,
            BindingMode.OneWay,
            null,
            null,
            tuple => tuple.Item1.OnGroupsCollectionChanged());

        /// <summary>
        /// Two-way binding lets the reset to string.Empty at the end of leaving search mode flow
        /// back to the binding source.
        /// </summary>
        public static readonly BindableProperty SearchTextProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<DetailsPageHeader, string>(view => view.SearchText);
        
        public static readonly BindableProperty GroupSelectedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<DetailsPageHeader, RelayCommand<OnlineMenuGroupModel>>(nameof(GroupSelectedCommand));

        public static readonly BindableProperty NutritionalPreferencesProperty = BindablePropertyExtensions.CreateBindableProperty<DetailsPageHeader, IEnumerable<NutritionalPreferenceDesignModel>>(view => view.NutritionalPreferences);

        public static readonly BindableProperty NutritionalPreferenceSelectedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<DetailsPageHeader, RelayCommand<NutritionalPreferenceDesignModel>>(nameof(NutritionalPreferenceSelectedCommand));

        public static readonly BindableProperty SelectedGroupProperty = BindablePropertyExtensions.CreateBindableProperty<DetailsPageHeader, OnlineMenuGroupModel>(view => view.SelectedGroup);
        
        #endregion

        /// <summary>
        /// Holds subscriptions created by SubscribeToObservables; it is the composite passed to the
        /// unload behavior.
        /// </summary>
        private readonly System.Reactive.Disposables.CompositeDisposable _disposable;
        /// <summary>
        /// Holds one subscription per group; it is cleared rather than disposed so it can be
        /// refilled when Groups changes.
        /// </summary>
        private readonly System.Reactive.Disposables.CompositeDisposable _groupsDisposable;
        private bool _isSearchMode;
        private double _collapsedHeaderHeight;
        private double _groupsHeaderHeight;
        private bool _areFiltersVisible;

        public DetailsPageHeader()
        {
            // Assigned before InitializeComponent because this get-only property raises no change
            // notification, so XAML reading it during initialization must find it already set.
            BackToTitleHeaderCommand = new SingleExecutionAsyncCommand(ToggleSearchAsync);
            InitializeComponent();
            _disposable = new System.Reactive.Disposables.CompositeDisposable();
            _groupsDisposable = new System.Reactive.Disposables.CompositeDisposable();
            
            // The search icon and BackToTitleHeaderCommand are separate command instances that
            // wrap the same ToggleSearchAsync.
            SearchIconTapGestureRecognizer.Command = new SingleExecutionAsyncCommand(ToggleSearchAsync);
            FilterIconTapGestureRecognizer.Command = new SingleExecutionAsyncCommand(ToggleFiltersAsync);

            Content.Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
            
            // On iOS only, the background is pushed down by the status bar height so the header
            // content starts below the bar.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var statusBarHeight = ServiceProvider.ResolveService<IStatusBarService>().GetHeight();
                BackgroundPancakeView.Padding = new Thickness(0, statusBarHeight, 0, 0);
            }
        }

        /// <summary>
        /// Setting this rebuilds MainGrid's rows: for example, a value of 56 gives a fixed 56-unit
        /// first row and an Auto second row.
        /// </summary>
        public double CollapsedHeaderHeight
        {
            get => _collapsedHeaderHeight;
            set => SetProperty(ref _collapsedHeaderHeight, value, () =>
            {
                MainGrid.RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition() { Height = (GridLength)_collapsedHeaderHeight },
                    new RowDefinition() { Height = GridLength.Auto }
                };
            });
        }
        
        public bool IsSearchMode
        {
            get => _isSearchMode;
            private set => SetProperty(ref _isSearchMode, value);
        }

        #region Methods
        
        /// <summary>
        /// Both parts span 0 to 1, so title and filters fade from their current opacity to 0
        /// together; finishedAction is attached only to the FilterContainer part. The caller has to
        /// commit the returned animation.
        /// </summary>
        public Animation GetFadeOutAnimation(Action finishedAction) 
        {
            var animation = new Animation();
            
            animation.Add(0, 1, new Animation(v => TitleHeader.Opacity = v, TitleHeader.Opacity, 0));
            animation.Add(0, 1, new Animation(v => FilterContainer.Opacity = v, FilterContainer.Opacity, 0, finished: finishedAction));

            return animation;
        }

        /// <summary>
        /// Counterpart of GetFadeOutAnimation that brings both parts back to opacity 1 in parallel,
        /// with no completion callback.
        /// </summary>
        public Animation GetFadeInAnimation() 
        {
            var animation = new Animation();
            
            animation.Add(0, 1, new Animation(v => TitleHeader.Opacity = v, TitleHeader.Opacity, 1));
            animation.Add(0, 1, new Animation(v => FilterContainer.Opacity = v, FilterContainer.Opacity, 1));
            
            return animation;
        }
        
        /// <summary>
        /// The flag flips before the animation starts, so a second call during the 250 ms run sees
        /// the new state and takes the other branch. Leaving search makes the title visible first
        /// so its fade-in can be seen. The search bar then fades out over the first half and is
        /// hidden, while title and filters fade in over the second half.
        /// </summary>
        public async Task ToggleSearchAsync()
        {
            if (IsSearchMode)
            {
                IsSearchMode = false;
                TitleHeader.IsVisible = true;
                var animationToSearchMode = new Animation();
                animationToSearchMode.Add(0, 0.5, new Animation(v => SearchBarHeader.Opacity = v, SearchBarHeader.Opacity, 0, finished: () => SearchBarHeader.IsVisible = false));
                animationToSearchMode.Add(0.5, 1, new Animation(v => TitleHeader.Opacity = v, TitleHeader.Opacity, 1));
                animationToSearchMode.Add(0.5, 1, new Animation(v => FilterContainer.Opacity = v, FilterContainer.Opacity, 1));
                // The height runs from the container's actual Height to GroupsHeaderHeight, so if
                // GroupsHeaderHeight is still 0 the filter area stays collapsed.
                animationToSearchMode.Add(0, 1, new Animation(v => FilterContainer.HeightRequest = v, FilterContainer.Height, GroupsHeaderHeight));

                // 16 ms frames over 250 ms give about 15 steps. SearchText is cleared only after
                // the animation finishes.
                await animationToSearchMode.CommitAsync(this, "ToggleSearchAnimation", 16, 250, finished: (_, _) => SearchText = string.Empty);
            }
            else
            {
                IsSearchMode = true;
                // Entering search mirrors the exit. The title and filters fade out during the
                // first half, the search bar fades in during the second, and the filter height
                // shrinks to 0 over the whole run.
                SearchBarHeader.IsVisible = true;
                var animationToSearchMode = new Animation();
                animationToSearchMode.Add(0, 0.5, new Animation(v => TitleHeader.Opacity = v, TitleHeader.Opacity, 0, finished: () => TitleHeader.IsVisible = false));
                animationToSearchMode.Add(0.5, 1, new Animation(v => SearchBarHeader.Opacity = v, SearchBarHeader.Opacity, 1));
                animationToSearchMode.Add(0, 0.5, new Animation(v => FilterContainer.Opacity = v, FilterContainer.Opacity, 0));
                animationToSearchMode.Add(0, 1, new Animation(v => FilterContainer.HeightRequest = v, FilterContainer.Height, 0));
                
                // Focus moves to the search entry only after the bar is fully visible.
                await animationToSearchMode.CommitAsync(this, "ToggleSearchAnimation", 16, 250, finished: (_, _) => SearchBarHeader.FocusSearchEntry());
            }
        }
        
        /// <summary>
        /// Cross-fades the group strip and the preference panel. The panel being shown is made
        /// visible before its fade-in, and the one being hidden is set invisible only when the
        /// animation completes.
        /// </summary>
        private async Task ToggleFiltersAsync()
        {
            if (AreFiltersVisible)
            {
                AreFiltersVisible = false;
                GroupsView.IsVisible = true;
                var animation = new Animation();
                animation.Add(0, 0.5, new Animation(v => NutritionalPreferencesContainer.Opacity = v, NutritionalPreferencesContainer.Opacity, 0));
                animation.Add(0.5, 1, new Animation(v => GroupsView.Opacity = v, GroupsView.Opacity, 1));
                
                await animation.CommitAsync(this, "ToggleFiltersAnimation", 16, 250, finished: (_, _) => NutritionalPreferencesContainer.IsVisible = false);
                
                // Every preference is deselected once the closing animation has been awaited, so
                // closing the panel also drops any active filters.
                foreach (var nutritionalPreference in NutritionalPreferences)
                {
                    nutritionalPreference.IsSelected = false;
                }
            }
            else
            {
                AreFiltersVisible = true;
                NutritionalPreferencesContainer.IsVisible = true;
                var animation = new Animation();
                animation.Add(0, 0.5, new Animation(v => GroupsView.Opacity = v, GroupsView.Opacity, 0));
                animation.Add(0.5, 1, new Animation(v => NutritionalPreferencesContainer.Opacity = v, NutritionalPreferencesContainer.Opacity, 1));
                
                await animation.CommitAsync(this, "ToggleFiltersAnimation", 16, 250, finished: (_, _) => GroupsView.IsVisible = false);
            }
        }
        
        private void SubscribeToObservables()
        {
            // A back tap closes whichever modes are open, running both toggles concurrently. A
            // mode that is already off contributes Task.CompletedTask; for example, with search
            // open and filters closed, only ToggleSearchAsync runs.
            BackToMainPageTapGestureRecognizer.GetTappedObservable().SubscribeTask(async (_,_) =>
            {
                await Task.WhenAll(
                    AreFiltersVisible ? ToggleFiltersAsync() : Task.CompletedTask,
                    IsSearchMode ? ToggleSearchAsync() : Task.CompletedTask);
            }).DisposeWith(_disposable);

            // Disposing the main composite clears every per-group subscription, while the group
            // composite itself stays usable for the next load.
            Disposable.Create(_groupsDisposable.Clear).DisposeWith(_disposable);

            // This covers a Groups value that was already set by the time this runs.
            if (Groups is not null)
            {
                SubscribeToProductsGroups();
            }
        }

        private void SubscribeToProductsGroups()
        {
            // Drops the subscriptions of the previous list so that groups which were replaced no
            // longer trigger scrolling.
            _groupsDisposable.Clear();
            
            foreach (var groupModel in Groups)
            {
                // WhenAnyValue also emits the current value on subscription, so an
                // already-selected group scrolls into view immediately. Deselection is filtered
                // out by Where, and ObserveOn moves the notification onto the default scheduler
                // before the scroll task is fired.
                groupModel
                    .WhenAnyValue(x => x.IsSelected)
                    .ObserveOn(Scheduler.Default)
                    .Select(_ => groupModel)
                    .Where(x => x.IsSelected)
                    .Subscribe(group => AsyncHelper.FireTaskAndForget(() => OnDetailsHeaderSelectedGroupChangedAsync(group),
                        AsyncMode.Automatic))
                    .DisposeWith(_groupsDisposable);
            }
        }

        private async Task OnDetailsHeaderSelectedGroupChangedAsync(OnlineMenuGroupModel selectedGroup)
        {
            // The pill is found by comparing each child's BindingContext with the group. If no
            // child matches, nothing scrolls.
            var selectedPillButton = GroupStackLayout.Children.FirstOrDefault(x => x.BindingContext == selectedGroup);
            if (selectedPillButton is not null)
            {
                // The wait is 100 ms on Android and 300 ms elsewhere before the animated scroll
                // centres the pill.
                await Task.Delay(Device.RuntimePlatform == Device.Android ? 100 : 300);
                await GroupsView.ScrollToAsync(selectedPillButton, ScrollToPosition.Center, true);
            }
        }
        
        private void OnGroupsCollectionChanged()
        {
            // A null or empty list returns early without clearing _groupsDisposable, so the
            // previous subscriptions remain until a non-empty list arrives or the composite is
            // cleared.
            if (Groups?.Any() != true)
            {
                return;
            }

            SubscribeToProductsGroups();
        }

        
        #endregion
        
        #region Properties

        public ICommand BackToMainPageCommand
        {
            get { return (ICommand)GetValue(BackToMainPageCommandProperty); }
            set { SetValue(BackToMainPageCommandProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public ConcurrentObservableList<OnlineMenuGroupModel> Groups
        {
            get { return (ConcurrentObservableList<OnlineMenuGroupModel>)GetValue(GroupsProperty); }
            set { SetValue(GroupsProperty, value); }
        }

        public string SearchText
        {
            get { return (string)GetValue(SearchTextProperty); }
            set { SetValue(SearchTextProperty, value); }
        }

        public ICommand GroupSelectedCommand
        {
            get { return (ICommand)GetValue(GroupSelectedCommandProperty); }
            set { SetValue(GroupSelectedCommandProperty, value); }
        }

        /// <summary>
        /// The height FilterContainer returns to when search mode is left.
        /// </summary>
        public double GroupsHeaderHeight
        {
            get => _groupsHeaderHeight;
            set => SetProperty(ref _groupsHeaderHeight, value);
        }

        public OnlineMenuGroupModel SelectedGroup
        {
            get { return (OnlineMenuGroupModel)GetValue(SelectedGroupProperty); }
            set { SetValue(SelectedGroupProperty, value); }
        }

        public IEnumerable<NutritionalPreferenceDesignModel> NutritionalPreferences
        {
            get { return (IEnumerable<NutritionalPreferenceDesignModel>)GetValue(NutritionalPreferencesProperty); }
            set { SetValue(NutritionalPreferencesProperty, value); }
        }

        public RelayCommand<NutritionalPreferenceDesignModel> NutritionalPreferenceSelectedCommand
        {
            get { return (RelayCommand<NutritionalPreferenceDesignModel>)GetValue(NutritionalPreferenceSelectedCommandProperty); }
            set { SetValue(NutritionalPreferenceSelectedCommandProperty, value); }
        }

        /// <summary>
        /// Changed only by ToggleFiltersAsync; the back-tap handler reads it to decide whether to
        /// close the panel.
        /// </summary>
        public bool AreFiltersVisible
        {
            get => _areFiltersVisible;
            private set => SetProperty(ref _areFiltersVisible, value);
        }

        /// <summary>
        /// This wraps ToggleSearchAsync, so invoking it outside search mode enters search rather
        /// than leaving it.
        /// </summary>
        public SingleExecutionAsyncCommand BackToTitleHeaderCommand { get; }
        
        #endregion
    }
}
