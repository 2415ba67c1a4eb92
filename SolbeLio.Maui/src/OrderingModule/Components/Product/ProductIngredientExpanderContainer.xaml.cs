/*
 * A view that shows one product section as an expander. It watches the section's IsOpen property
 * and expands or collapses the view to match. On expand it loads the content, shows the clear
 * button and the counter, and fades them in; on collapse it hides them at once.
 * OnDescriptionChanged swaps the description text with a fade-out and fade-in. Subscriptions and
 * animations are collected in one CompositeDisposable that Dispose releases.
 */
using System.ComponentModel;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Expander;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.Maui.CoreModule.Components;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.OrderingModule.Models.Product;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductIngredientExpanderContainer : ContentView, IDisposable
{
    /// <summary>
    /// Holds the IsOpen subscriptions and every committed animation so that Dispose(bool) can
    /// release them together.
    /// </summary>
    private readonly CompositeDisposable _disposable;

    private bool _isDisposed;

    /// <summary>
    /// The current IsOpen subscription, kept on its own so a resubscribe can drop it; it is also
    /// added to _disposable.
    /// </summary>
    private IDisposable? _subscriptionDisposable;

    /// <summary>
    /// Gets or sets the product section.
    /// </summary>
    public SolbeLioProductSection? ProductSection
    {
        get => (SolbeLioProductSection)GetValue(ProductSectionProperty);
        set => SetValue(ProductSectionProperty, value);
    }

    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    public string? Description
    {
        get => (string?)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }

    /// <summary>
    /// Gets or sets the maximum number of selections.
    /// </summary>
    public int MaxCount
    {
        get => (int)GetValue(MaxCountProperty);
        set => SetValue(MaxCountProperty, value);
    }

    /// <summary>
    /// Gets or sets the current number of selections.
    /// </summary>
    public int SelectedCount
    {
        get => (int)GetValue(SelectedCountProperty);
        set => SetValue(SelectedCountProperty, value);
    }

    /// <summary>
    /// Gets or sets the increase ingredient quantity command.
    /// </summary>
    public RelayCommand<IIngredientTappedModel>? IncreaseIngredientQuantityCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(IncreaseIngredientQuantityCommandProperty);
        set => SetValue(IncreaseIngredientQuantityCommandProperty, value);
    }

    /// <summary>
    /// Gets or sets the decrease ingredient quantity command.
    /// </summary>
    public RelayCommand<IIngredientTappedModel>? DecreaseIngredientQuantityCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(DecreaseIngredientQuantityCommandProperty);
        set => SetValue(DecreaseIngredientQuantityCommandProperty, value);
    }

    /// <summary>
    /// Gets or sets the toggle ingredient command.
    /// </summary>
    public RelayCommand<IIngredientTappedModel>? ToggleIngredientCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(ToggleIngredientCommandProperty);
        set => SetValue(ToggleIngredientCommandProperty, value);
    }

    /// <summary>
    /// Gets or sets the toggle ingredient command parameter.
    /// </summary>
    public IIngredientTappedModel? ToggleIngredientCommandParameter
    {
        get => (IIngredientTappedModel?)GetValue(ToggleIngredientCommandParameterProperty);
        set => SetValue(ToggleIngredientCommandParameterProperty, value);
    }

    /// <summary>
    /// Gets or sets the clear sections command.
    /// </summary>
    public RelayCommand<SolbeLioProductSection>? ClearSectionsCommand
    {
        get => (RelayCommand<SolbeLioProductSection>)GetValue(ClearSectionsCommandProperty);
        set => SetValue(ClearSectionsCommandProperty, value);
    }

    /// <summary>
    /// Gets or sets the section tapped command.
    /// </summary>
    public ICommand? SectionTappedCommand
    {
        get => (ICommand)GetValue(SectionTappedCommandProperty);
        set => SetValue(SectionTappedCommandProperty, value);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ProductIngredientExpanderContainer"/> class.
    /// </summary>
    public ProductIngredientExpanderContainer()
    {
        InitializeComponent();

        // The collection expression creates an empty CompositeDisposable.
        _disposable = [];
    }

    private void OnSectionChanged()
    {
        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        // Drops the previous subscription first, so IsOpen changes on a section that was replaced
        // no longer drive this view.
        _subscriptionDisposable?.Dispose();

        // When ProductSection is null, the field stays null and nothing is watched. Select reads
        // the current IsOpen instead of the event data. DistinctUntilChanged skips repeats, so
        // notifications carrying true, true, false reach OnIsExpandedChanged as true, false.
        _subscriptionDisposable = ProductSection?
            .GetPropertyChangedObservable(nameof(SolbeLioProductSection.IsOpen))
            .Select(x => ProductSection!.IsOpen)
            .DistinctUntilChanged()
            .Subscribe(OnIsExpandedChanged)
            .DisposeWith(_disposable);
    }

    private void OnIsExpandedChanged(bool isExpanded)
    {
        if (isExpanded)
        {
            // Loads the templated content before expanding, so the expander has content to show.
            ExpanderTemplatedControl.TryLoadContent();

            // The counter is shown only for a positive limit; with MaxCount 0 it stays hidden.
            CounterLabel.IsVisible = MaxCount > 0;

            ChangeButton.IsVisible = false;
            ClearButton.IsVisible = true;
            ExpanderView.IsExpanded = true;

            // Both child animations cover the whole 0 to 1 span, so the counter and the content
            // fade together. Each starts from its current opacity rather than from 0.
            var animation = new Animation();

            animation.Add(0, 1, new Animation(v => CounterLabel.Opacity = v, CounterLabel.Opacity, 1));
            animation.Add(0, 1, new Animation(v => ExpanderContent.Opacity = v, ExpanderContent.Opacity, 1));

            // Runs at a 16 ms rate for 300 ms.
            animation.DisposeWith(_disposable).Commit(this, "IsExpandedChangedAnimation", 16, 300);
        }
        else
        {
            // Collapsing is immediate, with no animation. Resetting both opacities to 0 makes the
            // next expand fade in from fully transparent.
            ExpanderContent.Opacity = 0;
            ExpanderView.IsExpanded = false;
            ClearButton.IsVisible = false;
            ChangeButton.IsVisible = true;
            CounterLabel.Opacity = 0;
            CounterLabel.IsVisible = false;
        }
    }

    private void OnDescriptionChanged(string description)
    {
        // Skips the animation when the text is unchanged, so the label does not flicker.
        if (DescriptionLabel.Text == description)
        {
            return;
        }

        var animation = new Animation();

        // The first half (125 of 250 ms) fades out from the current opacity. Its finished callback
        // swaps the text while the label is invisible.
        animation.Add(0, 0.5, new Animation(v => DescriptionLabel.Opacity = v, DescriptionLabel.Opacity, 0, finished: () => DescriptionLabel.Text = description));
        // The second half fades the new text in from 0 to 1.
        animation.Add(0.5, 1, new Animation(v => DescriptionLabel.Opacity = v, 0, 1));

        animation.DisposeWith(_disposable).Commit(this, "DescriptionChangedAnimation", 16, 250);
    }

    /// <summary>
    /// Standard dispose pattern: _isDisposed makes repeat calls return early, and managed resources
    /// are released only when disposing is true.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            _disposable.Dispose();
            _subscriptionDisposable?.Dispose();
        }

        _isDisposed = true;
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        Dispose(true);
        // Tells the runtime that no finalizer needs to run for this instance.
        GC.SuppressFinalize(this);
    }
}
