/*
 * Base for popup pages that slide with a cubic-out move animation and keep a focused text entry
 * clear of the keyboard. The constructor reads the safe-area insets once and installs one
 * CustomMoveAnimation, whose durations are later sized from the content's share of the main page
 * height. When the keyboard appears the bottom element's padding is zeroed, and when it hides the
 * safe area is restored. After either event the overlappable container is moved so the focused
 * entry's bottom sits 10 units above the overlapping element.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Interfaces.Xamarin;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Xamarin.Abstractions;
using NORRATEC.Mvvm.Xamarin.Implementations;
using Rg.Plugins.Popup.Animations.Base;
using Rg.Plugins.Popup.Interfaces.Animations;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Extensions;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.BaseObjects
{
    /// <summary>
    /// Abstract class <see cref="SolbeLioPopupBase{TViewModel,T}"/>.
    /// </summary>
    /// <typeparam name="TViewModel">View model type.</typeparam>
    /// <typeparam name="T">Type of close parameter.</typeparam>
    public abstract partial class SolbeLioPopupBase<TViewModel, T> : NorratecPopupPageBase<TViewModel, T>, IKeyboardVisibility
        where TViewModel : ViewModelBase, INorratecCommonPopupViewModel
    {
        /// <summary>
        /// Kept so UpdateAnimationDuration can change the durations on the same object that is
        /// assigned to Animation.
        /// </summary>
        private readonly CustomMoveAnimation _animation;

        protected readonly IDeviceSpecificServiceXamarin _deviceSpecificService;
        protected readonly Thickness _safeArea;
        private IEnumerable<Entry> _contentEntries;
        private Entry _focusedEntry;
        /// <summary>
        /// Set while AdjustOverlappingAsync runs; a call arriving meanwhile returns without doing
        /// anything.
        /// </summary>
        private bool _isAdjusting;

        /// <summary>
        ///    Animation's duration.
        /// </summary>
        public uint AnimationDuration { get; set; }

        /// <summary>
        ///     All elements on top (eg Header) <see cref="Layout"/>.
        /// </summary>
        protected virtual Layout TopElementToApplySafeArea { get; }

        /// <summary>
        ///     All elements on bottom (eg Footer) <see cref="Layout"/>.
        /// </summary>
        protected virtual Layout BottomElementToApplySafeArea { get; }

        /// <summary>
        ///     Element which will be potentially overlapped with keyboard <see cref="VisualElement"/>.
        /// </summary>
        protected virtual VisualElement OverlappingElement { get; }

        /// <summary>
        ///     Content which will be moved up to avoid overlap <see cref="Layout"/>.
        /// </summary>
        protected virtual Layout OverlappableContainer { get; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="SolbeLioPopupBase{TViewModel,T}"/> class.
        /// </summary>
        /// <param name="viewModel">View model.</param>
        /// <param name="deviceSpecificService">Device specific service interface.</param>
        protected SolbeLioPopupBase(TViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel)
        {
            _deviceSpecificService = deviceSpecificService;
            _animation = new CustomMoveAnimation
            {
                DurationIn = 300,
                DurationOut = 300,
                EasingIn = Easing.CubicOut,
                EasingOut = Easing.CubicOut
            };

            Animation = _animation;
            _safeArea = _deviceSpecificService.GetSafeAreaInsets();
        }

        public void OnDidKeyboardAppeared()
        {
            SetBottomPaddingToBottomElement(0);
            // Started without awaiting, so this handler returns before the container finishes
            // moving.
            AsyncHelper.FireTaskAndForget(AdjustOverlappingAsync);
        }

        public void OnDidKeyboardDisappeared()
        {
            TurnBottomElementSafeAreaOn();
            AsyncHelper.FireTaskAndForget(AdjustOverlappingAsync);
        }

        protected override void OnDisappearingAnimationBegin()
        {
            // Recomputed before the base call, from the content height at the moment the popup
            // starts closing.
            UpdateAnimationDuration();

            base.OnDisappearingAnimationBegin();

            // Detaches the focus handlers so entries stop updating _focusedEntry; skipped when
            // _contentEntries is null.
            if (_contentEntries != null)
            {
                foreach (var entry in _contentEntries)
                {
                    entry.Focused -= OnEntryFocused;
                    entry.Unfocused -= OnEntryUnfocused;
                }
            }
        }

        private void UpdateAnimationDuration()
        {
            // Zero means automatic: the content's share of the main page height picks the
            // duration, so 500 of 1000 gives 0.5 and 330 ms; exactly 0.60 still gives 330 because
            // the tests are strict.
            var animationDuration = AnimationDuration != 0
                ? AnimationDuration
                : (Content.Height / Application.Current.MainPage.Height) switch
                {
                    > 0.60 => 400u,
                    > 0.40 => 330u,
                    _ => 200u
                };

            _animation.DurationIn = _animation.DurationOut = animationDuration;
        }

        private void OnEntryFocused(object sender, FocusEventArgs e)
        {
            // Remembers the entry that gained focus, which AdjustOverlappingAsync measures
            // against.
            _focusedEntry = (Entry)sender;
        }

        private void OnEntryUnfocused(object sender, FocusEventArgs e)
        {
            // Cleared on unfocus, so the next adjustment moves the container back to its resting
            // place.
            _focusedEntry = null;
        }

        private async Task AdjustOverlappingAsync()
        {
            // Does nothing when no container is provided.
            if (OverlappableContainer != null && !_isAdjusting)
            {
                _isAdjusting = true;

                // With no focused entry the container returns to its original position.
                if (_focusedEntry is null)
                {
                    await OverlappableContainer.TranslateTo(0, 0);
                    _isAdjusting = false;
                    return;
                }

                var focusedEntryLocation = _focusedEntry.GetScreenCoordinates();
                var overlappedElementLocation = OverlappingElement.GetScreenCoordinates();

                // How far the entry's bottom, plus a 10-unit margin, reaches past the top of the
                // overlapping element. An entry at Y 500 that is 40 tall, with the element at Y
                // 520, gives 30, so the container moves up 30. An entry at Y 400 gives -70, so the
                // container is reset.
                var offset = (focusedEntryLocation!.Y + _focusedEntry.Height) - overlappedElementLocation!.Y + 10;
                if (offset > 0)
                {
                    await OverlappableContainer.TranslateTo(0, -offset);
                }
                else
                {
                    await OverlappableContainer.TranslateTo(0, 0);
                }

                _isAdjusting = false;
            }
        }

        /// <summary>
        /// Walks the element tree depth first and collects Entry controls; an Entry's own children
        /// are not searched, and empty input yields an empty list.
        /// </summary>
        private static IEnumerable<Entry> GetPageEntryControls(IEnumerable<Element> elementsToScan)
        {
            var list = new List<Entry>();

            foreach (var child in elementsToScan)
            {
                if (child is Entry entry)
                {
                    list.Add(entry);
                }
                else
                {
                    list.AddRange(GetPageEntryControls(child.LogicalChildren));
                }
            }

            return list;
        }

        private void SetBottomPaddingToBottomElement(double bottomPadding)
        {
            // Collar buttons take the value as AdditionalBottomPadding, any other layout gets only
            // its bottom padding replaced, and a null element is left alone.
            switch (BottomElementToApplySafeArea)
            {
                case CollarButton collarButton:
                    collarButton.AdditionalBottomPadding = bottomPadding;
                    break;
                case CollarButtonWithPriceInfo collarButtonWithPriceInfo:
                    collarButtonWithPriceInfo.AdditionalBottomPadding = bottomPadding;
                    break;
                case not null:
                    BottomElementToApplySafeArea!.Padding = new Thickness(
                        BottomElementToApplySafeArea.Padding.Left,
                        BottomElementToApplySafeArea.Padding.Top,
                        BottomElementToApplySafeArea.Padding.Right,
                        bottomPadding);
                    break;
            }
        }
    }
}
