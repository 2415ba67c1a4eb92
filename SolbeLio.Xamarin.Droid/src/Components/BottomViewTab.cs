/*
 * Builds one cell of a custom bottom tab bar, holding an icon, a title below it and an optional
 * badge. The badge sits just right of the cell's center. The constructor creates the child views
 * before Initialize attaches them and sets their layout rules. UpdateIsSelectedAsync swaps the
 * icon and applies the selected or unselected text style. Each icon drawable is loaded on first
 * use and then reused. Tabs built from an action tab also carry a command, which ExecuteCommand
 * runs with the tab itself as the parameter.
 */
namespace SolbeLio.Xamarin.Droid.Components
{
	using System.Windows.Input;
	using Android.Content;
	using Android.Graphics.Drawables;
	using Android.Views;
	using Android.Widget;
	using System.Threading;
	using System.Threading.Tasks;
	using global::Xamarin.Forms.Platform.Android;
	using SolbeLio.Xamarin.Forms.CoreModule.Components.ShellTabBar;
	using SolbeLio.Xamarin.Forms.CoreModule.Components.ShellTabBar.Abstract;
	using static SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles;
    using SolbeLio.Xamarin.Droid.Extensions;
    using SolbeLio.Xamarin.Droid.Helpers;
	using Font = global::Xamarin.Forms.Font;
	using ImageSource = global::Xamarin.Forms.ImageSource;

	public class BottomViewTab : RelativeLayout
	{
		private readonly ICommand _command;

		/// <summary>
		/// A zero-size view centered in the cell that anchors the badge just right of the middle.
		/// </summary>
		private readonly View _centerGuide;

		private readonly ImageSource _selectedIcon;

		private readonly ImageSource _unselectedIcon;

		private readonly ImageView _iconView;

		private readonly TextView _textView;

		private readonly ISolbeLioShellTabItem _tabItem;

		/// <summary>
		/// Starts null so the first UpdateIsSelectedAsync call always applies its state, whether
		/// true or false.
		/// </summary>
		private bool? _isSelected;

		private bool _disposed;

		private Drawable? _selectedDrawable;

		private Drawable? _unselectedDrawable;

		/// <summary>
		/// Only tabs built from a SolbeLioShellActionTab have a command.
		/// </summary>
		public bool IsActionTab => _command is not null;

		/// <summary>
		/// Null unless the tab item reports HasBadge, so callers must check before using it.
		/// </summary>
		public Badge Badge { get; }

		public BottomViewTab(Context context, ISolbeLioShellTabItem tabItem) : base(context)
		{
			_tabItem = tabItem;

			_selectedIcon = tabItem.SelectedIcon;
			_unselectedIcon = tabItem.Icon;

			if (tabItem is SolbeLioShellActionTab actionTab)
			{
				_command = actionTab.Command;
			}

			_iconView = new ImageView(Context) { Id = GenerateViewId() };
			_textView = new TextView(Context) { Text = tabItem.Title, Id = GenerateViewId() };

			if (tabItem.HasBadge)
			{
				Badge = new Badge(Context);
			}

			_centerGuide = new View(Context) { Id = GenerateViewId() };

			Initialize();
		}

		public void ExecuteCommand()
		{
			_command?.Execute(this);
		}

		public async Task UpdateIsSelectedAsync(bool isSelected)
		{
			// Skips all work when the state has not changed.
			if (isSelected == _isSelected)
			{
				return;
			}

			_isSelected = isSelected;

			await UpdateIconAsync(isSelected);

			var textStyle = isSelected
				? TabBarSelectedTextStyle
				: TabBarUnselectedTextStyle;
			
			_textView.SetAllCaps(textStyle.IsAllCaps);
			_textView.TextSize = (float)textStyle.FontSize;
			_textView.SetTextColor(textStyle.FontColor.ToAndroid());
			_textView.Typeface = Font.OfSize(textStyle.FontFamily, textStyle.FontSize).ToTypeface();
		}

		private async Task UpdateIconAsync(bool isSelected)
		{
			if (isSelected)
			{
				// Loaded on first selection and cached; an unsupported image source type makes the
				// load throw.
				_selectedDrawable ??= await _selectedIcon.ToDrawableAsync(Context, CancellationToken.None);
			}
			else
			{
				_unselectedDrawable ??= await _unselectedIcon.ToDrawableAsync(Context, CancellationToken.None);
			}

			_iconView.SetImageDrawable(isSelected ? _selectedDrawable : _unselectedDrawable);
		}

		private void Initialize()
		{
			// Zero width with weight 1 makes the tabs in a horizontal LinearLayout share the width
			// equally.
			LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1f);

			RelativeLayout.LayoutParams layoutParams = new(0, 0);
			layoutParams.AddRule(LayoutRules.CenterInParent);

			_centerGuide.LayoutParameters = layoutParams;

			AddView(_iconView);
			AddView(_centerGuide);
			AddView(_textView);

			if (_tabItem.HasBadge)
			{
				// A 27 by 17 dp badge, which is 54 by 34 px at density 2.
				RelativeLayout.LayoutParams badgeLayoutParams = new(27d.DpToPx(), 17d.DpToPx());
				badgeLayoutParams.AddRule(LayoutRules.RightOf, _centerGuide.Id);

				badgeLayoutParams.SetMargins(0, 4d.DpToPx(), 10d.DpToPx(), 0);

				Badge.LayoutParameters = badgeLayoutParams;

				AddView(Badge);
			}

			RelativeLayout.LayoutParams iconLayoutParams = new(24d.DpToPx(), 24d.DpToPx());
			iconLayoutParams.AddRule(LayoutRules.CenterHorizontal);
			iconLayoutParams.SetMargins(0, 8d.DpToPx(), 0, 0);

			_iconView.LayoutParameters = iconLayoutParams;

			// The text fills the cell's height and is centered by gravity in the space left below
			// its 25 dp top margin.
			RelativeLayout.LayoutParams textLayoutParams = new(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
			textLayoutParams.AddRule(LayoutRules.CenterHorizontal);
			textLayoutParams.SetMargins(0, 25d.DpToPx(), 0, 0);

			_textView.LayoutParameters = textLayoutParams;
			_textView.Gravity = GravityFlags.Center;
		}

		protected override void Dispose(bool disposing)
		{
			// Makes repeated Dispose calls harmless.
			if (_disposed)
			{
				return;
			}

			_disposed = true;

			// Child views and cached drawables are released only on an explicit Dispose, not from
			// a finalizer.
			if (disposing)
			{
				_textView.Dispose();

				_iconView.Dispose();

				_centerGuide.Dispose();

				_selectedDrawable?.Dispose();

				_unselectedDrawable?.Dispose();

				Badge?.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
