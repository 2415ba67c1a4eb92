/*
 * Builds the animations that switch an order summary popup's header between a cart layout and a
 * checkout layout. The public method takes the target state, makes that state's header visible,
 * and returns a composite Animation that it does not start. In the returned animation, one header
 * fades out during the first half and the other fades in during the second half, while the cart
 * header is resized and the cart buttons fade and slide. The cart header's height is cached on the
 * first call so that later Cart transitions can restore it.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.Maui.OrderingModule.Popups.OrderSummaryPopupComponents;

public sealed partial class OrderSummaryHeaderComponent : ContentView
{
    /// <summary>
    /// Cart header height taken on the first call to GetChangeViewAnimation; it stays null until
    /// then and is never updated afterwards.
    /// </summary>
    private double? _defaultCartViewHeaderHeight;

    public OrderSummaryHeaderComponent()
    {
        InitializeComponent();
    }

    public Animation GetChangeViewAnimation(OrderSummaryPopupState state)
    {
        // This is read before either branch, so the cached value is the cart header's size before
        // any Checkout transition has shrunk it.
        _defaultCartViewHeaderHeight ??= CartViewHeader.Height;
        switch (state)
        {
            case OrderSummaryPopupState.Cart:
                {
                    // The header is shown again first because the Checkout case hides it in a
                    // finished callback; without this, the height and opacity tweens below would
                    // run on an invisible view.
                    CartViewHeader.IsVisible = true;
                    var animation = new Animation();
                    animation.Add(
                        0,
                        0.5,
                        new Animation(
                            v => CheckoutViewHeader.Opacity = v,
                            CheckoutViewHeader.Opacity,
                            0)
                    );
                    // Grows the cart header from the checkout header's current height back to the
                    // cached default, which reverses the shrink done in the Checkout case.
                    animation.Add(
                        0.5,
                        1,
                        new Animation(
                            v => CartViewHeader.HeightRequest = v,
                            CheckoutViewHeader.Height,
                            _defaultCartViewHeaderHeight.Value)
                    );
                    // The checkout header is hidden only when this second-half child finishes,
                    // after its opacity already reached 0 in the first half.
                    animation.Add(
                        0.5,
                        1,
                        new Animation(
                            v => CartViewHeader.Opacity = v,
                            CartViewHeader.Opacity,
                            1,
                            finished: () => CheckoutViewHeader.IsVisible = false)
                    );
                    animation.Add(
                        0.5,
                        1,
                        new Animation(
                            v => CartButtons.Opacity = v,
                            CartButtons.Opacity,
                            1,
                            Easing.SinOut)
                    );
                    // Slides the buttons back to their resting X of 0 from the -50 offset set by
                    // the Checkout case.
                    animation.Add(
                        0.5,
                        1,
                        new Animation(
                            v => CartButtons.TranslationX = v,
                            CartButtons.TranslationX,
                            0,
                            Easing.SinOut)
                    );

                    return animation;
                }

            case OrderSummaryPopupState.Checkout:
                {
                    CheckoutViewHeader.IsVisible = true;
                    var animation = new Animation();
                    animation.Add(
                        0.0,
                        0.5,
                        new Animation(
                            v => CartViewHeader.Opacity = v,
                            CartViewHeader.Opacity,
                            0)
                    );
                    // Shrinks the cart header to the checkout header's height during the first
                    // half, so the swap happens at a common size. Once the shrink completes, the
                    // cart header is hidden.
                    animation.Add(
                        0.0,
                        0.5,
                        new Animation(
                            v => CartViewHeader.HeightRequest = v,
                            CartViewHeader.Height,
                            GetCheckoutViewHeaderHeight(),
                            finished: () => CartViewHeader.IsVisible = false)
                    );
                    animation.Add(
                        0.0,
                        0.5,
                        new Animation(
                            v => CartButtons.Opacity = v,
                            CartButtons.Opacity,
                            0,
                            Easing.SinOut)
                    );
                    animation.Add(
                        0.0,
                        0.5,
                        new Animation(
                            v => CartButtons.TranslationX = v,
                            CartButtons.TranslationX,
                            -50,
                            Easing.SinOut)
                    );
                    animation.Add(
                        0.5,
                        1,
                        new Animation(
                            v => CheckoutViewHeader.Opacity = v,
                            CheckoutViewHeader.Opacity,
                            1)
                    );

                    return animation;
                }

            default:
                // Only Cart and Checkout are handled; any other value throws.
                throw new ArgumentOutOfRangeException(nameof(state), $"{state} is not supported.");
        }
    }

    private double GetCheckoutViewHeaderHeight()
    {
        // A Height of -1 means the view has not been laid out yet, for example while it is still
        // hidden. In that case the header is measured with unbounded constraints, and its vertical
        // margin is subtracted so the result is comparable with Height. For example, a measured 80
        // with margins of 8 top and 8 bottom gives 64.
        if (CheckoutViewHeader.Height == -1)
        {
            return CheckoutViewHeader.Measure(double.PositiveInfinity, double.PositiveInfinity).Height - CheckoutViewHeader.Margin.VerticalThickness;
        }

        return CheckoutViewHeader.Height;
    }
}
