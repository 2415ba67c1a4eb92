/*
 * Shows a new-password area with a collapsible list of rules and a "valid" indicator, and animates
 * between three looks as the bound PasswordValidator changes. After load, the natural heights of
 * the rules layout and the indicator are recorded and both are collapsed to zero, then the
 * validator's Value, IsValid and Rules streams are subscribed. Value and validity changes are sent
 * to the main thread, where one of three animations is committed: hide everything, show the rules,
 * or show the valid indicator. Each animation builder also writes PasswordValidationState.
 * Validator subscriptions are held in two disposables, so replacing the validator drops only its
 * own subscriptions.
 */
using System;
using Microsoft.Maui.Controls;
using SolbeLio.Maui.CoreModule.Components;
using MITAREL.Core.Abstractions;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Validators;
using System.Reactive.Disposables;
using System.Reactive.Concurrency;
using MITAREL.Core.Extensions;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using NORRATEC.Mvvm.Maui.Extensions;
using System.Reactive.Linq;
using System.Threading;
using SolbeLio.CoreModule.Validators.Rules.StringRules;
using NORRATEC.Mvvm.Maui.Behaviors;
using SolbeLio.CoreModule.Enums;

namespace SolbeLio.Maui.ProfileModule.Components
{
    public partial class NewPasswordComponent : ContentView
    {
        /// <summary>
        /// Every animation is committed on this view under this one name, so a newly committed
        /// animation takes over from one still running instead of both driving the same heights.
        /// </summary>
        private const string PasswordRulesAnimationName = "PasswordRulesAnimation";

        /// <summary>
        /// Holds every subscription made by this view and is handed to DisposeOnUnloadBehavior
        /// together with SubscribeToObservables.
        /// </summary>
        private readonly CompositeDisposable _disposable;
        /// <summary>
        /// Holds only the current validator's subscriptions and is cleared whenever the validator
        /// is replaced; each of those subscriptions is also added to _disposable.
        /// </summary>
        private readonly CompositeDisposable _passwordValidatorDisposable;
        private readonly IMitarelDispatcher _dispatcher;

        /// <summary>
        /// The change callback passes the tuple's third item to OnPasswordValidatorChanged, which
        /// resubscribes to the new validator.
        /// </summary>
        public static readonly BindableProperty PasswordValidatorProperty =
            BindablePropertyExtensions.CreateBindableProperty<NewPasswordComponent, PasswordValidator>(
                    nameof(PasswordValidator),
                    null,
                    BindingMode.OneWay,
                    null,
                    tuple => tuple.Item1.OnPasswordValidatorChanged(tuple.Item3));

        /// <summary>
        /// Two-way, so the bound source sees the state written by the animation builders:
        /// Validating while rules are hidden or shown, Success when the password is valid.
        /// </summary>
        public static readonly BindableProperty PasswordValidationStateProperty =
            BindablePropertyExtensions.CreateTwoWayBindableProperty<NewPasswordComponent, ValidationState>(
                nameof(PasswordValidationState),
                default(ValidationState));

        public static readonly BindableProperty EntryPlaceholderProperty =
            BindablePropertyExtensions.CreateBindableProperty<NewPasswordComponent, string>(
                nameof(EntryPlaceholder),
                null,
                BindingMode.OneWay);

        /// <summary>
        /// Largest measured height of the rules layout, used as the target when the rules expand.
        /// </summary>
        private double _rulesStackLayoutHeight;
        /// <summary>
        /// First non-zero measured height of the indicator, used as the target height in the valid
        /// animation.
        /// </summary>
        private double _validPasswordIndicatorHeight;

        public PasswordValidator PasswordValidator
        {
            get => (PasswordValidator)GetValue(PasswordValidatorProperty);
            set => SetValue(PasswordValidatorProperty, value);
        }

        public ValidationState PasswordValidationState
        {
            get => (ValidationState)GetValue(PasswordValidationStateProperty);
            set => SetValue(PasswordValidationStateProperty, value);
        }

        public string EntryPlaceholder
        {
            get => (string)GetValue(EntryPlaceholderProperty);
            set => SetValue(EntryPlaceholderProperty, value);
        }

        public NewPasswordComponent()
        {
            InitializeComponent();
            _disposable = new CompositeDisposable();
            _passwordValidatorDisposable = new CompositeDisposable();
            _dispatcher = MitarelCoreStatics.Dispatcher;

            // The behavior receives SubscribeToObservables, so subscriptions are built from it
            // rather than here in the constructor.
            Content.Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
        }

        private void SubscribeToObservables()
        {
            // Keeps the largest height seen: each time the layout measures taller than recorded,
            // the height is stored and the layout is forced back to zero. For example, rules
            // measuring 120 store 120 and stay collapsed until the show animation grows them to
            // 120.
            RulesStackLayout.GetSizeChangedObservable()
                .Where(size => size.Height > _rulesStackLayoutHeight)
                .Subscribe(size =>
                {
                    _rulesStackLayoutHeight = size.Height;
                    RulesStackLayout.HeightRequest = 0;
                })
                .DisposeWith(_disposable);

            // Only the first non-zero height is taken, so later changes made by the animations are
            // not recorded as the indicator's height.
            ValidPasswordIndicator.GetSizeChangedObservable()
                .Where(size => size.Height > 0)
                .Take(1)
                .Subscribe(size =>
                {
                    _validPasswordIndicatorHeight = size.Height;
                    ValidPasswordIndicator.HeightRequest = 0;
                })
                .DisposeWith(_disposable);

            // Subscribes to a validator that was already set before this view loaded.
            OnPasswordValidatorChanged(PasswordValidator);
        }

        private void OnPasswordValidatorChanged(PasswordValidator passwordValidator)
        {
            // Removes the previous validator's subscriptions first; a null validator leaves none
            // behind.
            _passwordValidatorDisposable.Clear();

            if (passwordValidator == null)
            {
                return;
            }

            // Reacts to Value changes only while the value is non-null and the password is still
            // invalid; the step to valid is handled by the IsValidChanged stream.
            passwordValidator
                .GetPropertyChangedObservable(nameof(passwordValidator.Value))
                .Select(_ => passwordValidator.Value)
                .DistinctUntilChanged()
                .Where(_ => passwordValidator.Value != null && !passwordValidator.IsValid)
                .Subscribe(password =>
                {
                    _dispatcher.BeginInvokeOnMainThread(() =>
                    {
                        OnPasswordChanged(password);
                    });
                })
                .DisposeWith(_disposable)
                .DisposeWith(_passwordValidatorDisposable);

            // Results are moved off to the default scheduler and then dispatched to the main
            // thread, because the animation code touches view properties.
            passwordValidator.IsValidChanged
                .ObserveOn(Scheduler.Default)
                .Subscribe(isValid =>
                {
                    _dispatcher.BeginInvokeOnMainThread(() =>
                    {
                        OnIsPasswordValidChanged(isValid);
                    });
                })
                .DisposeWith(_disposable)
                .DisposeWith(_passwordValidatorDisposable);

            // Any change to the rules collection rebinds it as the rules layout's items source on
            // the main thread.
            passwordValidator.Rules.CollectionChangedObservable
                .ObserveOn(Scheduler.Default)
                .Subscribe(_ =>
                {
                    MitarelCoreStatics.AsyncHelper.FireAndForget(() =>
                    {
                        BindableLayout.SetItemsSource(RulesStackLayout, passwordValidator.Rules);
                    }, CancellationToken.None, AsyncMode.MainThread);
                })
                .DisposeWith(_disposable)
                .DisposeWith(_passwordValidatorDisposable);
        }

        /// <summary>
        /// An empty password collapses everything, and any other invalid value expands the rules
        /// list.
        /// </summary>
        private void OnPasswordChanged(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                // Steps every 16 ms for 300 ms in total.
                GetHideAllRulesAnimation().Commit(this, PasswordRulesAnimationName, rate: 16, length: 300);
            }
            else
            {
                GetShowAllRulesAnimation().Commit(this, PasswordRulesAnimationName, rate: 16, length: 300);
            }
        }

        /// <summary>
        /// A valid password shows the indicator. Otherwise the result depends on the current value,
        /// as in OnPasswordChanged.
        /// </summary>
        private void OnIsPasswordValidChanged(bool isValid)
        {
            if (isValid)
            {
                GetShowPasswordValidAnimation().Commit(this, PasswordRulesAnimationName, rate: 16, length: 300);
            }
            else
            {
                if (string.IsNullOrEmpty(PasswordValidator.Value))
                {
                    GetHideAllRulesAnimation().Commit(this, PasswordRulesAnimationName, rate: 16, length: 300);
                }
                else
                {
                    GetShowAllRulesAnimation().Commit(this, PasswordRulesAnimationName, rate: 16, length: 300);
                }
            }
        }

        /// <summary>
        /// Both heights go to zero across the whole run, while both opacities fade to zero in the
        /// first 30 percent, so content vanishes before the space closes.
        /// </summary>
        private Animation GetHideAllRulesAnimation()
        {
            PasswordValidationState = ValidationState.Validating;

            Animation animation = new Animation();

            animation.Add(0, 1, new Animation(
                v => RulesStackLayout.HeightRequest = v,
                RulesStackLayout.HeightRequest,
                0));

            animation.Add(0, 1, new Animation(
                v => ValidPasswordIndicator.HeightRequest = v,
                ValidPasswordIndicator.HeightRequest,
                0));

            animation.Add(0, 0.3, new Animation(
                v => ValidPasswordIndicator.Opacity = v,
                ValidPasswordIndicator.Opacity,
                0));

            animation.Add(0, 0.3, new Animation(
                v => RulesStackLayout.Opacity = v,
                RulesStackLayout.Opacity,
                0));

            return animation;
        }

        /// <summary>
        /// Rules grow to the stored height and the indicator collapses. The indicator fades out in
        /// the first 30 percent and the rules fade in only in the last 30 percent, so the two are
        /// never both visible.
        /// </summary>
        private Animation GetShowAllRulesAnimation()
        {
            PasswordValidationState = ValidationState.Validating;

            Animation animation = new Animation();

            animation.Add(0, 1, new Animation(
                v => RulesStackLayout.HeightRequest = v,
                RulesStackLayout.HeightRequest,
                _rulesStackLayoutHeight));

            animation.Add(0, 1, new Animation(
                v => ValidPasswordIndicator.HeightRequest = v,
                ValidPasswordIndicator.HeightRequest,
                0));

            animation.Add(0, 0.3, new Animation(
                v => ValidPasswordIndicator.Opacity = v,
                ValidPasswordIndicator.Opacity,
                0));

            animation.Add(0.7, 1, new Animation(
                v => RulesStackLayout.Opacity = v,
                RulesStackLayout.Opacity,
                1));

            return animation;
        }

        /// <summary>
        /// Both heights move to the stored indicator height. The rules fade out in the first 30
        /// percent and the indicator fades in during the last 30 percent.
        /// </summary>
        private Animation GetShowPasswordValidAnimation()
        {
            PasswordValidationState = ValidationState.Success;

            Animation animation = new Animation();

            animation.Add(0, 1, new Animation(
                v => RulesStackLayout.HeightRequest = v,
                RulesStackLayout.HeightRequest,
                _validPasswordIndicatorHeight));

            animation.Add(0, 1, new Animation(
                v => ValidPasswordIndicator.HeightRequest = v,
                ValidPasswordIndicator.HeightRequest,
                _validPasswordIndicatorHeight));

            animation.Add(0, 0.3, new Animation(
                v => RulesStackLayout.Opacity = v,
                RulesStackLayout.Opacity,
                0));

            animation.Add(0.7, 1, new Animation(
                v => ValidPasswordIndicator.Opacity = v,
                ValidPasswordIndicator.Opacity,
                1));

            return animation;
        }
    }
}
