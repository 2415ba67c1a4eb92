/*
 * Shows a preparation time in a label, using a minutes template below 60 minutes and an hours
 * template from 60 minutes up. It also restyles itself between a base look and a highlighted look.
 * PreparationTimeMinutes and both template strings all feed OnPreparationTimeMinutesChanged, so
 * changing a template re-renders the label with the current minutes. State changes go through
 * OnStateChanged, which sets the border background and the label's style and colour. The
 * constructor must run InitializeComponent first, because setting State and the texts immediately
 * touches the named XAML elements.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Extensions;

namespace SolbeLio.Maui.CoreModule.Components;

public partial class ExtendedPreparationTimeComponent
{
    public static readonly BindableProperty PreparationTimeMinutesProperty = BindablePropertyExtensions
        .CreateBindableProperty<ExtendedPreparationTimeComponent, int?>(
            testObject => testObject.PreparationTimeMinutes,
            propertyChanged: tuple =>
            {
                // Passes the tuple's third item to the label update as the minutes to render.
                tuple.Item1.OnPreparationTimeMinutesChanged(tuple.Item3);
            });

    private string _pickUpTimeInMinutesText;
    private string _pickUpTimeInHoursText;
    private ExtendedPreparationTimeComponentState _state;
    private bool _isImageVisible;

    /// <summary>
    /// Preparation time of a task in minutes.
    /// </summary>
    public int? PreparationTimeMinutes
    {
        get => (int?)GetValue(PreparationTimeMinutesProperty);
        set => SetValue(PreparationTimeMinutesProperty, value);
    }

    /// <summary>
    /// Text that should be shown as text for the time component if time is less than 60 minutes.
    /// </summary>
    public string PickUpTimeInMinutesText
    {
        get => _pickUpTimeInMinutesText;
        set => this.SetProperty(ref _pickUpTimeInMinutesText, value, _ =>
        {
            // Re-renders with the current minutes so a new template takes effect without waiting
            // for a minutes change.
            OnPreparationTimeMinutesChanged(PreparationTimeMinutes);
            OnPropertyChanged();
        });
    }

    /// <summary>
    /// Text that should be shown as text for the time component if time is 60 minutes or more.
    /// </summary>
    public string PickUpTimeInHoursText
    {
        get => _pickUpTimeInHoursText;
        set => this.SetProperty(ref _pickUpTimeInHoursText, value, _ =>
        {
            OnPreparationTimeMinutesChanged(PreparationTimeMinutes);
            OnPropertyChanged();
        });
    }
    
    public ExtendedPreparationTimeComponentState State
    {
        get => _state;
        set => this.SetProperty(ref _state, value, state =>
        {
            OnStateChanged(state);
            OnPropertyChanged();
        });
    }

    public bool IsImageVisible
    {
        get => _isImageVisible;
        set => this.SetProperty(ref _isImageVisible, value, _ =>
        {
            OnPropertyChanged();
        });
    }

    public ExtendedPreparationTimeComponent()
    {
        InitializeComponent();

        IsImageVisible = true;
        State = ExtendedPreparationTimeComponentState.Base;
        
        // Each default is a format string whose {0} receives either the minute count or the hours
        // text.
        PickUpTimeInMinutesText = TextResources.PreparationTimeMinutesText;
        PickUpTimeInHoursText = TextResources.PreparationTimeHoursText;
    }
    
    private void OnPreparationTimeMinutesChanged(int? preparationTimeMinutes)
    {
        // A null time leaves whatever text the label already shows.
        if (preparationTimeMinutes is null)
        {
            return;
        }

        // Values below 60, including zero and negatives, use the minutes template; 45 is formatted
        // directly into it.
        if (preparationTimeMinutes < 60)
        {
            PrepTimeLabel.Text = string.Format(PickUpTimeInMinutesText, preparationTimeMinutes);
            return;
        }

        var minutes = preparationTimeMinutes % 60;
        var hours = preparationTimeMinutes / 60;
        // Whole hours drop the minutes part, and other values pad minutes to two digits: 120 gives
        // "2", 90 gives "1:30" and 65 gives "1:05".
        var minutesText = minutes == 0 ? $"{hours}" : $"{hours}:{minutes:D2}";
        
        PrepTimeLabel.Text = string.Format(PickUpTimeInHoursText, minutesText);
    }

    private void OnStateChanged(ExtendedPreparationTimeComponentState state)
    {
        switch (state)
        {
            case ExtendedPreparationTimeComponentState.Base:
                // An alpha of zero gives the base look a fully transparent background.
                MainBorder.BackgroundColor = Color.FromRgba(0, 0, 0, 0);
                PrepTimeLabel.Style = SolbeLio.Maui.CoreModule.Toolbox.Styles.ExtendedPreparationTimeComponent.BaseTextStyle;
                PrepTimeLabel.TextColor = SolbeLio.Maui.CoreModule.Toolbox.Styles.ExtendedPreparationTimeComponent.BaseTextColor;
                break;
            
            case ExtendedPreparationTimeComponentState.Highlighted:
                MainBorder.BackgroundColor = SolbeLio.Maui.CoreModule.Toolbox.Styles.ExtendedPreparationTimeComponent.BackgroundColor;
                PrepTimeLabel.Style = SolbeLio.Maui.CoreModule.Toolbox.Styles.ExtendedPreparationTimeComponent.HighlightedTextStyle;
                PrepTimeLabel.TextColor = SolbeLio.Maui.CoreModule.Toolbox.Styles.ExtendedPreparationTimeComponent.HighlightedTextColor;
                break;
            
            default:
                // Any enum value other than Base and Highlighted throws when assigned through
                // State.
                throw new ArgumentOutOfRangeException(nameof(state), state, $"{state} is not supported");
        }
    }
}
