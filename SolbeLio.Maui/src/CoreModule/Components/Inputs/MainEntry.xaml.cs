/*
 * Builds the entry's visual tree in code as a three-row grid: the text field and hidden overlay
 * icons and loaders in row 0, the underline in row 1, and hint and error labels in row 2.
 */
using CommunityToolkit.Maui.Converters;
using SkiaSharp.Extended.UI.Controls;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components.Inputs
{
    public partial class MainEntry : EntryBase
    {
        public MainEntry()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The height binding is OneWayToSource, so the inner field's measured height is pushed out
        /// to EntryHeight rather than set from it.
        /// </summary>
        private void InitializeComponent()
        {
            MainEntryHost = this;

            SetValue(Grid.ColumnSpacingProperty, 10d);
            SetValue(Grid.RowDefinitionsProperty, new RowDefinitionCollection
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = 1 },
                new RowDefinition { Height = GridLength.Auto },
            });

            ContentPlaceholderEntry = new PlaceholderEntry();
            Grid.SetRow(ContentPlaceholderEntry, 0);
            ContentPlaceholderEntry.SetBinding(VisualElement.HeightProperty, new Binding("EntryHeight", BindingMode.OneWayToSource, source: this));
            ContentPlaceholderEntry.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsLocked", converter: new InvertedBoolConverter(), source: this));
            ContentPlaceholderEntry.SetBinding(PlaceholderEntry.IsNumericOnlyProperty, new Binding("IsNumericOnly", source: this));
            ContentPlaceholderEntry.Keyboard = Keyboard.Text;
            ContentPlaceholderEntry.SetBinding(PlaceholderEntry.MaskProperty, new Binding("Mask", source: this));
            ContentPlaceholderEntry.SetBinding(EntryBase.PlaceholderProperty, new Binding("Placeholder", source: this));
            ContentPlaceholderEntry.SetBinding(PlaceholderEntry.PlaceholderHeightProperty, new Binding("PlaceholderHeight", source: this));
            ContentPlaceholderEntry.SetBinding(PlaceholderEntry.PrefixProperty, new Binding("Prefix", source: this));
            ContentPlaceholderEntry.PropertyChanged += OnContentPlaceholderEntryPropertyChanged;
            ContentPlaceholderEntry.SetBinding(PlaceholderEntry.UnMaskedCharacterProperty, new Binding("UnMaskedCharacter", source: this));
            ContentPlaceholderEntry.SetBinding(EntryBase.ReturnCommandProperty, new Binding("ReturnCommand", source: this));
            ContentPlaceholderEntry.SetBinding(EntryBase.ReturnCommandParameterProperty, new Binding("ReturnCommandParameter", source: this));
            ContentPlaceholderEntry.SetBinding(EntryBase.TextProperty, new Binding("Text", source: this));
            Children.Add(ContentPlaceholderEntry);

            GreenTickImage = new Image
            {
                IsVisible = false,
                WidthRequest = 12,
                HeightRequest = 10,
                Margin = new Thickness(0, 0, 7.5, 5.5),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Source = SvgPaths.SuccessTick,
            };
            Grid.SetRow(GreenTickImage, 0);
            Children.Add(GreenTickImage);

            AlertIndicatorImage = new Image
            {
                IsVisible = false,
                WidthRequest = 17,
                HeightRequest = 17,
                Margin = new Thickness(0, 0, 7.5, 4.5),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Source = SvgPaths.AlertIndicator,
            };
            Grid.SetRow(AlertIndicatorImage, 0);
            Children.Add(AlertIndicatorImage);

            ContentButtonContainer = new Grid
            {
                IsVisible = false,
                Margin = new Thickness(0, 0, 0, 4),
                HorizontalOptions = LayoutOptions.End,
            };
            Grid.SetRow(ContentButtonContainer, 0);
            ContentButtonContainer.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ButtonBackgroundColor", source: Styles.MainEntry));
            ContentButtonContainer.Opacity = 0;

            ContentButton = new SmallPillButton
            {
                Margin = new Thickness(0, 0, 6, 0),
                VerticalOptions = LayoutOptions.End,
            };
            ContentButton.SetBinding(SmallPillButton.CommandProperty, new Binding("ButtonCommand", source: this));
            ContentButton.SetBinding(SmallPillButton.CommandParameterProperty, new Binding("ButtonCommandParameter", source: this));
            ContentButton.SetBinding(SmallPillButton.TextProperty, new Binding("ButtonText", source: this));
            ContentButtonContainer.Children.Add(ContentButton);

            ContentButtonLoaderContainer = new ContentView
            {
                IsVisible = false,
                WidthRequest = 20,
                HeightRequest = 20,
                Margin = new Thickness(0, 0, 5, 0),
                VerticalOptions = LayoutOptions.End,
                Opacity = 0,
                Content = new SolbeLioLottieView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
                    Source = new SKFileLottieImageSource { File = AnimationPaths.ColouredSpinnerLoader },
                    IsAnimationEnabled = true,
                    RepeatCount = -1,
                    RepeatMode = SKLottieRepeatMode.Reverse,
                },
            };
            ContentButtonContainer.Children.Add(ContentButtonLoaderContainer);
            Children.Add(ContentButtonContainer);

            PadlockImage = new Image
            {
                IsVisible = false,
                WidthRequest = 13,
                HeightRequest = 17,
                Margin = new Thickness(0, 0, 8.5, 8.5),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Opacity = 0,
                Source = SvgPaths.Padlock,
            };
            Grid.SetRow(PadlockImage, 0);
            Children.Add(PadlockImage);

            LoaderContainer = new ContentView
            {
                IsVisible = false,
                WidthRequest = 20,
                HeightRequest = 20,
                Margin = new Thickness(0, 0, 5, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Content = new SolbeLioLottieView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
                    Source = new SKFileLottieImageSource { File = AnimationPaths.ColouredSpinnerLoader },
                    IsAnimationEnabled = true,
                    RepeatCount = -1,
                    RepeatMode = SKLottieRepeatMode.Reverse,
                },
            };
            Grid.SetRow(LoaderContainer, 0);
            Children.Add(LoaderContainer);

            this.EntryUnderline = new EntryUnderline();
            Grid.SetRow(this.EntryUnderline, 1);
            this.EntryUnderline.SetBinding(EntryUnderline.IsErrorProperty, new Binding("ValidationState", converter: new IsEqualConverter(), converterParameter: ValidationState.Error, source: this));
            this.EntryUnderline.SetBinding(EntryUnderline.IsFocusedProperty, new Binding("IsEntryFocused", source: ContentPlaceholderEntry));
            this.EntryUnderline.SetBinding(EntryUnderline.IsSuccessProperty, new Binding("ValidationState", converter: new IsEqualConverter(), converterParameter: ValidationState.Success, source: this));
            Children.Add(this.EntryUnderline);

            HintLabel = new Label();
            Grid.SetRow(HintLabel, 2);
            HintLabel.SetBinding(VisualElement.StyleProperty, new Binding("HintTextStyle", source: Styles.MainEntry));
            HintLabel.Margin = new Thickness(0, 8, 0, 0);
            HintLabel.SetBinding(Label.TextColorProperty, new Binding("HintTextColor", source: Styles.MainEntry));
            HintLabel.SetBinding(Label.TextProperty, new Binding("Hint", source: this));
            Children.Add(HintLabel);

            ErrorLabel = new Label
            {
                IsVisible = false,
            };
            Grid.SetRow(ErrorLabel, 2);
            ErrorLabel.SetBinding(VisualElement.StyleProperty, new Binding("ErrorTextStyle", source: Styles.MainEntry));
            ErrorLabel.Margin = new Thickness(0, 8, 0, 0);
            ErrorLabel.Opacity = 0;
            ErrorLabel.SetBinding(Label.TextColorProperty, new Binding("ErrorTextColor", source: Styles.MainEntry));
            ErrorLabel.SetBinding(Label.TextProperty, new Binding("ErrorText", source: this));
            Children.Add(ErrorLabel);
        }
    }
}
