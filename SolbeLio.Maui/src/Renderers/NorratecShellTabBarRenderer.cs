/*
 * Replaces the bottom navigation view's content with a horizontal row of BottomViewTab views, one
 * for each visible section implementing ISolbeLioShellTabItem. OnCreateView finds the
 * BottomNavigationView and builds the tabs. OnViewCreated then places the toaster under the tab
 * bar and subscribes to CurrentItem changes, so selection follows navigation. Taps come back
 * through one shared click listener: action tabs run their command, and other tabs change section
 * by position. The tab layout and every subscription are collected in one CompositeDisposable,
 * which is cleared when disposing.
 */
using Google.Android.Material.Badge;
using Android.Graphics.Drawables;
using DynamicData.Binding;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Controls.Platform.Compatibility;
using Microsoft.Maui.Graphics.Platform;
using SolbeLio.Maui.CommonModule.Components;
using Android.Widget;
using Google.Android.Material.BottomNavigation;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Platform;
using SolbeLio.Maui.CoreModule.Components.ShellTabBar.Abstract;
using SolbeLio.Maui.Extensions;
using SolbeLio.Maui.Listeners;
using Button = Microsoft.Maui.Controls.Button;
using SolbeLio.Maui.Components;
using LinearLayout = Android.Widget.LinearLayout;
using Rect = Microsoft.Maui.Graphics.Rect;
using Size = Microsoft.Maui.Graphics.Size;
using SolbeLio.Maui.CoreModule;
using CommunityToolkit.Mvvm.Messaging;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.Renderers;

public class NorratecShellTabBarRenderer : ShellItemRenderer
{
    /// <summary>
    /// Holds the tab layout, the CurrentItem subscription and one badge subscription per tab.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    private readonly MITAREL.Agnostics.Abstractions.Interfaces.IMitarelLogger _logger;
    private readonly ToasterView _formsToasterView;
    private readonly MITAREL.Core.Abstractions.Interfaces.IAsyncHelper _asyncHelper;
    /// <summary>
    /// One instance is shared by every tab view.
    /// </summary>
    private readonly ShellItemOnClickListener _onClickListener;
    private BottomNavigationView _bottomNavigationView;
    private Android.Util.DisplayMetrics _displayMetrics;
    private bool _isDisposed;
    private LinearLayout _tabsLayout;
    /// <summary>
    /// Filled in tab order by SetUpTabView, so a position here is a position in TabSections.
    /// </summary>
    private List<BottomViewTab> _tabs;

    public NorratecShellTabBarRenderer(IShellContext shellContext,
        ToasterView formsToasterView) : base(shellContext)
    {
        _logger = MITAREL.DependencyInjection.Abstractions.MitarelServiceProvider.Get<MITAREL.Agnostics.Abstractions.Interfaces.IMitarelLogger>()
            .Guard(nameof(_logger))!;
        _asyncHelper = MITAREL.DependencyInjection.Abstractions.MitarelServiceProvider.Get<MITAREL.Core.Abstractions.Interfaces.IAsyncHelper>()
            .Guard(nameof(_asyncHelper))!;
        _disposable = new CompositeDisposable();
        _onClickListener = new ShellItemOnClickListener(this);
        _formsToasterView = formsToasterView;
    }

    public override void OnViewCreated(Android.Views.View view, Android.OS.Bundle? savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);

        // Density and screen width feed the toaster conversion; if they are missing, neither the
        // toaster nor the navigation subscription is set up.
        _displayMetrics = Resources!.DisplayMetrics;
        if (_displayMetrics is null)
        {
            return;
        }

        try
        {
            // Depends on OnCreateView having found the bottom navigation view; without it the
            // toaster is skipped.
            AddToaster();

            // Add subscriptions
            ShellItem
                .GetPropertyChangedObservable(nameof(ShellItem.CurrentItem))
                .SubscribeTask((_, _) => HandleNavigationAsync())
                .DisposeWith(_disposable);
        }
        catch (Exception e)
        {
            // Logged and then rethrown, so the failure still reaches the caller.
            _logger.Error(e);
            throw;
        }
    }

    public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup? container,
        Android.OS.Bundle? savedInstanceState)
    {
        var rootView = base.OnCreateView(inflater, container, savedInstanceState);
        // Searches the base root view only while no navigation view has been found yet.
        _bottomNavigationView ??= FindBottomNavigationView(rootView);
        if (_bottomNavigationView is null || Context is null)
        {
            return rootView;
        }
        
        // Removes the navigation view's first child before the custom row is added in its place.
        _bottomNavigationView.RemoveViewAt(0);

        // Fills the navigation view and is disposed together with the subscriptions.
        _tabsLayout = new LinearLayout(Context)
        {
            LayoutParameters = new LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.MatchParent),
            Orientation = Orientation.Horizontal,
        }.DisposeWith(_disposable);
        _tabs = new List<BottomViewTab>();

        // Hidden tabs get no view, so _tabs indices line up with TabSections, not with
        // ShellItem.Items.
        foreach (var item in TabSections().Cast<ISolbeLioShellTabItem>())
        {
            SetUpTabView(item);
        }

        _bottomNavigationView.AddView(_tabsLayout);

        return rootView;
    }

    public void OnTabClicked(BottomViewTab clickedTab)
    {
        // Action tabs run their command without changing section or selection.
        if (clickedTab.IsActionTab)
        {
            clickedTab.ExecuteCommand();
            return;
        }
        
        // Assumes the tab positions match the visible tab items, as set up in OnCreateView.
        var selectedIndex = _tabs.IndexOf(clickedTab);
        // e.g. tapping the third tab gives index 2 and switches to the third visible tab section.
        ChangeSection(TabSections()[selectedIndex]);
    }

    /// <summary>
    /// Depth-first search that checks each child before descending into it and returns the first
    /// BottomNavigationView found. Returns null for views that are not groups.
    /// </summary>
    private static BottomNavigationView? FindBottomNavigationView(Android.Views.View? view)
    {
        if (view is not Android.Views.ViewGroup viewGroup)
        {
            return null;
        }
        
        for (var i = 0; i < viewGroup.ChildCount; i++)
        {
            var child = viewGroup.GetChildAt(i);
            if (child is BottomNavigationView result)
            {
                return result;
            }
            
            var foundBottomView = FindBottomNavigationView(child);
            if (foundBottomView != null)
            {
                return foundBottomView;
            }
        }
        
        return null;
    }

    public void SetUpTabView(ISolbeLioShellTabItem tabItem)
    {
        // Needs the Shell's handler and its MauiContext to exist when tabs are built.
        var tab = new BottomViewTab(((VisualElement)ShellContext.Shell).Handler!.MauiContext!, tabItem);
        // Sets the initial selection without waiting; only the tab for the current item starts
        // selected.
        _asyncHelper.FireTaskAndForget(() => tab.UpdateIsSelectedAsync(tabItem == ShellItem.CurrentItem));
        tab.SetOnClickListener(_onClickListener);
        _tabsLayout.AddView(tab);
        _tabs.Add(tab);
        
        // notifyOnInitialValue makes the badge show the current value immediately, and each later
        // change updates its text.
        tabItem.WhenPropertyChanged(item => item.BadgeValue, notifyOnInitialValue: true).AsyncSubscribe(args =>
        {
            _asyncHelper.FireAndForget(() =>
            {
                tab.Badge?.UpdateText(args.Value);
            });
        }).DisposeWith(_disposable);
    }

    /// <summary>
    /// The sections that get a tab view, in tab order: the visible items that implement
    /// ISolbeLioShellTabItem.
    /// </summary>
    private List<Microsoft.Maui.Controls.ShellSection> TabSections() =>
        ShellItem.Items.Where(item => item is ISolbeLioShellTabItem && item is not Microsoft.Maui.Controls.Tab { IsVisible: false }).ToList();

    /// <summary>
    /// Runs on every CurrentItem change.
    /// </summary>
    private async Task HandleNavigationAsync()
    {
        // If the current item has no tab, the index is -1 and no tab is selected.
        var index = TabSections().IndexOf(ShellItem.CurrentItem);
        // Updates every tab concurrently so exactly the tab at index is selected, e.g. index 1
        // selects the second tab and deselects the rest.
        await Task.WhenAll(_tabs.Select((tab, i) => tab.UpdateIsSelectedAsync(i == index))!);
    }

    private void AddToaster()
    {
        if (_bottomNavigationView is null)
        {
            return;
        }
        
        // Needed so everything is fully initialized, 
        _bottomNavigationView.Measure(0,0);
        var nativeToasterViewToAdd = ConvertFormsToasterToNative(_formsToasterView);
        AddViewUnderTabBar(nativeToasterViewToAdd, _bottomNavigationView);
    }
    
    private Android.Views.ViewGroup ConvertFormsToasterToNative(Microsoft.Maui.Controls.VisualElement formsToaster)
    {
        // Creates the platform view with the current Shell's MAUI context.
        var nativeToaster = (Android.Views.ViewGroup)formsToaster.ToPlatform(((VisualElement)Shell.Current!).Handler!.MauiContext!);
        // Measures unconstrained to get the toaster's natural height.
        var toasterSize = formsToaster.Measure(double.PositiveInfinity, double.PositiveInfinity);
        // Width -1 means match parent; the height goes from units to pixels, e.g. 60 at density 3
        // gives 180.
        nativeToaster.LayoutParameters = new Android.Widget.FrameLayout.LayoutParams(-1, (int)(toasterSize.Height * _displayMetrics.Density));

        // Layout Maui Views
        formsToaster.Layout(new Rect(0, 0, (int)(_displayMetrics.WidthPixels / _displayMetrics.Density), toasterSize.Height));
        
        // Layout Android views
        nativeToaster.Layout(0, 0, (int)(_displayMetrics.WidthPixels / _displayMetrics.Density), (int)toasterSize.Height);
        return nativeToaster;
    }

    private void AddViewUnderTabBar(Android.Views.View nativeToasterViewToAdd, Android.Views.View bottomNavigationView)
    {
        // The parent is cast to LinearLayout, and its second child provides the size for the
        // toaster container; nothing is added without that child.
        var parentLayout = (Android.Widget.LinearLayout?)bottomNavigationView.Parent;
        var parentBottomLayout = parentLayout?.GetChildAt(1);
        if (parentBottomLayout == null)
        {
            return;
        }

        // Lets the toaster draw outside the parent's bounds.
        parentLayout!.ClipChildren = false;
        
        // Copies the second child's layout parameters with its measured height, which relies on
        // the Measure call made in AddToaster.
        var toasterLayout = new FrameLayout(Context)
        {
            LayoutParameters = new LinearLayout.LayoutParams(parentBottomLayout.LayoutParameters)
            {
                Height = parentBottomLayout.MeasuredHeight
            }
        };
        toasterLayout.AddView(nativeToasterViewToAdd);
        // Appended as the parent's last child, after the existing views.
        parentLayout.AddView(toasterLayout);
    }

    protected override void Dispose(bool disposing)
    {
        // Clears the composite only on the first call; the base Dispose still runs every time.
        if (!_isDisposed)
        {
            if (disposing)
            {
                _disposable.Clear();
            }
            _isDisposed = true;
        }
        base.Dispose(disposing);
    }
}
