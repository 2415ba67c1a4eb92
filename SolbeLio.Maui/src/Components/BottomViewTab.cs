/*
 * Builds one Android tab cell for a bottom tab bar from a shell tab item: an icon above a title,
 * with an optional badge, all placed in a RelativeLayout. The constructor creates the child views
 * and then calls Initialize, which sets the layout rules that position them. UpdateIsSelectedAsync
 * switches the tab between its selected and unselected look, loading each state's icon once and
 * caching it for later switches. Tabs built from an action tab carry a command that ExecuteCommand
 * runs, and Dispose releases the child views and the cached drawables.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics.Platform;
using Microsoft.Maui.Platform;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using SolbeLio.Maui.Extensions;
using Rect = Microsoft.Maui.Graphics.Rect;
using MITAREL.Core.Abstractions;
using Microsoft.Maui.Graphics;
using SolbeLio.Maui.CoreModule.Components.ShellTabBar;
using SolbeLio.Maui.CoreModule.Components.ShellTabBar.Abstract;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using View = Android.Views.View;

namespace SolbeLio.Maui.Components;

public class BottomViewTab : RelativeLayout
{
    private readonly ImageSource _selectedIcon;
    private readonly ImageSource _unselectedIcon;
    private readonly ImageView _iconView;
    private readonly TextView _textView;
    private readonly ICommand? _command;
    private readonly View _centerGuide;
    private readonly IMauiContext _mauiContext;
    private readonly ISolbeLioShellTabItem _tabItem;
    /// <summary>
    /// Null until the first UpdateIsSelectedAsync call, so that first call always applies a state,
    /// whichever value it gets.
    /// </summary>
    private bool? _isSelected = null;
    private bool _disposed = false;  
    private Drawable? _selectedDrawable;  
    private Drawable? _unselectedDrawable;  

    /// <summary>
    /// True only for tabs built from a SolbeLioShellActionTab whose Command was non-null.
    /// </summary>
    public bool IsActionTab => _command != null;
    public Badge? Badge { get; }

    public BottomViewTab(IMauiContext mauiContext, ISolbeLioShellTabItem tabItem) : base(mauiContext.Context)
    {
        _mauiContext = mauiContext;
        _tabItem = tabItem;
        _selectedIcon = tabItem.SelectedIcon;
        _unselectedIcon = tabItem.Icon;
        if (tabItem is SolbeLioShellActionTab actionTab)
        {
            _command = actionTab.Command;
        }
        
        _iconView = new ImageView(Context) { Id = GenerateViewId() };
        _textView = new TextView(Context){ Text = tabItem.Title, Id = GenerateViewId() };
        if (_tabItem.HasBadge)
        {
            Badge = new Badge(_mauiContext);
        }
        // A zero-size view centered in the tab. The badge is placed to its right, so the badge's
        // position depends on the tab's midpoint and not on the title's width.
        _centerGuide = new View(Context) { Id = GenerateViewId() };
        
        Initialize();
    }

    public void ExecuteCommand()
    {
        // Passes the tab itself as the command parameter. A tab without a command does nothing.
        _command?.Execute(this);
    }

    public async Task UpdateIsSelectedAsync(bool isSelected)
    {
        if (isSelected == _isSelected)
        {
            return;
        }
        
        _isSelected = isSelected;
        
        // Clears the old icon first, so the previous state's image does not stay on screen while
        // the new one is fetched.
        _iconView.SetImageDrawable(null);
            
        await MitarelCoreStatics.Dispatcher.InvokeOnMainThreadAsync(() =>
        {
            UpdateIcon(isSelected);
        });
        
        var textStyle = isSelected ? TabBarSelectedTextStyle : TabBarUnselectedTextStyle;
        _textView.SetAllCaps(textStyle.IsAllCaps);
        _textView.TextSize = (float)textStyle.FontSize;
        _textView.SetTextColor(textStyle.FontColor.ToPlatform());
        // The style's font family, in bold when selected and normal otherwise.
        _textView.Typeface = Typeface.Create(textStyle.FontFamily, isSelected ? TypefaceStyle.Bold : TypefaceStyle.Normal);

        _textView.SetTextSize(ComplexUnitType.Sp, (float)textStyle.FontSize);
    }

    private void UpdateIcon(bool isSelected)
    {
        if (isSelected)
        {
            if (_selectedDrawable == null)
            {
                // The callback writes the cache field and shows it if the tab is still selected.
                _selectedIcon.LoadImage(Application.Current!.MainPage!.Handler!.MauiContext, 
                    result =>
                    {
                        _selectedDrawable = result?.Value;
                        if (_isSelected == true)
                        {
                            _iconView.SetImageDrawable(_selectedDrawable);
                        }
                    });
                
            }
        }
        else
        {
            // A null load result leaves the cache null, so the next switch to this state starts
            // the load again.
            if (_unselectedDrawable == null)
            {
                _unselectedIcon.LoadImage(Application.Current!.MainPage!.Handler!.MauiContext, 
                    result =>
                    {
                        _unselectedDrawable = result?.Value;
                        // Checks the current state, not the captured argument. A load that
                        // finishes after the tab has switched back to selected therefore does not
                        // replace the selected icon.
                        if (_isSelected == false)
                        {
                            _iconView.SetImageDrawable(_unselectedDrawable);
                        }
                    });
            }
        }
        
        // Shows the cached drawable for the new state. If that state's load has not finished yet,
        // the cache is still null and the icon stays blank until the callback sets it.
        _iconView.SetImageDrawable(isSelected ? _selectedDrawable : _unselectedDrawable);
    }
    
    private void Initialize()
    {
        // Width 0 with weight 1 gives each tab an equal share of a horizontal LinearLayout
        // parent's width.
        LayoutParameters = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, 1);
        
        var centerGuideParams = new RelativeLayout.LayoutParams(0, 0);
        centerGuideParams.AddRule(LayoutRules.CenterInParent);
        _centerGuide.LayoutParameters = centerGuideParams;
        
        AddView(_iconView);
        AddView(_centerGuide);
        AddView(_textView);
        
        if (_tabItem.HasBadge)
        {
            // The badge is 27 by 17 dp. It sits right of the center guide, 4 dp from the top, with
            // a 10 dp right margin.
            var badgeParams = new RelativeLayout.LayoutParams(27d.DpToPx(), 17d.DpToPx());
            badgeParams.AddRule(LayoutRules.RightOf, _centerGuide.Id);
            badgeParams.SetMargins(0, 4d.DpToPx(), 10d.DpToPx(), 0);
            Badge!.LayoutParameters = badgeParams;
            this.AddView(Badge);
        }
        
        var iconParams = new RelativeLayout.LayoutParams(24d.DpToPx(), 24d.DpToPx());
        iconParams.AddRule(LayoutRules.CenterHorizontal);
        iconParams.SetMargins(0, 8d.DpToPx(), 0, 0);
        _iconView.LayoutParameters = iconParams;
        
        var textParams = new RelativeLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.MatchParent);
        textParams.AddRule(LayoutRules.CenterHorizontal);
        // The title's area runs from 25 dp below the top to the bottom, and the title is centered
        // inside it. The 24 dp icon spans 8 to 32 dp.
        textParams.SetMargins(0, 25d.DpToPx(), 0, 0);
        _textView.LayoutParameters = textParams;
        _textView.Gravity = GravityFlags.CenterHorizontal | GravityFlags.CenterVertical;
    }

    protected override void Dispose(bool disposing)
    {
        // Makes repeated Dispose calls no-ops, so the child views and drawables are released only
        // once.
        if (_disposed) return;  
        
        _disposed = true;
        
        if (disposing)
        {
            _textView?.Dispose();
            _iconView?.Dispose();
            _centerGuide?.Dispose();
            _selectedDrawable?.Dispose();  
            _unselectedDrawable?.Dispose();  
        }
        
        base.Dispose(disposing);
    }
}
