/*
 * Groups immutable style records for a toaster, an order-step progress bar, order status and queue
 * texts, and pill buttons, all nested in the Styles record. Each record takes every value through
 * its constructor and exposes them as init-only properties, so a style is fixed once built and can
 * only be varied by copying it with a with expression. The Deconstruct methods mirror the
 * constructor order, so a style can be unpacked into a tuple in the same order it was built.
 * PillButtonStyle is the base for the outlined and small variants, which pass the shared values up
 * to it and keep their extra values themselves.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using NORRATEC.Mvvm.Messages;
using SolbeLio.Xamarin.Forms.CoreModule.Messages;
using SolbeLio.Xamarin.Forms.CoreModule.Navigation;
using SolbeLio.Xamarin.Forms.CoreModule.ViewModelBases;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles {
        public partial record ToasterStyle
        {
            /// <summary>
            /// Takes one background color, text style and text color for each of the three states
            /// (success, warning, error) in that order. Each value is stored as given: nothing is
            /// checked, so a null Style is kept as null.
            /// </summary>
            public ToasterStyle(Color SuccessBackgroundColor, Style SuccessTextStyle, Color SuccessTextColor, Color WarningBackgroundColor, Style WarningTextStyle, Color WarningTextColor, Color ErrorBackgroundColor, Style ErrorTextStyle, Color ErrorTextColor)
            {
                this.SuccessBackgroundColor = SuccessBackgroundColor;
                this.SuccessTextStyle = SuccessTextStyle;
                this.SuccessTextColor = SuccessTextColor;
                this.WarningBackgroundColor = WarningBackgroundColor;
                this.WarningTextStyle = WarningTextStyle;
                this.WarningTextColor = WarningTextColor;
                this.ErrorBackgroundColor = ErrorBackgroundColor;
                this.ErrorTextStyle = ErrorTextStyle;
                this.ErrorTextColor = ErrorTextColor;
            }

            /// <summary>
            /// Init-only, so this can be set in the constructor or an object initializer but not
            /// afterwards; a changed toaster needs a copy such as style with { SuccessTextColor =
            /// Color.Red }.
            /// </summary>
            public Color SuccessBackgroundColor
            {
                get;
                init;
            }

            public Style SuccessTextStyle
            {
                get;
                init;
            }

            public Color SuccessTextColor
            {
                get;
                init;
            }

            public Color WarningBackgroundColor
            {
                get;
                init;
            }

            public Style WarningTextStyle
            {
                get;
                init;
            }

            public Color WarningTextColor
            {
                get;
                init;
            }

            public Color ErrorBackgroundColor
            {
                get;
                init;
            }

            public Style ErrorTextStyle
            {
                get;
                init;
            }

            public Color ErrorTextColor
            {
                get;
                init;
            }

            /// <summary>
            /// Returns the nine values in constructor order, so var (sb, ss, sc, wb, ws, wc, eb,
            /// es, ec) = toaster; gives back the same arguments the style was built from.
            /// </summary>
            public void Deconstruct(out Color SuccessBackgroundColor, out Style SuccessTextStyle, out Color SuccessTextColor, out Color WarningBackgroundColor, out Style WarningTextStyle, out Color WarningTextColor, out Color ErrorBackgroundColor, out Style ErrorTextStyle, out Color ErrorTextColor)
            {
                SuccessBackgroundColor = this.SuccessBackgroundColor;
                SuccessTextStyle = this.SuccessTextStyle;
                SuccessTextColor = this.SuccessTextColor;
                WarningBackgroundColor = this.WarningBackgroundColor;
                WarningTextStyle = this.WarningTextStyle;
                WarningTextColor = this.WarningTextColor;
                ErrorBackgroundColor = this.ErrorBackgroundColor;
                ErrorTextStyle = this.ErrorTextStyle;
                ErrorTextColor = this.ErrorTextColor;
            }
        }

        /// <summary>
        /// Holds the two colors for progress bar steps: one for selected steps and one for
        /// unselected ones.
        /// </summary>
        public record CurrentlyPlacedOrderStepProgressBarComponentStyle
        {
            public CurrentlyPlacedOrderStepProgressBarComponentStyle(Color SelectedColor, Color UnselectedColor)
            {
                this.SelectedColor = SelectedColor;
                this.UnselectedColor = UnselectedColor;
            }

            public Color SelectedColor
            {
                get;
                init;
            }

            public Color UnselectedColor
            {
                get;
                init;
            }

            /// <summary>
            /// Enables var (selected, unselected) = barStyle; in the same order as the constructor.
            /// </summary>
            public void Deconstruct(out Color SelectedColor, out Color UnselectedColor)
            {
                SelectedColor = this.SelectedColor;
                UnselectedColor = this.UnselectedColor;
            }
        }

        public record CurrentlyPlacedOrderStepProgressComponentStyle
        {
            /// <summary>
            /// Pairs each text element (status, queue description, queue position) with a Style and
            /// a Color, and adds one background color for the queue position only.
            /// </summary>
            public CurrentlyPlacedOrderStepProgressComponentStyle(Style StatusTextStyle, Color StatusTextColor, Style QueueDescriptionTextStyle, Color QueueDescriptionTextColor, Style QueuePositionTextStyle, Color QueuePositionTextColor, Color QueuePositionBackgroundColor)
            {
                this.StatusTextStyle = StatusTextStyle;
                this.StatusTextColor = StatusTextColor;
                this.QueueDescriptionTextStyle = QueueDescriptionTextStyle;
                this.QueueDescriptionTextColor = QueueDescriptionTextColor;
                this.QueuePositionTextStyle = QueuePositionTextStyle;
                this.QueuePositionTextColor = QueuePositionTextColor;
                this.QueuePositionBackgroundColor = QueuePositionBackgroundColor;
            }

            public Style StatusTextStyle
            {
                get;
                init;
            }

            public Color StatusTextColor
            {
                get;
                init;
            }

            public Style QueueDescriptionTextStyle
            {
                get;
                init;
            }

            public Color QueueDescriptionTextColor
            {
                get;
                init;
            }

            public Style QueuePositionTextStyle
            {
                get;
                init;
            }

            public Color QueuePositionTextColor
            {
                get;
                init;
            }

            public Color QueuePositionBackgroundColor
            {
                get;
                init;
            }

            /// <summary>
            /// Seven outputs in constructor order, so positional unpacking lines up with how the
            /// style was built.
            /// </summary>
            public void Deconstruct(out Style StatusTextStyle, out Color StatusTextColor, out Style QueueDescriptionTextStyle, out Color QueueDescriptionTextColor, out Style QueuePositionTextStyle, out Color QueuePositionTextColor, out Color QueuePositionBackgroundColor)
            {
                StatusTextStyle = this.StatusTextStyle;
                StatusTextColor = this.StatusTextColor;
                QueueDescriptionTextStyle = this.QueueDescriptionTextStyle;
                QueueDescriptionTextColor = this.QueueDescriptionTextColor;
                QueuePositionTextStyle = this.QueuePositionTextStyle;
                QueuePositionTextColor = this.QueuePositionTextColor;
                QueuePositionBackgroundColor = this.QueuePositionBackgroundColor;
            }
        }
        /// <summary>
        /// Base for the pill button records; the outlined and small variants call this constructor
        /// to fill the shared values.
        /// </summary>
        public record PillButtonStyle {
            public PillButtonStyle(Color BackgroundColor, Color TextColor, Style TextStyle, uint ButtonHeight, CornerRadius ButtonCornerRadius)
            {
                this.BackgroundColor = BackgroundColor;
                this.TextColor = TextColor;
                this.TextStyle = TextStyle;
                // ButtonHeight is a uint, so a negative height can't be stored here; it is copied
                // without any further range check.
                this.ButtonHeight = ButtonHeight;
                this.ButtonCornerRadius = ButtonCornerRadius;
            }

            public Color BackgroundColor
            {
                get;
                init;
            }

            public Color TextColor
            {
                get;
                init;
            }

            public Style TextStyle
            {
                get;
                init;
            }

            public uint ButtonHeight
            {
                get;
                init;
            }

            /// <summary>
            /// CornerRadius is the Xamarin.Forms struct, so each corner can carry its own radius
            /// rather than one value for the whole pill.
            /// </summary>
            public CornerRadius ButtonCornerRadius
            {
                get;
                init;
            }

            /// <summary>
            /// Five outputs; derived records keep this overload, so unpacking a derived style into
            /// five variables returns only these base values.
            /// </summary>
            public void Deconstruct(out Color BackgroundColor, out Color TextColor, out Style TextStyle, out uint ButtonHeight, out CornerRadius ButtonCornerRadius)
            {
                BackgroundColor = this.BackgroundColor;
                TextColor = this.TextColor;
                TextStyle = this.TextStyle;
                ButtonHeight = this.ButtonHeight;
                ButtonCornerRadius = this.ButtonCornerRadius;
            }
        }
        /// <summary>
        /// Adds a border color to the pill style; all other values go to the base constructor
        /// unchanged.
        /// </summary>
        public record OutlinedPillButtonStyle: PillButtonStyle
        {
            /// <summary>
            /// BorderColor is the last parameter, after the five base values, and that order is
            /// reused by the six-output Deconstruct below.
            /// </summary>
            public OutlinedPillButtonStyle(Color BackgroundColor, Color TextColor, Style TextStyle, uint ButtonHeight, CornerRadius ButtonCornerRadius, Color BorderColor) : base(BackgroundColor, TextColor, TextStyle, ButtonHeight, ButtonCornerRadius)
            {
                this.BorderColor = BorderColor;
            }

            public Color BorderColor
            {
                get;
                init;
            }

            /// <summary>
            /// Overloads the base Deconstruct by parameter count: unpacking into six variables
            /// picks this one and also yields BorderColor, while five variables still pick the base
            /// version.
            /// </summary>
            public void Deconstruct(out Color BackgroundColor, out Color TextColor, out Style TextStyle, out uint ButtonHeight, out CornerRadius ButtonCornerRadius, out Color BorderColor)
            {
                BackgroundColor = this.BackgroundColor;
                TextColor = this.TextColor;
                TextStyle = this.TextStyle;
                ButtonHeight = this.ButtonHeight;
                ButtonCornerRadius = this.ButtonCornerRadius;
                BorderColor = this.BorderColor;
            }
        }

        public partial record SmallPillButtonStyle : PillButtonStyle
        {
            /// <summary>
            /// Only the plain BackgroundColor, TextColor and TextStyle go to the base, so the base
            /// properties describe the filled look; the outlined background, text color, text style
            /// and the border color are kept as separate values on this record.
            /// </summary>
            public SmallPillButtonStyle(Color BackgroundColor, Color OutlinedBackgroundColor, Color TextColor, Color OutlinedTextColor, Color BorderColor, Style TextStyle, Style OutlinedTextStyle, uint ButtonHeight, CornerRadius ButtonCornerRadius) : base(BackgroundColor, TextColor, TextStyle, ButtonHeight, ButtonCornerRadius)
            {
                // These four assignments fill the values that the base record does not hold;
                // BorderColor here comes from this record's own parameter list, not from
                // OutlinedPillButtonStyle.
                this.OutlinedBackgroundColor = OutlinedBackgroundColor;
                this.OutlinedTextColor = OutlinedTextColor;
                this.BorderColor = BorderColor;
                this.OutlinedTextStyle = OutlinedTextStyle;
            }

            /// <summary>
            /// The background used for the outlined look, kept alongside the base BackgroundColor
            /// so that one style object describes both looks.
            /// </summary>
            public Color OutlinedBackgroundColor
            {
                get;
                init;
            }
        }

    }
}
