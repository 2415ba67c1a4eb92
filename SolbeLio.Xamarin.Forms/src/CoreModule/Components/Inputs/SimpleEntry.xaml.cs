/*
 * Animates the stroke color whenever the inner entry's focus changes. The constructor collects the
 * focus subscription into one disposable, which an unload behavior disposes.
 */
#region Using directives

using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using NORRATEC.Mvvm.Xamarin.Behaviors;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using NORRATEC.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
#endregion

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Inputs;

public partial class SimpleEntry
{
    private readonly CompositeDisposable _disposable;

    public SimpleEntry()
    {
        InitializeComponent();

        _contentEntry = ContentPlaceholderEntry;
        // This is created before SubscribeToObservables runs, because DisposeWith adds the
        // subscription to it.
        _disposable = new();

        SubscribeToObservables();
            
        Behaviors.Add(new DisposeOnUnloadBehavior(_disposable));
    }

    public void FocusEntry()
    {
        ContentPlaceholderEntry.FocusEntry();
    }

    private void SubscribeToObservables()
    {
        // IsEntryFocused is read after hopping to the default scheduler, so it gives the focus
        // state at that moment rather than at the change event.
        ContentPlaceholderEntry
            .GetPropertyChangedObservable(nameof(ContentPlaceholderEntry.IsEntryFocused))
            .ObserveOn(Scheduler.Default)
            .Select(_ => ContentPlaceholderEntry.IsEntryFocused)
            .Subscribe(OnEntryFocusChanged)
            .DisposeWith(_disposable);    
    }
    
    private void OnEntryFocusChanged(bool isEntryFocused)
    {
        // Both branches use the name "StrokeAnimation", so a newer 300 ms animation replaces one
        // that is still running.
        if(isEntryFocused)
            new Animation(Stroke.ColorToCallback(Styles.SimpleEntry.FocusedUnderlineColor), 0, 1)
                .Commit(this, "StrokeAnimation", length: 300);
        else
            new Animation(Stroke.ColorToCallback(Styles.SimpleEntry.UnfocusedUnderlineColor), 0, 1)
                .Commit(this, "StrokeAnimation", length: 300);
    }
}
