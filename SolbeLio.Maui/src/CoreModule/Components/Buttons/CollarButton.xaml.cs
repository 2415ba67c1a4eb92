/*
 * Provides a button view whose text, command, command parameter, loading state and extra bottom
 * padding are bindable properties. Setting IsLoading cross-fades the content label and the loader
 * in a two-phase opacity animation. Setting AdditionalBottomPadding adds to the bottom of the main
 * content's padding, measured from the padding it had at the first change. Each animation it
 * creates is kept in a composite disposable that Dispose releases.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using System.Reactive.Disposables;
using System.Windows.Input;
using SolbeLio.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

public sealed partial class CollarButton : ContentView, IDisposable
{
	private const string LoadingStateChangedAnimationName = "LoadingStateChangedAnimation";
	/// <summary>
	/// Length in milliseconds given to Commit; each fade phase takes half of it, so 100 ms.
	/// </summary>
	private const uint LoadingStateChangedAnimationDuration = 200;
	
	public static readonly BindableProperty TextProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButton, string>(
		propertyExpression: static (view) => view.Text,
		defaultValue: string.Empty);
	
	public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButton, ICommand>(
		propertyExpression: static (view) => view.Command);
	
	public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButton, object>(
		propertyExpression: static (view) => view.CommandParameter);
	
	public static readonly BindableProperty IsLoadingProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButton, bool>(
		propertyExpression: static (view) => view.IsLoading,
		defaultValue: false,
		propertyChanged: (static (tuple) => tuple.Item1.OnIsLoadingChanged(tuple.Item3)));
	
	public static readonly BindableProperty AdditionalBottomPaddingProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButton, double>(
		propertyExpression: static (view) => view.AdditionalBottomPadding,
		defaultValue: 0.0,
		propertyChanged: ((tuple) => tuple.Item1.OnAdditionalBottomPaddingChanged(tuple.Item3)));
	
	/// <summary>
	/// Holds every animation built in OnIsLoadingChanged so that Dispose can release them together.
	/// </summary>
	private readonly CompositeDisposable _disposable;
	
	/// <summary>
	/// Null until the first AdditionalBottomPadding change, then the base for every later change.
	/// </summary>
	private Thickness? _defaultMainContentPadding;
	/// <summary>
	/// Makes Dispose a no-op after the first call.
	/// </summary>
	private bool _isDisposed;

	public string? Text
	{
		get => (string?) GetValue(TextProperty); 
		set => SetValue(TextProperty, value);
	}
	
	public ICommand? Command
	{
		get => (ICommand?) GetValue(CommandProperty); 
		set => SetValue(CommandProperty, value);
	}
	
	public object? CommandParameter
	{
		get => GetValue(CommandParameterProperty); 
		set => SetValue(CommandParameterProperty, value);
	}
	
	public bool IsLoading
	{
		get => (bool) GetValue(IsLoadingProperty); 
		set => SetValue(IsLoadingProperty, value);
	}
	
	public double AdditionalBottomPadding
	{
		get => (double) GetValue(AdditionalBottomPaddingProperty); 
		set => SetValue(AdditionalBottomPaddingProperty, value);
	}
	
	public CollarButton()
	{
		InitializeComponent();
		_disposable = new CompositeDisposable();
	}

	private void OnIsLoadingChanged(bool isLoading)
	{
		if (isLoading)
		{
			// The first half fades the label out and the second half fades the loader in. Each
			// fade starts from the control's current opacity, so toggling in the middle of a fade
			// continues from where it is instead of jumping.
			new Animation()
			{
				{ 0.0, 0.5, new Animation((double v) => ContentLabel.Opacity = v, ContentLabel.Opacity, 0.0) },
				{ 0.5, 1.0, new Animation((double v) => Loader.Opacity = v, Loader.Opacity, 1.0) },
			}
			.DisposeWith(_disposable)
			.Commit(
				owner: this,
				name: LoadingStateChangedAnimationName,
				length: LoadingStateChangedAnimationDuration);
		}
		else
		{
			// Reverse order: the loader fades out first, then the label fades back in.
			new Animation()
			{
				{ 0.0, 0.5, new Animation((double v) => Loader.Opacity = v, Loader.Opacity, 0.0) },
				{ 0.5, 1.0, new Animation((double v) => ContentLabel.Opacity = v, ContentLabel.Opacity, 1.0) },
			}
			.DisposeWith(_disposable)
			.Commit(
				owner: this,
				name: LoadingStateChangedAnimationName,
				length: LoadingStateChangedAnimationDuration);
		}
	}
    
    private void OnAdditionalBottomPaddingChanged(double additionalBottomPadding)
    {
        // Cached only once, so later values add to the original padding instead of stacking on an
        // already enlarged one.
        _defaultMainContentPadding ??= MainContent.Padding;

        // Zero restores the cached padding exactly.
        if (additionalBottomPadding == 0.0)
        {
            MainContent.Padding = _defaultMainContentPadding.Value;
        }
        else
        {
	        // Only the bottom edge changes. For example, a cached bottom of 12 with 20 extra gives
	        // 32, and a later value of 8 gives 20, not 40.
	        MainContent.Padding = new Thickness(
		        left: _defaultMainContentPadding.Value.Left,
		        top: _defaultMainContentPadding.Value.Top,
		        right: _defaultMainContentPadding.Value.Right, 
		        bottom: _defaultMainContentPadding.Value.Bottom + additionalBottomPadding);
        }
    }
    
    /// <summary>
    /// The animations are released only when disposing is true; the flag is set either way.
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
	
	public void Dispose()
	{
		Dispose(disposing: true);
	}
}
