/*
 * Shows a product's extras section as a collapsible block: the header tap and the change button
 * both flip IsExpanded and then apply matching visibility and fade changes. When a new extras
 * section arrives, the previous description subscription is disposed, the block is marked
 * collapsed, and the section's Description is observed so the label cross-fades to each new text.
 * The quantity and clear commands are bindable properties that this code never invokes itself.
 */
using System;
using System.Reactive.Disposables;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using ReactiveUI;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Models.Product;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product;

public partial class ProductExtrasExpanderContainer : ContentView
{
    public bool IsExpanded
    {
        get => (bool)this.GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }
    public RelayCommand<IIngredientTappedModel> IncreaseIngredientQuantityCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(IncreaseIngredientQuantityCommandProperty);
        set => SetValue(IncreaseIngredientQuantityCommandProperty, value);
    }
    public RelayCommand<IIngredientTappedModel> DecreaseIngredientQuantityCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(DecreaseIngredientQuantityCommandProperty);
        set => SetValue(DecreaseIngredientQuantityCommandProperty, value);
    }
    public ICommand ClearExtrasCommand
    {
        get => (ICommand)GetValue(ClearExtrasCommandProperty);
        set => SetValue(ClearExtrasCommandProperty, value);
    }
    public SolbeLioProductExtraSection Extras
    {
        get => (SolbeLioProductExtraSection)GetValue(ExtrasProperty);
        set => SetValue(ExtrasProperty, value);
    }

    /// <summary>
    /// Holds the subscription to the current section's Description, so only one section is observed
    /// at a time.
    /// </summary>
    private readonly CompositeDisposable _extrasDisposable;

    public ProductExtrasExpanderContainer()
    {
        InitializeComponent();
        ExpanderHeaderGestureRecognizer.Command = new Command(ToggleExpander);
        ChangeButton.Command = new Command(ToggleExpander);
        _extrasDisposable = new CompositeDisposable();
    }

    private void ToggleExpander()
    {
        // Setting IsExpanded here does not update the visuals on its own, so ToggleExpander
        // follows it with an explicit OnIsExpandedChanged call.
        IsExpanded = !IsExpanded;
        OnIsExpandedChanged(IsExpanded);
    }

    private void OnIsExpandedChanged(bool isExpanded)
    {
        if (isExpanded)
        {
            // A null Extras makes the lifted comparison false, so the counter stays hidden, as it
            // does when MaxCount is 0.
            CounterLabel.IsVisible = Extras?.MaxCount > 0;
            ClearButton.IsVisible = true;
            ChangeButton.IsVisible = false;

            // Both children span 0 to 1, so the counter and the content fade together from their
            // current opacity to 1 over the 300 ms commit.
            var animationSequence = new Animation
            {
                {
                    0, 1,
                    new Animation(v => CounterLabel.Opacity = v, CounterLabel.Opacity, 1)
                },
                {
                    0, 1,
                    new Animation(v => ExpanderContent.Opacity = v, ExpanderContent.Opacity, 1)
                }
            };

            animationSequence.Commit(this, "IsExpandedChangedAnimation", length: 300);

            return;
        }

        // Collapsing is applied at once with no animation.
        ExpanderContent.Opacity = 0;
        CounterLabel.Opacity = 0;
        ClearButton.IsVisible = false;
        ChangeButton.IsVisible = true;
        CounterLabel.IsVisible = false;
    }

    private void OnExtrasChanged(SolbeLioProductExtraSection extras)
    {
        // Clear runs before the null check, so passing null still stops observing the old section.
        _extrasDisposable.Clear();

        if (extras is null)
        {
            return;
        }

        IsExpanded = false;

        // WhenAnyValue emits the current Description straight away, so the label is filled as soon
        // as the subscription starts.
        extras
            .WhenAnyValue(extraSection => extraSection.Description)
            .Subscribe(OnDescriptionChanged)
            .DisposeWith(_extrasDisposable);
    }

    private void OnDescriptionChanged(string description)
    {
        // An unchanged text skips the fade, so repeated values cause no flicker.
        if (DescriptionLabel.Text == description)
        {
            return;
        }

        // With the 250 ms commit, the first half (about 125 ms) fades to 0, and the text is
        // swapped in that child's finished callback. The second half then fades in from 0 to 1, so
        // the new text never shows at full opacity before the fade.
        var animationSequence = new Animation
        {
            {
                0, 0.5,
                new Animation(v => DescriptionLabel.Opacity = v, DescriptionLabel.Opacity, 0,
                    null, () => DescriptionLabel.Text = description)
            },
            {
                0.5, 1,
                new Animation(v => DescriptionLabel.Opacity = v, 0, 1)
            }
        };

        animationSequence.Commit(this, "DescriptionChangedAnimation", length: 250);
    }
}
