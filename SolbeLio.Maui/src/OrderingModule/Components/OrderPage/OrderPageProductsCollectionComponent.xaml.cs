/*
 * Shows menu groups of products in an inner collection control and keeps the two-way SelectedGroup
 * in step with the user's scrolling. A DisposeOnUnloadBehavior on the inner control is given
 * SubscribeToObservables and the shared _disposable that collects the subscriptions it makes.
 * Scrolled events are delayed, moved onto a synchronization context, filtered, and turned into a
 * group through GetFirstGroupAt. ScrollToGroup works the other way: it publishes the requested
 * group and scrolls the inner control to that group's first item.
 */
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Subjects;
using Color = System.Drawing.Color;
using LayoutOptions = Microsoft.Maui.Controls.LayoutOptions;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Collections.Concurrent;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using NORRATEC.Mvvm.Maui.Behaviors;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

public partial class OrderPageProductsCollectionComponent : ContentView
{
	public static readonly BindableProperty ProductsGroupsProperty =
		BindablePropertyExtensions.CreateCollectionBindableProperty<
			OrderPageProductsCollectionComponent,
			ConcurrentObservableList<OnlineMenuGroupModel>>(nameof(ProductsGroups));

	public static readonly BindableProperty SelectedGroupProperty =
		BindablePropertyExtensions.CreateTwoWayBindableProperty<OrderPageProductsCollectionComponent, OnlineMenuGroupModel>(
			view => view.SelectedGroup);

	public static readonly BindableProperty ProductTappedCommandProperty =
		BindablePropertyExtensions.CreateBindableProperty<OrderPageProductsCollectionComponent, ICommand>(
			view => view.ProductTappedCommand);

	public static readonly BindableProperty TokenProperty =
		BindablePropertyExtensions.CreateBindableProperty<OrderPageProductsCollectionComponent, CancellationToken>(
			view => view.Token);

	private readonly CompositeDisposable _disposable;
	/// <summary>
	/// Backs ScrollToGroupObservable and receives each non-null group passed to ScrollToGroup while
	/// ProductsGroups has items.
	/// </summary>
	private readonly MitarelSubject<OnlineMenuGroupModel> _scrollToGroupSubject = new();

	public OrderPageProductsCollectionComponent()
	{
		// Must exist before the constructor hands it to the behavior below.
		_disposable = [];

		InitializeComponent();

		ProductsCollectionComponent.Behaviors.Add(
			new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
	}

	public IObservable<OnlineMenuGroupModel> ScrollToGroupObservable =>
		_scrollToGroupSubject;

	public ConcurrentObservableList<OnlineMenuGroupModel> ProductsGroups
	{
		get => (ConcurrentObservableList<OnlineMenuGroupModel>)GetValue(ProductsGroupsProperty);
		set => SetValue(ProductsGroupsProperty, value);
	}

	public ICommand ProductTappedCommand
	{
		get => (ICommand)GetValue(ProductTappedCommandProperty);
		set => SetValue(ProductTappedCommandProperty, value);
	}

	public OnlineMenuGroupModel SelectedGroup
	{
		get => (OnlineMenuGroupModel)GetValue(SelectedGroupProperty);
		set => SetValue(SelectedGroupProperty, value);
	}

	public CancellationToken Token
	{
		get => (CancellationToken)GetValue(TokenProperty);
		set => SetValue(TokenProperty, value);
	}

	public void ScrollToGroup(OnlineMenuGroupModel group, bool animate = true)
	{
		if (ProductsGroups.IsNullOrEmpty() || group is null)
		{
			return;
		}

		// Published before the index check, so subscribers also see groups that are not in
		// ProductsGroups.
		_scrollToGroupSubject.OnNext(group);

		var groupIndex = ProductsGroups.ToList().IndexOf(group);
		if (groupIndex < 0)
		{
			return;
		}

		// The scroll filter in SubscribeToObservables drops events while this flag is true, so
		// this scroll does not reassign SelectedGroup.
		ProductsCollectionComponent.IsProgramaticallyScrolling = true;
		var firstItem = group.Items.FirstOrDefault();
		// A flat index over every group's items, used with groupIndex as the scroll target.
		var selectedItemIndex = ProductsGroups
			.SelectMany(b => b.Items)
			.ToList()
			.IndexOf(firstItem);

		MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(() =>
			ProductsCollectionComponent.ScrollTo(selectedItemIndex, groupIndex, animate));
	}

	private void SubscribeToObservables()
	{
		var scrollViewStateObservable = Observable
			.FromEventPattern<EventHandler<ItemsViewScrolledEventArgs>, ItemsViewScrolledEventArgs>(
				ev => ProductsCollectionComponent.Scrolled += ev,
				ev => ProductsCollectionComponent.Scrolled -= ev)
			.Delay(TimeSpan.FromSeconds(0.1))
			.ObserveOn(SynchronizationContext.Current)
			.Where(_ => ((IVisualTreeElement)this).GetVisualChildren().Any() && !ProductsGroups.IsNullOrEmpty() && !ProductsCollectionComponent.IsProgramaticallyScrolling);

		scrollViewStateObservable
			.Subscribe(handler => OnScrollViewComponentScrolled(handler.EventArgs.FirstVisibleItemIndex))
			.DisposeWith(_disposable);
	}

	private void OnScrollViewComponentScrolled(int index)
	{
		SelectedGroup = GetFirstGroupAt(index);
	}

	/// <summary>
	/// Each group takes its item count plus one slot. For example, with counts 3 and 2, index 2
	/// gives the first group. Index 4 fails 4 &lt;= 3, so pastItems becomes 4, and 4 &lt;= 6 gives
	/// the second group. Index 8 passes every group, so the method returns null.
	/// </summary>
	private OnlineMenuGroupModel GetFirstGroupAt(int index)
	{
		var pastItems = 0;

		foreach (var group in ProductsGroups)
		{
			if (index <= pastItems + group.Count)
			{
				return group;
			}

			pastItems += group.Count + 1;
		}

		return null;
	}
}
