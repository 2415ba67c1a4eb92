/*
 * A content view that shows a product's extras section behind a header that switches between
 * collapsed and expanded. Tapping the header or the change button flips IsExpanded and then
 * applies the matching visuals: expanding fades the counter and content in, while collapsing hides
 * them at once. When a section is handed to OnExtrasChanged, the view drops its old subscriptions
 * and follows the section's Description, cross-fading the label on each change. These
 * subscriptions live in one composite disposable.
 */
using CommunityToolkit.Mvvm.Input;
using ReactiveUI;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductExtrasExpanderContainer : ContentView
{
	public ProductExtrasExpanderContainer()
	{
		InitializeComponent();
		SetSectionTemplates();

		// The header tap and the change button share one handler, so both toggle the same state.
		ExpanderHeaderGestureRecognizer.Command = new Command(ToggleExpander);
		ChangeButton.Command = new Command(ToggleExpander);
		_extrasDisposable = [];
	}

	public bool IsExpanded
	{
		get => (bool)GetValue(IsExpandedProperty);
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

	private void ToggleExpander()
	{
		IsExpanded = !IsExpanded;
		// The visual update is called directly after the flip, so the controls always match the
		// new value.
		OnIsExpandedChanged(IsExpanded);
	}

	private void OnIsExpandedChanged(bool isExpanded)
	{
		const uint animationLength = 300u;
		const uint animationRate = 16u;

		if (isExpanded)
		{
			// A null Extras makes this comparison false, so the counter stays hidden.
			CounterLabel.IsVisible = Extras?.MaxCount > 0;
			ClearButton.IsVisible = true;
			ChangeButton.IsVisible = false;

			var animation = new Animation();
			// Both fades span the whole 0–1 range, so they run together, each starting from its
			// current opacity.
			animation.Add(0, 1, new Animation(v => CounterLabel.Opacity = v, CounterLabel.Opacity, 1.0));
			animation.Add(0, 1, new Animation(v => ExpanderContent.Opacity = v, ExpanderContent.Opacity, 1.0));
			animation.Commit(
				this,
				"IsExpandedChangedAnimation",
				length: animationLength,
				rate: animationRate
			);
		}
		else
		{
			// Collapsing is immediate; only expanding animates.
			ExpanderContent.Opacity = 0.0;
			CounterLabel.Opacity = 0.0;
			ClearButton.IsVisible = false;
			ChangeButton.IsVisible = true;
			CounterLabel.IsVisible = false;
		}
	}

	private void OnExtrasChanged(SolbeLioProductExtraSection extras)
	{
		// Clearing comes before the null check, so a null section also stops updates from the
		// previous one.
		_extrasDisposable.Clear();

		if (extras == default)
		{
			return;
		}

		IsExpanded = false;
		extras.WhenAnyValue(extraSection => extraSection.Description)
			.Subscribe(OnDescriptionChanged)
			.DisposeWith(_extrasDisposable);
	}

	private void OnDescriptionChanged(string description)
	{
		// Equal text skips the fade.
		if (DescriptionLabel.Text == description)
		{
			return;
		}

		const uint animationLength = 250u;
		const uint animationRate = 16u;

		var animation = new Animation();
		// Over 250 ms, the first half fades out and then swaps the text while it is invisible; the
		// second half fades it back in.
		animation.Add(0, 0.5, new Animation(v => DescriptionLabel.Opacity = v, DescriptionLabel.Opacity, 0, null, () => DescriptionLabel.Text = description));
		animation.Add(0.5, 1, new Animation(v => DescriptionLabel.Opacity = v, 0, 1));
		animation.Commit(
			this,
			"DescriptionChangedAnimation",
			length: animationLength,
			rate: animationRate
		);
	}

	private readonly System.Reactive.Disposables.CompositeDisposable _extrasDisposable;
}
