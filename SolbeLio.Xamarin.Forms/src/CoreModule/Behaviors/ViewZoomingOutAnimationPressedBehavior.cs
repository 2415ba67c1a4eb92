/*
 * Adds a press effect to any View through an attached touch effect. Pressing animates scale to
 * 0.97 and the whole view's opacity to 0.9 over 200 ms, and releasing animates both back to 1 from
 * their current values.
 */
using Xamarin.CommunityToolkit.Effects;

using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Behaviors
{
    /// <summary>
    /// Class <see cref="ViewZoomingOutAnimationPressedBehavior"/>.
    /// </summary>
    public class ViewZoomingOutAnimationPressedBehavior : Behavior<View>
    {
        /// <summary>
        /// One effect per behavior instance, added with its handler on attach and removed on
        /// detach.
        /// </summary>
        private readonly TouchEffect _effect = new TouchEffect();

        /// <inheritdoc />
        protected override void OnAttachedTo(View view)
        {
            base.OnAttachedTo(view);

            _effect.StateChanged += OnStateChanged;
            view.Effects.Add(_effect);
        }

        /// <inheritdoc />
        protected override void OnDetachingFrom(View view)
        {
            base.OnDetachingFrom(view);
            view.Effects.Remove(_effect);
            _effect.StateChanged -= OnStateChanged;
        }

        /// <summary>
        /// Called when [state changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="TouchStateChangedEventArgs"/> instance containing the event data.</param>
        private static void OnStateChanged(object sender, TouchStateChangedEventArgs args)
        {
            // The cast requires the effect to raise the event with the attached view as the
            // sender.
            var view = (View)sender;

            switch (args.State)
            {
                case TouchState.Default:
                    {
                        var animation = new Animation();
                        // With no end value given, the animation ends at 1 and restores full scale
                        // and opacity.
                        animation.Add(0, 1, new Animation(v => view.Scale = v, view.Scale));
                        animation.Add(0, 1, new Animation(v => view.Opacity = v, view.Opacity));
                        // Uses the same name as the pressed state, so the newest touch state's
                        // animation replaces one still running.
                        animation.Commit(view, "TouchStateAnimation", length: 200);
                        break;
                    }

                case TouchState.Pressed:
                    {
                        var animation = new Animation();
                        animation.Add(0, 1, new Animation(v => view.Scale = v, view.Scale, 0.97));
                        animation.Add(0, 1, new Animation(v => view.Opacity = v, view.Opacity, .90));
                        animation.Commit(view, "TouchStateAnimation", length: 200);
                        break;
                    }
            }
        }
    }
}
