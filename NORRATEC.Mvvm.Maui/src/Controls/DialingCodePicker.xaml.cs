/*
 * A composite MAUI control that lets the user pick a dialing code, showing the matching flag image
 * beside a picker with an arrow and an underline. Setting CountryCodes joins those assignments
 * with a built-in flag and dialing-code table, sorts the result and fills CodePicker. A user
 * choice writes the entry's country id back through the two-way SelectedCountryId, and setting
 * SelectedCountryId from outside selects the matching entry. That lookup only works after
 * CountryCodes has produced a list, and CodePicker's event handlers exist only once OnParentSet
 * has run. The remaining properties copy their values onto the named child elements.
 */
namespace NORRATEC.Mvvm.Maui.Controls
{
    using System.Collections.Generic;
    using System.Linq;

    using ApiService.DTO.LoyaltyApp;
    using NORRATEC.Mvvm.Maui.Models;
    using NORRATEC.Mvvm.Maui.Tools;
    using Microsoft.Maui.Graphics;
    using Microsoft.Maui.Storage;


    /// <summary>
    /// The Dialing code picker.
    /// </summary>
    public partial class DialingCodePicker
    {
        /// <summary>
        /// The Country codes property.
        /// </summary>
        public static readonly BindableProperty CountryCodesProperty = BindableProperty.CreateAttached(
            nameof(CountryCodes),
            typeof(IEnumerable<LoyaltyAppCountryAssignmentModel>),
            typeof(DialingCodePicker),
            defaultValue: null,
            propertyChanged: OnCountryCodesChanged);

        /// <summary>
        /// The Font family property.
        /// </summary>
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.CreateAttached(
            nameof(FontFamily),
            typeof(string),
            typeof(DialingCodePicker),
            defaultValue: null,
            propertyChanged: OnFontFamilyChanged);

        /// <summary>
        /// The Font size property.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.CreateAttached(
            nameof(FontSize),
            typeof(double),
            typeof(DialingCodePicker),
            0.0,
            propertyChanged: OnFontSizeChanged);

        /// <summary>
        /// The Selected country id property.
        /// </summary>
        public static readonly BindableProperty SelectedCountryIdProperty = BindableProperty.CreateAttached(
            nameof(SelectedCountryId),
            typeof(int),
            typeof(DialingCodePicker),
            0,
            propertyChanged: OnSelectedCountryIdChanged,
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The Arrow Svg Source property.
        /// </summary>
        public static readonly BindableProperty ArrowSvgSourceProperty = BindableProperty.CreateAttached(
            nameof(ArrowSvgSource),
            typeof(string),
            typeof(DialingCodePicker),
            defaultValue: null,
            propertyChanged: OnArrowSvgSourceChanged);

        /// <summary>
        /// The Underline Color property.
        /// </summary>
        public static readonly BindableProperty UnderlineColorProperty = BindableProperty.CreateAttached(
            nameof(UnderlineColor),
            typeof(Color),
            typeof(DialingCodePicker),
            defaultValue: null,
            propertyChanged: OnUnderlineColorChanged);

        /// <summary>
        /// The Text Color property.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.CreateAttached(
            nameof(TextColor),
            typeof(Color),
            typeof(DialingCodePicker),
            defaultValue: null,
            propertyChanged: OnTextColorChanged);

        /// <summary>
        /// Flag and dialing-code table for every known country, loaded in OnParentSet. The join in
        /// OnCountryCodesChanged reads it and loads it itself if CountryCodes is set before the
        /// control has a parent.
        /// </summary>
        private IEnumerable<DialingCodeWithFlag> _dialingCodesWithFlags;
        /// <summary>
        /// Joined and sorted entries in the exact order given to CodePicker.ItemsSource, so a
        /// picker index also indexes this list; it stays null until CountryCodes is first set to a
        /// sequence.
        /// </summary>
        private IList<DialingCodeModel> _dialingCodes;

        /// <summary>
        /// Initializes a new instance of the <see cref="DialingCodePicker"/> class.
        /// </summary>
        public DialingCodePicker()
        {
            // Builds the named children from the XAML (CodePicker, Arrow, Underline, CountryFlag,
            // RootStack); every callback and handler below dereferences them.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the country codes.
        /// </summary>
        public IEnumerable<LoyaltyAppCountryAssignmentModel> CountryCodes
        {
            get
            {
                return (IEnumerable<LoyaltyAppCountryAssignmentModel>)this.GetValue(CountryCodesProperty);
            }
            set
            {
                this.SetValue(CountryCodesProperty, value);
            }
        }

        /// <summary>
        /// Font family.
        /// </summary>
        public string FontFamily
        {
            get
            {
                return (string)this.GetValue(FontFamilyProperty);
            }
            set
            {
                this.SetValue(FontFamilyProperty, value);
            }
        }

        /// <summary>
        /// Selected Country Id.
        /// </summary>
        public int SelectedCountryId
        {
            // Two-way by default, so a bound source receives the country id of each entry the user
            // picks; the default is 0.
            get => (int)GetValue(SelectedCountryIdProperty);
            set => SetValue(SelectedCountryIdProperty, value);
        }

        /// <summary>
        /// Font size.
        /// </summary>
        public double FontSize
        {
            get
            {
                return (double)this.GetValue(FontSizeProperty);
            }
            set
            {
                this.SetValue(FontSizeProperty, value);
            }
        }

        /// <summary>
        /// Arrow Svg Source property.
        /// </summary>
        public string ArrowSvgSource
        {
            get
            {
                return (string)this.GetValue(ArrowSvgSourceProperty);
            }
            set
            {
                this.SetValue(ArrowSvgSourceProperty, value);
            }
        }

        /// <summary>
        /// Underline Color property.
        /// </summary>
        public Color UnderlineColor
        {
            get
            {
                return (Color)this.GetValue(UnderlineColorProperty);
            }
            set
            {
                this.SetValue(UnderlineColorProperty, value);
            }
        }

        /// <summary>
        /// Text Color property.
        /// </summary>
        public Color TextColor
        {
            get
            {
                return (Color)this.GetValue(TextColorProperty);
            }
            set
            {
                this.SetValue(TextColorProperty, value);
            }
        }

        /// <summary>
        /// Rebuilds the picker's entries whenever CountryCodes changes and selects the first one.
        /// </summary>
        private static void OnCountryCodesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialingCodePicker dialingCodePicker = (DialingCodePicker)bindable;
            // Clears the selection before the list is replaced, so no old index points into new
            // items; the SelectedIndexChanged handler ignores -1.
            dialingCodePicker.CodePicker.SelectedIndex = -1;

            if (newValue is IEnumerable<LoyaltyAppCountryAssignmentModel> dialingCodes)
            {
                // An inner join on flag DialingCode equal to assignment PhonePrefix, cast to int?
                // so the keys compare with the nullable prefix; an assignment with a null prefix
                // matches nothing. Defaults sort first, then ascending codes: (1, not default),
                // (44, default), (33, not default) becomes 44, 1, 33.
                dialingCodePicker._dialingCodes = (dialingCodePicker._dialingCodesWithFlags ??= CountryTools.GetImageCountryFlagsWithDialingCodes()).Join(
                    dialingCodes,
                    dcwf => (int?)dcwf.DialingCode,
                    dc => dc.PhonePrefix,
                    (dcwf, dc) => new DialingCodeModel(dc.CountryId, dcwf.DialingCode, dcwf.FlagSymbol, dc.IsDefault))
                
                          .OrderByDescending(x => x.IsDefault).ThenBy(x => x.DialingCode).ToList();

                if (dialingCodePicker._dialingCodes.Any())
                {
                    // ToList gives the picker its own list in the same order, keeping indices
                    // aligned with _dialingCodes.
                    dialingCodePicker.CodePicker.ItemsSource = dialingCodePicker._dialingCodes.ToList();
                    // Selects the default entry when one exists; once OnParentSet's handler is
                    // attached, this pushes that entry's CountryId into SelectedCountryId and
                    // replaces any value set earlier.
                    dialingCodePicker.CodePicker.SelectedIndex = 0;
                }
                else
                {
                    // No country assignment matched any known dialing code, so the picker is left
                    // empty.
                    dialingCodePicker.CodePicker.ItemsSource = null;
                }
            }
            else
            {
                // A null value, or one of another type, also empties the picker.
                dialingCodePicker.CodePicker.ItemsSource = null;
            }
        }

        /// <summary>
        /// Selects the first entry whose CountryId equals the new value, searching in the sorted
        /// order.
        /// </summary>
        private static void OnSelectedCountryIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is int newCountryId)
            {
                var dialingCodePicker = (DialingCodePicker)bindable;
                // A country id set before CountryCodes is ignored here, and the later CountryCodes
                // change selects index 0 instead.
                if (dialingCodePicker._dialingCodes?.Any() == true)
                {
                    var matchingDialingCode = dialingCodePicker._dialingCodes.FirstOrDefault(x => x.CountryId == newCountryId);
                    // An id with no entry leaves the current selection unchanged.
                    if (matchingDialingCode != null)
                    {
                        dialingCodePicker.CodePicker.SelectedIndex = dialingCodePicker._dialingCodes.IndexOf(matchingDialingCode);
                    }
                }
            }
        }

        /// <summary>
        /// This and the following callbacks copy the new value to one child element; MAUI calls
        /// them only when a value changes from its previous one, so each child keeps its XAML value
        /// until the property is set.
        /// </summary>
        private static void OnFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialingCodePicker = (DialingCodePicker)bindable;
            dialingCodePicker.CodePicker.FontFamily = (string)newValue;
        }

        private static void OnFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialingCodePicker = (DialingCodePicker)bindable;
            dialingCodePicker.CodePicker.FontSize = (double)newValue;
        }

        private static void OnArrowSvgSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialingCodePicker = (DialingCodePicker)bindable;
            dialingCodePicker.Arrow.Source = (string)newValue;
        }

        private static void OnUnderlineColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialingCodePicker = (DialingCodePicker)bindable;
            dialingCodePicker.Underline.Color = (Color)newValue;
        }

        private static void OnTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialingCodePicker = (DialingCodePicker)bindable;
            dialingCodePicker.CodePicker.TextColor = (Color)newValue;
        }

        /// <inheritdoc/>
        protected override void OnParentSet()
        {
            // The join in OnCountryCodesChanged loads this field itself if it runs first.
            // Each time the parent is set, another set of handlers and another tap recognizer is
            // added.
            _dialingCodesWithFlags = CountryTools.GetImageCountryFlagsWithDialingCodes();

            // Reacts to every selection change, whether made by the user, by OnCountryCodesChanged
            // or by OnSelectedCountryIdChanged.
            CodePicker.SelectedIndexChanged += (_, _) =>
            {
                // Skips the -1 that OnCountryCodesChanged sets before replacing the items.
                if (CodePicker.SelectedIndex > -1)
                {
                    if (CodePicker.SelectedItem is DialingCodeModel selectedDialingCodeModel)
                    {
                        // Reads the flag path from _dialingCodes by index, which matches the
                        // selected item because both lists share one order.
                        var selectedFlagSvgPath = _dialingCodes[CodePicker.SelectedIndex].FlagSvgPath;
                        CountryFlag.Source = ImageSource.FromFile(selectedFlagSvgPath);

                        // Setting this calls OnSelectedCountryIdChanged, which looks the id up
                        // again and sets SelectedIndex to the first matching entry.
                        SelectedCountryId = selectedDialingCodeModel.CountryId;
                    }
                }
            };

            // Keeps the flag and the control height in step with CodePicker's properties.
            CodePicker.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(CodePicker.ItemsSource))
                {
                    if (CodePicker.SelectedIndex > -1)
                    {
                        // The string path converts implicitly to a file image source, matching
                        // what the SelectedIndexChanged handler loads.
                        CountryFlag.Source = _dialingCodes[CodePicker.SelectedIndex].FlagSvgPath;
                    }
                }
                else if (e.PropertyName == nameof(CodePicker.Height))
                {
                    // Height stays at -1 until the picker has been laid out, so only a measured
                    // height is copied.
                    if (CodePicker.Height > 0)
                    {
                        // Gives the root stack the picker's own height so the row takes that
                        // measured size.
                        RootStack.HeightRequest = CodePicker.Height;
                    }
                }
            };

            // Lets a tap anywhere on the root stack, not only on the picker text, give the picker
            // focus.
            RootStack.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => CodePicker.Focus()),
            });

            // Runs the base logic after the handlers are attached.
            base.OnParentSet();
        }
    }
}
