/*
 * Header view for an order details page that switches between a title header and a search bar, and
 * between a list of group pills and a panel of nutritional preference filters, using short
 * animations. The constructor wires the search and filter icon taps to async commands. It hands
 * SubscribeToObservables and the shared CompositeDisposable to a DisposeOnUnloadBehavior, and on
 * iOS pads the border below the status bar. ToggleSearchAsync records the border height on its
 * first run and shrinks or restores it by GroupsHeaderHeight. ToggleFiltersAsync cross-fades the
 * two filter views. Every committed animation and the back-tap subscription are added to the same
 * CompositeDisposable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Maui.Behaviors;
using NORRATEC.Mvvm.Maui.Commands;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;
using MITAREL.DependencyInjection.Abstractions;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

[XamlFilePath("OrderingModule\\Components\\OrderPage\\DetailsPageHeader.xaml")]
public partial class DetailsPageHeader : NotifyContentView
{
	/// <summary>
	/// Holds the back-tap subscription and each committed animation so they can be disposed
	/// together; it is handed to the DisposeOnUnloadBehavior in the constructor.
	/// </summary>
	private readonly CompositeDisposable _disposable;

	/// <summary>
	/// Null until the first ToggleSearchAsync call, which stores BackgroundBorderView.Height; every
	/// later toggle reuses that value as the full header height.
	/// </summary>
	private double? _defaultHeaderHeight;

	private bool _isSearchMode;

	private double _collapsedHeaderHeight;

	private double _groupsHeaderHeight;

	private bool _areFiltersVisible;

	public ICommand BackToMainPageCommand
	{
		get
		{
			return (ICommand)GetValue(BackToMainPageCommandProperty);
		}
		set
		{
			SetValue(BackToMainPageCommandProperty, value);
		}
	}

	public string Title
	{
		get
		{
			return (string)GetValue(TitleProperty);
		}
		set
		{
			SetValue(TitleProperty, value);
		}
	}

	public ConcurrentObservableList<OnlineMenuGroupModel> Groups
	{
		get
		{
			return (ConcurrentObservableList<OnlineMenuGroupModel>)GetValue(GroupsProperty);
		}
		set
		{
			SetValue(GroupsProperty, value);
		}
	}

	public string SearchText
	{
		get
		{
			return (string)GetValue(SearchTextProperty);
		}
		set
		{
			SetValue(SearchTextProperty, value);
		}
	}

	public ICommand GroupSelectedCommand
	{
		get
		{
			return (ICommand)GetValue(GroupSelectedCommandProperty);
		}
		set
		{
			SetValue(GroupSelectedCommandProperty, value);
		}
	}

	public OnlineMenuGroupModel SelectedGroup
	{
		get
		{
			return (OnlineMenuGroupModel)GetValue(SelectedGroupProperty);
		}
		set
		{
			SetValue(SelectedGroupProperty, value);
		}
	}

	/// <summary>
	/// Set only inside ToggleSearchAsync, before its animation starts, so bindings see the new mode
	/// while the header is still animating.
	/// </summary>
	public bool IsSearchMode
	{
		get
		{
			return _isSearchMode;
		}
		private set
		{
			SetProperty(ref _isSearchMode, value, null, "IsSearchMode");
		}
	}

	/// <summary>
	/// The SetProperty callback rebuilds MainGrid with a fixed first row of this height and an
	/// auto-sized second row; for example, 80 gives rows of 80 and content height.
	/// </summary>
	public double CollapsedHeaderHeight
	{
		get
		{
			return _collapsedHeaderHeight;
		}
		set
		{
			SetProperty(ref _collapsedHeaderHeight, value, delegate
			{
				MainGrid.RowDefinitions = new RowDefinitionCollection
				{
					new RowDefinition
					{
						Height = new GridLength(_collapsedHeaderHeight)
					},
					new RowDefinition
					{
						Height = GridLength.Auto
					}
				};
			}, "CollapsedHeaderHeight");
		}
	}

	/// <summary>
	/// The distance the border shrinks and the filter container moves up while search mode is on.
	/// </summary>
	public double GroupsHeaderHeight
	{
		get
		{
			return _groupsHeaderHeight;
		}
		set
		{
			SetProperty(ref _groupsHeaderHeight, value, null, "GroupsHeaderHeight");
		}
	}

	public bool AreFiltersVisible
	{
		get
		{
			return _areFiltersVisible;
		}
		private set
		{
			SetProperty(ref _areFiltersVisible, value, null, "AreFiltersVisible");
		}
	}

	public IEnumerable<NutritionalPreferenceDesignModel> NutritionalPreferences
	{
		get
		{
			return (IEnumerable<NutritionalPreferenceDesignModel>)GetValue(NutritionalPreferencesProperty);
		}
		set
		{
			SetValue(NutritionalPreferencesProperty, value);
		}
	}

	public IRelayCommand<NutritionalPreferenceDesignModel> NutritionalPreferenceSelectedCommand
	{
		get
		{
			return (IRelayCommand<NutritionalPreferenceDesignModel>)GetValue(NutritionalPreferenceSelectedCommandProperty);
		}
		set
		{
			SetValue(NutritionalPreferenceSelectedCommandProperty, value);
		}
	}

	public SingleExecutionAsyncCommand BackToTitleHeaderCommand { get; }

	public IObservable<Size> BorderSizeChangedObservable { get; }

	public DetailsPageHeader()
	{
		// Created before InitializeComponent, so the get-only property already has a value when
		// the XAML is loaded.
		BackToTitleHeaderCommand = new SingleExecutionAsyncCommand(ToggleSearchAsync);
		InitializeComponent();
		// Created after InitializeComponent because BackgroundBorderView exists only once the XAML
		// is loaded.
		BorderSizeChangedObservable = BackgroundBorderView.GetSizeChangedObservable();
		_disposable = new CompositeDisposable();
		SearchIconTapGestureRecognizer.Command = new SingleExecutionAsyncCommand(ToggleSearchAsync);
		FilterIconTapGestureRecognizer.Command = new SingleExecutionAsyncCommand(ToggleFiltersAsync);
		((VisualElement)base.Content).Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
		// On iOS the top padding equals the status bar height, which keeps the header content
		// below the status bar.
		if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
		{
			double height = MitarelServiceProvider.Get<IStatusBarService>().GetHeight();
			BackgroundBorderView.Padding = new Thickness(0.0, height, 0.0, 0.0);
		}
	}

	/// <summary>
	/// Returns an uncommitted animation that fades the title and the filter container from their
	/// current opacity to 0; the caller commits it, and finishedAction is attached to the filter
	/// fade.
	/// </summary>
	public Animation GetFadeOutAnimation(Action finishedAction)
	{
		Animation obj = new Animation();
		obj.Add(0.0, 1.0, new Animation(delegate(double v)
		{
			TitleHeader.Opacity = v;
		}, TitleHeader.Opacity, 0.0));
		obj.Add(0.0, 1.0, new Animation(delegate(double v)
		{
			FilterContainer.Opacity = v;
		}, FilterContainer.Opacity, 0.0, null, finishedAction));
		return obj;
	}

	/// <summary>
	/// Counterpart of the fade-out that brings both elements back to opacity 1 from wherever they
	/// are; it has no finish callback.
	/// </summary>
	public Animation GetFadeInAnimation()
	{
		Animation obj = new Animation();
		obj.Add(0.0, 1.0, new Animation(delegate(double v)
		{
			TitleHeader.Opacity = v;
		}, TitleHeader.Opacity, 1.0));
		obj.Add(0.0, 1.0, new Animation(delegate(double v)
		{
			FilterContainer.Opacity = v;
		}, FilterContainer.Opacity, 1.0));
		return obj;
	}

	public async Task ToggleSearchAsync()
	{
		double valueOrDefault;
		// Example: a border measured at 180 with GroupsHeaderHeight 60 ends at 120 in search mode
		// and returns to 180 afterwards.
		if (!_defaultHeaderHeight.HasValue)
		{
			double height = BackgroundBorderView.Height;
			_defaultHeaderHeight = height;
			valueOrDefault = height;
		}
		else
		{
			valueOrDefault = _defaultHeaderHeight.GetValueOrDefault();
		}
		if (IsSearchMode)
		{
			IsSearchMode = false;
			// The title must be visible before its fade-in, which runs in the second half of the
			// animation, after the search bar has faded out.
			TitleHeader.IsVisible = true;
			Animation animation = new Animation();
			animation.Add(0.0, 0.5, new Animation(delegate(double v)
			{
				SearchBarHeader.Opacity = v;
			}, SearchBarHeader.Opacity, 0.0, null, delegate
			{
				SearchBarHeader.IsVisible = false;
			}));
			animation.Add(0.5, 1.0, new Animation(delegate(double v)
			{
				TitleHeader.Opacity = v;
			}, TitleHeader.Opacity, 1.0));
			animation.Add(0.5, 1.0, new Animation(delegate(double v)
			{
				FilterContainer.Opacity = v;
			}, FilterContainer.Opacity, 1.0));
			// Slides the filter container back from its raised offset to 0 while the border grows.
			animation.Add(0.0, 1.0, new Animation(delegate(double v)
			{
				FilterContainer.TranslationY = v;
			}, FilterContainer.TranslationY, 0.0));
			// Grows from the current Height by GroupsHeaderHeight, undoing the shrink that was
			// applied on entry.
			animation.Add(0.0, 1.0, new Animation(delegate(double v)
			{
				BackgroundBorderView.HeightRequest = v;
			}, BackgroundBorderView.Height, BackgroundBorderView.Height + GroupsHeaderHeight));
			await animation.DisposeWith(_disposable).CommitAsync(this, "ToggleSearchAnimation", 16u, 250u, null, delegate
			{
				// Pins HeightRequest to the cached height so rounding during the animation does
				// not leave the border slightly off, and clears the query when search closes.
				BackgroundBorderView.HeightRequest = _defaultHeaderHeight.Value;
				SearchText = string.Empty;
			});
		}
		else
		{
			IsSearchMode = true;
			// The search bar becomes visible before its fade-in; the title is hidden only after
			// its own fade-out has finished.
			SearchBarHeader.IsVisible = true;
			Animation animation2 = new Animation();
			animation2.Add(0.0, 0.5, new Animation(delegate(double v)
			{
				TitleHeader.Opacity = v;
			}, TitleHeader.Opacity, 0.0, null, delegate
			{
				TitleHeader.IsVisible = false;
			}));
			animation2.Add(0.5, 1.0, new Animation(delegate(double v)
			{
				SearchBarHeader.Opacity = v;
			}, SearchBarHeader.Opacity, 1.0));
			animation2.Add(0.0, 0.5, new Animation(delegate(double v)
			{
				FilterContainer.Opacity = v;
			}, FilterContainer.Opacity, 0.0));
			animation2.Add(0.0, 1.0, new Animation(delegate(double v)
			{
				// Raises the filter container by GroupsHeaderHeight while it fades out during the
				// first half.
				FilterContainer.TranslationY = v;
			}, FilterContainer.TranslationY, 0.0 - GroupsHeaderHeight));
			animation2.Add(0.0, 1.0, new Animation(delegate(double v)
			{
				BackgroundBorderView.HeightRequest = v;
			}, BackgroundBorderView.Height, BackgroundBorderView.Height - GroupsHeaderHeight));
			await animation2.DisposeWith(_disposable).CommitAsync(this, "ToggleSearchAnimation", 16u, 250u, null, delegate
			{
				// Fixes the final height at default minus GroupsHeaderHeight, then focuses the
				// search entry so typing can start at once.
				BackgroundBorderView.HeightRequest = _defaultHeaderHeight.Value - GroupsHeaderHeight;
				SearchBarHeader.FocusSearchEntry();
			});
		}
	}

	/// <summary>
	/// Cross-fades the group pills and the nutritional preference panel over 250 ms. The incoming
	/// view is made visible before its fade-in, and the outgoing one is hidden only in the finish
	/// callback.
	/// </summary>
	private async Task ToggleFiltersAsync()
	{
		if (AreFiltersVisible)
		{
			AreFiltersVisible = false;
			GroupsView.IsVisible = true;
			Animation obj = new Animation();
			obj.Add(0.0, 0.5, new Animation(delegate(double v)
			{
				NutritionalPreferencesContainer.Opacity = v;
			}, NutritionalPreferencesContainer.Opacity, 0.0));
			obj.Add(0.5, 1.0, new Animation(delegate(double v)
			{
				GroupsView.Opacity = v;
			}, GroupsView.Opacity, 1.0));
			await obj.DisposeWith(_disposable).CommitAsync(this, "ToggleFiltersAnimation", 16u, 250u, null, delegate
			{
				NutritionalPreferencesContainer.IsVisible = false;
			});
		}
		else
		{
			AreFiltersVisible = true;
			NutritionalPreferencesContainer.IsVisible = true;
			Animation obj2 = new Animation();
			obj2.Add(0.0, 0.5, new Animation(delegate(double v)
			{
				GroupsView.Opacity = v;
			}, GroupsView.Opacity, 0.0));
			obj2.Add(0.5, 1.0, new Animation(delegate(double v)
			{
				NutritionalPreferencesContainer.Opacity = v;
			}, NutritionalPreferencesContainer.Opacity, 1.0));
			await obj2.DisposeWith(_disposable).CommitAsync(this, "ToggleFiltersAnimation", 16u, 250u, null, delegate
			{
				GroupsView.IsVisible = false;
			});
		}
	}

	private void SubscribeToObservables()
	{
		// A tap on the back icon reverses whichever of the filter and search modes are active,
		// running both toggles at the same time; if neither is active, it completes at once.
		GoBackIcon.TapGestureRecognizer.GetTappedObservable().SubscribeTask(async (_, _) =>
		{
			Task[] obj = new Task[2]
			{
				AreFiltersVisible ? ToggleFiltersAsync() : Task.CompletedTask,
				IsSearchMode ? ToggleSearchAsync() : Task.CompletedTask
			};
			await Task.WhenAll(obj);
		}, CancellationToken.None).DisposeWith(_disposable);
	}

	/// <summary>
	/// Scrolls the pill of a newly selected group into view. Groups are matched by Id against
	/// GroupsView.ItemsSource, not by reference, and nothing happens in search mode or when there
	/// is no match.
	/// </summary>
	private async Task OnDetailsHeaderSelectedGroupChangedAsync(OnlineMenuGroupModel selectedGroup)
	{
		if (selectedGroup != null && !IsSearchMode && GroupsView.ItemsSource.OfType<OnlineMenuGroupModel>().FirstOrDefault((OnlineMenuGroupModel x) => x.Id == selectedGroup.Id) is OnlineMenuGroupModel selectedPillButton)
		{
			// Waits 100 ms on Android and 300 ms elsewhere before scrolling; Android centres the
			// pill, while other platforms scroll only as far as needed to show it.
			await Task.Delay((DeviceInfo.Platform == DevicePlatform.Android) ? 100 : 300);
			GroupsView.ScrollTo(selectedPillButton, null, (DeviceInfo.Platform == DevicePlatform.Android) ? ScrollToPosition.Center : ScrollToPosition.MakeVisible);
		}
	}
}
