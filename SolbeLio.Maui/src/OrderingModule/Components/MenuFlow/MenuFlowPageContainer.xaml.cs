/*
 * Shows one menu-flow page model inside an expander and keeps the expander's open state, input
 * blocking and faded look in step with that model. Setting PageModel drops the previous model's
 * subscriptions and applies the new model's enabled and open state. It then subscribes to the
 * model's IsEnabled and IsOpen changes and posts each update to the main thread before touching
 * the views. Several bindable command properties are exposed, and Dispose releases the
 * subscriptions and animations.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Expander;
using SolbeLio.OrderingModule.Models.MenuFlow;
using NORRATEC.Mvvm.Maui.Extensions;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public sealed partial class MenuFlowPageContainer : ContentView, IDisposable
{
	/// <summary>
	/// Each change runs OnPageChanged with the callback tuple's third item, so every new
	/// assignment, including null, rebinds the container.
	/// </summary>
	public static readonly BindableProperty PageModelProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowPageContainer, SolbeLioMenuFlowPageModel?>(
		"PageModel"
		, null
		, BindingMode.OneWay
		, null
		, tuple => tuple.Item1.OnPageChanged(tuple.Item3)
	);
	public SolbeLioMenuFlowPageModel? PageModel
	{
		get => (SolbeLioMenuFlowPageModel?)GetValue(PageModelProperty);
		set => SetValue(PageModelProperty, value);
	}

	public static readonly BindableProperty ProductTappedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowPageContainer, System.Windows.Input.ICommand?>(
		"ProductTappedCommand"
	);
	public System.Windows.Input.ICommand? ProductTappedCommand
	{
		get => (System.Windows.Input.ICommand?)GetValue(ProductTappedCommandProperty);
		set => SetValue(ProductTappedCommandProperty, value);
	}

	public static readonly BindableProperty AddMoreCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowPageContainer, System.Windows.Input.ICommand?>(
		"AddMoreCommand"
	);
	public System.Windows.Input.ICommand? AddMoreCommand
	{
		get => (System.Windows.Input.ICommand?)GetValue(AddMoreCommandProperty);
		set => SetValue(AddMoreCommandProperty, value);
	}

	public static readonly BindableProperty RemoveButtonCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowPageContainer, System.Windows.Input.ICommand?>(
		"RemoveButtonCommand"
	);
	public System.Windows.Input.ICommand? RemoveButtonCommand
	{
		get => (System.Windows.Input.ICommand?)GetValue(RemoveButtonCommandProperty);
		set => SetValue(RemoveButtonCommandProperty, value);
	}

	public static readonly BindableProperty ProductSelectedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowPageContainer, System.Windows.Input.ICommand?>(
		"ProductSelectedCommand"
	);
	public System.Windows.Input.ICommand? ProductSelectedCommand
	{
		get => (System.Windows.Input.ICommand?)GetValue(ProductSelectedCommandProperty);
		set => SetValue(ProductSelectedCommandProperty, value);
	}

	public static readonly BindableProperty HeaderTappedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowPageContainer, System.Windows.Input.ICommand?>(
		"HeaderTappedCommand"
	);
	public System.Windows.Input.ICommand? HeaderTappedCommand
	{
		get => (System.Windows.Input.ICommand?)GetValue(HeaderTappedCommandProperty);
		set => SetValue(HeaderTappedCommandProperty, value);
	}

	/// <summary>
	/// Target opacity for the fade while the model is disabled. An enabled model fades back to 1.
	/// </summary>
	public double DisabledOpacity { get; } = 0.3d;
	/// <summary>
	/// Used as the fade length in milliseconds after truncation to uint, so 250.7 becomes 250.
	/// </summary>
	public double ExpanderAnimationLength => ExpanderView.AnimationDuration;

	/// <summary>
	/// Owns everything for the container's lifetime, including _pageCompositeDisposable.
	/// </summary>
	private readonly CompositeDisposable _disposable;
	/// <summary>
	/// Holds only the current model's subscriptions and is cleared on each model change.
	/// </summary>
	private readonly CompositeDisposable _pageCompositeDisposable;

	public MenuFlowPageContainer()
	{
		InitializeComponent();

		_disposable = new CompositeDisposable();
		_pageCompositeDisposable = new CompositeDisposable();

		_disposable.Add(_pageCompositeDisposable);
	}

	private void OnPageChanged(SolbeLioMenuFlowPageModel? pageModel)
	{
		// Clearing disposes the old model's subscriptions, so a replaced model no longer drives
		// this view. A null model leaves the views as they were.
		_pageCompositeDisposable.Clear();

		if (pageModel is null)
		{
			return;
		}

		if (pageModel.IsEnabled)
		{
			OnIsEnabledChanged(true);
		}
		else
		{
			// A disabled model blocks input, resets the expansion and fades to DisabledOpacity,
			// since a replaced model may have left the expander opaque.
			OnIsEnabledChanged(false);
		}

		// IsEnabled notifications move off the raising thread, and repeats of the same value are
		// dropped so the fade isn't restarted. The view update is then posted to the main thread.
		pageModel
			.GetPropertyChangedObservable(nameof(pageModel.IsEnabled))
			.ObserveOn(System.Reactive.Concurrency.Scheduler.Default)
			.Select(_ => pageModel.IsEnabled)
			.DistinctUntilChanged()
			.Subscribe(isEnabled => MITAREL.Core.Abstractions.MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(() => OnIsEnabledChanged(isEnabled)))
			.DisposeWith(_disposable)
			.DisposeWith(_pageCompositeDisposable);

		pageModel
			.GetPropertyChangedObservable(nameof(pageModel.IsOpen))
			.Subscribe(_ => MITAREL.Core.Abstractions.MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(OnIsOpenChanged))
			.DisposeWith(_disposable)
			.DisposeWith(_pageCompositeDisposable);

		// An already open model gets its content built eagerly and the expander opened at once,
		// since no IsOpen notification arrives for a value that is already set.
		if (pageModel.IsOpen)
		{
			PageContent.SetIsLazy(false);
			OnIsOpenChanged();
		}
	}

	private void OnIsOpenChanged()
	{
		// Reads the current PageModel rather than a captured one.
		PageContent.OnIsOpenChanged(PageModel!.IsOpen);
		ExpanderView.IsExpanded = PageModel.IsOpen;
	}

	private void OnIsEnabledChanged(bool isEnabled)
	{
		ExpanderView.InputTransparent = !isEnabled;

		if (!isEnabled)
		{
			ExpanderView.IsExpanded = PageModel!.IsOpen;
		}

		// Fades from the present opacity, so an interrupted fade carries on from where it stopped.
		// Committing under the same name on this owner replaces a fade that is still running.
		new Microsoft.Maui.Controls.Animation(
			f => ExpanderView.Opacity = f,
			ExpanderView.Opacity,
			isEnabled ? 1d : DisabledOpacity
		)
		.DisposeWith(_disposable)
		.Commit(
			owner: this,
			name: "IsEnabledChangedAnimation",
			length: (uint)ExpanderAnimationLength
		);
	}

	private bool _isDisposed = false;
	/// <summary>
	/// Calls after the first return early, so _disposable is disposed at most once.
	/// </summary>
	private void Dispose(bool disposing)
	{
		if (_isDisposed)
		{
			return;
		}

		if (disposing)
		{
			_disposable.Dispose();
		}

		_isDisposed = true;
	}

	public void Dispose() => Dispose(true);
}
