/*
 * Wraps a checkout button that exposes bindable Command, CommandParameter and IsLoading values to
 * its XAML. Changing IsLoading runs a 200 ms cross-fade between the checkout image and the loader.
 * Both directions commit under one animation name on this view, so a new change takes over from a
 * fade still running. A caller can also add extra space below the main content.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary;

public partial class CheckoutWithPlatformPayButton : ContentView
{
    public static readonly BindableProperty CommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<CheckoutWithPlatformPayButton, ICommand>(
            view => view.Command);

    public ICommand Command
    {
        get
        {
            return (ICommand) GetValue(CommandProperty);
        }
        set
        {
            SetValue(CommandProperty, value);
        }
    }
    
    public static readonly BindableProperty CommandParameterProperty =
        BindablePropertyExtensions.CreateBindableProperty<CheckoutWithPlatformPayButton, object>(
            view => view.CommandParameter);

    public object CommandParameter
    {
        get
        {
            return GetValue(CommandParameterProperty);
        }
        set
        {
            SetValue(CommandParameterProperty, value);
        }
    }
    
    public static readonly BindableProperty IsLoadingProperty =
        BindablePropertyExtensions.CreateBindableProperty<CheckoutWithPlatformPayButton, bool>(
            propertyExpression: view => view.IsLoading,
            propertyChanged: 
            tuple => tuple.Item1.OnIsLoadingChanged(tuple.Item3));
    
    public bool IsLoading
    {
        get
        {
            return (bool) GetValue(IsLoadingProperty);
        }
        set
        {
            SetValue(IsLoadingProperty, value);
        }
    }
    
    public CheckoutWithPlatformPayButton()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Holds the padding MainContent had on the first SetAdditionalBottomPadding call. Every later
    /// call starts from this value.
    /// </summary>
    private Thickness? _defaultMainContentPadding;
    
    /// <summary>
    /// Because each call starts from the cached padding, repeated calls replace the extra space
    /// instead of adding it up. Example: cached bottom 12 and an extra 34 give a bottom of 46.
    /// </summary>
    public void SetAdditionalBottomPadding(double additionalBottomPadding)
    {
        _defaultMainContentPadding ??= MainContent.Padding;
            
        // Zero restores the cached padding exactly.
        if (additionalBottomPadding == 0)
        {
            MainContent.Padding = _defaultMainContentPadding.Value;
            return;
        }
        
        MainContent.Padding = new Thickness(
            _defaultMainContentPadding.Value.Left,
            _defaultMainContentPadding.Value.Top,
            _defaultMainContentPadding.Value.Right,
            _defaultMainContentPadding.Value.Bottom + additionalBottomPadding);
    }
    
    /// <summary>
    /// Each fade takes one half of the 200 ms: first the visible element fades out, then the other
    /// fades in.
    /// </summary>
    private void OnIsLoadingChanged(bool isLoading)
    {
        if (isLoading)
        {
            var animation = new Animation();
            
            // Starting from the current opacity lets a fade that was cut short continue from where
            // it stopped, with no jump.
            animation.Add(0, 0.5, new Animation(v =>
            {
                CheckoutImage.Opacity = v;
            }
            , CheckoutImage.Opacity, 0
            ));
            animation.Add(0.5, 1, new Animation(v =>
                {
                    Loader.Opacity = v;
                }
                , Loader.Opacity, 1
            ));
            animation.Commit(this, "LoadingStateChangedAnimation", length: 200);
            
            return;
        }

        // Leaving the loading state runs the reverse: the loader fades out, then the checkout
        // image returns to full opacity.
        var animation2 = new Animation();
        
        animation2.Add(0, 0.5, new Animation(v =>
            {
                Loader.Opacity = v;
            }
            , Loader.Opacity, 0
        ));
        animation2.Add(0.5, 1, new Animation(v =>
        {
            CheckoutImage.Opacity = v;
        }
            , CheckoutImage.Opacity, 1
        ));
        animation2.Commit(this, "LoadingStateChangedAnimation", length: 200);
    }
}
