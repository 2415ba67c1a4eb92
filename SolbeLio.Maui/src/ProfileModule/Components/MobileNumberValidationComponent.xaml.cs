/*
 * Shows and hides a verification-code entry under a mobile-number entry by watching the
 * MobileNumberValidator bound to this component. When the validator's code-sent flag turns true,
 * the entry grows to its measured height and fades in; when it turns false, it shrinks to zero and
 * fades out. When the number is validated, the entry is hidden first and the number entry is then
 * locked; when validation turns false, it is unlocked. Subscriptions and animations are gathered
 * in one CompositeDisposable that Dispose releases.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using ApiService.DTO.LoyaltyApp;
using NORRATEC.Mvvm.Maui.Extensions;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Validators;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.CoreModule.Extensions;
using LayoutOptions = Microsoft.Maui.Controls.LayoutOptions;

namespace SolbeLio.Maui.ProfileModule.Components;

[XamlCompilation(XamlCompilationOptions.Compile)]
public sealed partial class MobileNumberValidationComponent : IDisposable
{
    #region SourcedProperties

    /// <summary>
    /// Each non-null validator that is assigned adds its own subscriptions to _disposable, and all
    /// of them are released together on Dispose.
    /// </summary>
    public static readonly BindableProperty MobileNumberValidatorProperty = BindablePropertyExtensions.CreateBindableProperty<
        MobileNumberValidationComponent, MobileNumberValidator>(nameof(MobileNumberValidator), null,
        propertyChanged: tuple => tuple.Item1.OnMobileNumberValidatorChanged(tuple.Item3));

    /// <summary>
    /// Passed as the length of both the show and the hide animation.
    /// </summary>
    public static readonly BindableProperty VerificationCodeAnimationLengthProperty = BindablePropertyExtensions.CreateBindableProperty<
        MobileNumberValidationComponent, uint>(nameof(VerificationCodeAnimationLength));

    public static readonly BindableProperty VerificationCodeAnimationEasingProperty = BindablePropertyExtensions.CreateBindableProperty<
        MobileNumberValidationComponent, Easing>(nameof(VerificationCodeAnimationEasing));

    /// <summary>
    /// Defaults to the shared mobile-number placeholder text resource.
    /// </summary>
    public static readonly BindableProperty PlaceholderProperty = BindablePropertyExtensions.CreateBindableProperty<
        MobileNumberValidationComponent, string>(nameof(Placeholder), SolbeLio.CoreModule.Resources.TextResources.MobileNumberPlaceholderEntryText);

    #endregion

    #region Properties

    public MobileNumberValidator? MobileNumberValidator
    {
        get => (MobileNumberValidator?)GetValue(MobileNumberValidatorProperty);
        set => SetValue(MobileNumberValidatorProperty, value);
    }
    
    public uint VerificationCodeAnimationLength
    {
        get => (uint)GetValue(VerificationCodeAnimationLengthProperty);
        set => SetValue(VerificationCodeAnimationLengthProperty, value);
    }
    
    public Easing? VerificationCodeAnimationEasing
    {
        get => (Easing?)GetValue(VerificationCodeAnimationEasingProperty);
        set => SetValue(VerificationCodeAnimationEasingProperty, value);
    }
    
    public string Placeholder
    {
        get => (string)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }

    #endregion
    
    /// <summary>
    /// Show and hide use this same name, so committing either one on this component replaces any
    /// run of the other that is still going.
    /// </summary>
    private const string VerificationCodeEntryAnimationName = "VerificationCodeEntryAnimation";

    private readonly CompositeDisposable _disposable;
    private readonly MITAREL.Core.Abstractions.Interfaces.IMitarelDispatcher _dispatcher;
    private bool _isDisposed;

    public MobileNumberValidationComponent()
    {
        InitializeComponent();

        _disposable = [];
        // Subscription callbacks go through this dispatcher so that all changes to the entries
        // happen on the main thread.
        _dispatcher = MITAREL.Core.Abstractions.MitarelCoreStatics.Dispatcher;
    }
    
    private void OnMobileNumberValidatorChanged(MobileNumberValidator? mobileNumberValidator)
    {
        // A null validator subscribes nothing and leaves the current entry state as it is.
        if (mobileNumberValidator is null) return;

        // Each change notification is turned into the flag's current value, and
        // DistinctUntilChanged drops repeats, so two notifications that both read true start the
        // show animation only once.
        mobileNumberValidator.GetPropertyChangedObservable(nameof(SolbeLio.CoreModule.Validators.MobileNumberValidator.MobileNumberVerificationCodeSent))
            .Select(_ => mobileNumberValidator.MobileNumberVerificationCodeSent)
            .DistinctUntilChanged()
            .Subscribe(isSend => _dispatcher.BeginInvokeOnMainThread(() => OnSignUpMobileNumberVerificationCodeSendChanged(isSend)))
            .DisposeWith(_disposable);

        // A valid number hides the code entry and locks the number entry only in the finished
        // callback, which runs even if the hide was cancelled. An invalid number unlocks it at
        // once and leaves the code entry alone.
        mobileNumberValidator.IsMobileNumberValidatedChanged
            .Subscribe(isValid => _dispatcher.BeginInvokeOnMainThread(() =>
            {
                if (isValid)
                {
                    Action finishedAction = () => ContentMobileNumberEntry.IsLocked = true;
                    
                    HideMobileNumberValidationEntry(finishedAction);
                }
                else
                {
                    ContentMobileNumberEntry.IsLocked = false;
                }
            }))
            .DisposeWith(_disposable);
    }
    
    private void OnSignUpMobileNumberVerificationCodeSendChanged(bool signUpMobileNumberVerificationCodeSendChanged)
    {
        if (signUpMobileNumberVerificationCodeSendChanged)
        {
            // The entry is made visible before it is measured, so it takes part in layout.
            VerificationCodeEntry.IsVisible = true;
            
            // Measuring with unbounded constraints gives the height the entry wants at its natural
            // size.
            var wantedContentHeight = VerificationCodeEntry.Measure(double.MaxValue, double.MaxValue).Height;

            var animation = new Animation();
            animation.Add(0, 1, new Animation(v => VerificationCodeEntry.HeightRequest = v, VerificationCodeEntry.HeightRequest, wantedContentHeight));
            // The fade starts at 60% of the run, so with a length of 500 the opacity begins rising
            // at 300 ms while the height has already been growing.
            animation.Add(0.6, 1, new Animation(v => VerificationCodeEntry.Opacity = v, VerificationCodeEntry.Opacity, 1));
            animation.DisposeWith(_disposable).Commit(this, VerificationCodeEntryAnimationName, length: VerificationCodeAnimationLength, easing: VerificationCodeAnimationEasing, finished: (_, wasCancelled) =>
            {
                if (!wasCancelled)
                {
                    // -1 clears the fixed height, so after the animation the entry sizes itself
                    // again instead of staying at the measured value.
                    VerificationCodeEntry.HeightRequest = -1;
                }
            });
        }
        else
        {
            HideMobileNumberValidationEntry();
        }
    }

    private void HideMobileNumberValidationEntry(Action? finishedAction = null)
    {
        var animation = new Animation();
        // This starts from the laid-out Height rather than HeightRequest, because a finished show
        // leaves HeightRequest at -1. The opacity is gone within the first 40% of the run.
        animation.Add(0, 1, new Animation(v => VerificationCodeEntry.HeightRequest = v, VerificationCodeEntry.Height, 0));
        animation.Add(0, 0.4, new Animation(v => VerificationCodeEntry.Opacity = v, VerificationCodeEntry.Opacity, 0));
        // The same animation name is used in both directions, so committing one replaces any run
        // still going on this component. A cancelled run leaves the entry visible for the show
        // that replaced it; the finished action runs either way.
        animation.DisposeWith(_disposable).Commit(this, VerificationCodeEntryAnimationName, length: VerificationCodeAnimationLength, easing: VerificationCodeAnimationEasing, finished: (_, wasCancelled) =>
        {
            if (!wasCancelled)
            {
                VerificationCodeEntry.IsVisible = false;
            }
            
            finishedAction?.Invoke();
        });
    }

    private void Dispose(bool disposing)
    {
        // Repeated calls do nothing after the first.
        if (_isDisposed) return;

        if (disposing)
        {
            _disposable.Dispose();

            // Replaces the country list with a new empty one, so the entry no longer refers to the
            // earlier collection.
            ContentMobileNumberEntry.CountryAssignments = new ConcurrentObservableList<LoyaltyAppCountryAssignmentModel>();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        // Always disposes the managed resources, with disposing set to true.
        Dispose(true);
    }
}
