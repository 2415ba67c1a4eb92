/*
 * Wraps an entry-like inner view, held in _contentEntry, inside a Grid and forwards keyboard,
 * return type and max length to it, whether it is a MAUI Entry or another EntryBase, so wrappers
 * can nest. Text is a two-way bindable property whose changes run TextChangedCommand. When the
 * parent is set, the inner entry's Completed event is observed and focus moves on to NextElement.
 * A subclass needs to assign _contentEntry before the parent is set, or no completion subscription
 * is made; subscriptions are held in a CompositeDisposable that Dispose releases.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;

namespace SolbeLio.Maui.CoreModule.Components.BaseComponents;
public abstract class EntryBase : Grid, IDisposable
{
    private readonly CompositeDisposable _disposable = new();
    /// <summary>
    /// Every forwarding method dispatches on this view's type. For any type other than Entry or
    /// EntryBase, or null, the getters return null, default or 0 and the setters do nothing.
    /// </summary>
    protected View? _contentEntry;

    bool _isDisposed;

    /// <summary>
    /// Each change passes the third tuple item to OnTextChanged as the new text.
    /// </summary>
    public static readonly BindableProperty TextProperty =
        BindablePropertyExtensions.CreateTwoWayBindableProperty<EntryBase, string>(
           view => view.Text,
           string.Empty,
           null,
           tuple => tuple.Item1.OnTextChanged(tuple.Item3));

    public static readonly BindableProperty PlaceholderProperty =
        BindablePropertyExtensions.CreateBindableProperty<EntryBase, string>(
            view => view.Placeholder,
            string.Empty);

    public static readonly BindableProperty ReturnCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<EntryBase, ICommand>(
            view => view.ReturnCommand);

    public static readonly BindableProperty ReturnCommandParameterProperty =
        BindablePropertyExtensions.CreateBindableProperty<EntryBase, object>(
            view => view.ReturnCommandParameter);

    /// <summary>
    /// A bound value reaches the inner entry only through this change callback, because the
    /// MaxLength CLR property below does not go through this bindable property.
    /// </summary>
    public static readonly BindableProperty MaxLengthProperty =
        BindablePropertyExtensions.CreateBindableProperty<EntryBase, int>(
            view => view.MaxLength,
            0,
            propertyChanged: tuple => tuple.Item1.SetContentEntryMaxLength(tuple.Item3));

    public static readonly BindableProperty NextElementProperty =
        BindablePropertyExtensions.CreateBindableProperty<EntryBase, VisualElement>(
            view => view.NextElement);

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public string Placeholder
    {
        get => (string)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }

    public ICommand? ReturnCommand
    {
        get => (ICommand?)GetValue(ReturnCommandProperty);
        set => SetValue(ReturnCommandProperty, value);
    }

    public object? ReturnCommandParameter
    {
        get => GetValue(ReturnCommandParameterProperty);
        set => SetValue(ReturnCommandParameterProperty, value);
    }

    public Keyboard Keyboard
    {
        get => GetContentEntryKeyboard();
        set => SetContentEntryKeyboard(value);
    }

    public ReturnType ReturnType
    {
        get => GetContentEntryReturnType();
        set => SetContentEntryReturnType(value);
    }

    /// <summary>
    /// Reads and writes the inner entry directly, so a value set here is not stored in
    /// MaxLengthProperty. With no inner entry it reads 0 and a write is dropped.
    /// </summary>
    public int MaxLength
    {
        get => GetContentEntryMaxLength();
        set => SetContentEntryMaxLength(value);
    }

    public VisualElement? NextElement
    {
        get => (VisualElement?)GetValue(NextElementProperty);
        set => SetValue(NextElementProperty, value);
    }

    public RelayCommand<string>? TextChangedCommand { get; set; }

    protected override void OnParentSet()
    {
        base.OnParentSet();
        SubscribeToObservables();
    }

    /// <summary>
    /// NextElement is read at each completion, not once at subscription, so a later change of
    /// NextElement is honoured. When it is null the completion is ignored.
    /// </summary>
    private void SubscribeToObservables()
    {
        GetCompletedObservable()?
            .Select(_ => (VisualElement?)NextElement)
            .WhereNotNull()
            .Subscribe(FocusElement)
            .DisposeWith(_disposable);
    }

    public abstract void FocusEntry();

    public abstract void UnfocusEntry();

    /// <summary>
    /// Runs the command only when it exists and CanExecute returns true for the new text. Otherwise
    /// the change has no further effect here.
    /// </summary>
    protected virtual void OnTextChanged(string newValue)
    {
        if (TextChangedCommand?.CanExecute(newValue) is true)
        {
            TextChangedCommand.Execute(newValue);
        }
    }

    #region ContentEntry

    private Keyboard? GetContentEntryKeyboard() => _contentEntry switch
    {
        Entry entry => entry.Keyboard,
        EntryBase entry => entry.Keyboard,
        _ => null
    };

    /// <summary>
    /// For a nested EntryBase it recurses until it reaches an Entry. The Completed handler is
    /// attached on subscription and detached when that subscription is disposed.
    /// </summary>
    private IObservable<EventPattern<EventArgs>>? GetCompletedObservable() => _contentEntry switch
    {
        Entry entry => Observable
            .FromEventPattern<EventHandler, EventArgs>(ev => entry.Completed += ev, ev => entry.Completed -= ev),
        EntryBase entry => entry.GetCompletedObservable(),
        _ => null
    };

    /// <summary>
    /// An EntryBase target is focused through FocusEntry so the subclass can focus its inner
    /// control rather than the Grid itself.
    /// </summary>
    private static void FocusElement(VisualElement element)
    {
        if (element is EntryBase entry)
        {
            entry.FocusEntry();
        }
        else
        {
            element.Focus();
        }
    }

    private void SetContentEntryKeyboard(Keyboard keyboard)
    {
        switch (_contentEntry)
        {
            case EntryBase entry:
                entry.Keyboard = keyboard;
                break;
            case Entry entry:
                entry.Keyboard = keyboard;
                break;
            default:
                break;
        }
    }

    private ReturnType GetContentEntryReturnType() => _contentEntry switch
    {
        Entry entry => entry.ReturnType,
        EntryBase entry => entry.ReturnType,
        _ => default
    };

    private void SetContentEntryReturnType(ReturnType returnType)
    {
        switch (_contentEntry)
        {
            case EntryBase entry:
                entry.ReturnType = returnType;
                break;
            case Entry entry:
                entry.ReturnType = returnType;
                break;
            default:
                break;
        }
    }

    private int GetContentEntryMaxLength() => _contentEntry switch
    {
        Entry entry => entry.MaxLength,
        EntryBase entry => entry.MaxLength,
        _ => 0
    };

    private void SetContentEntryMaxLength(int maxLength)
    {
        switch (_contentEntry)
        {
            case EntryBase entry:
                entry.MaxLength = maxLength;
                break;
            case Entry entry:
                entry.MaxLength = maxLength;
                break;
            default:
                break;
        }
    }

    #endregion

    /// <summary>
    /// A second call returns at once. Clearing the command and the inner view makes the forwarding
    /// getters fall back to their defaults afterwards. Disposing the subscriptions detaches the
    /// Completed handlers.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            TextChangedCommand = null;
            _contentEntry = null;
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
