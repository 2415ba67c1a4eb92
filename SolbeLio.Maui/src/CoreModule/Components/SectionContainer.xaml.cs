/*
 * Backs a reusable section view whose XAML layout is built by the constructor, and whose title,
 * description, icon, button and extra view are supplied through bindable properties. Each static
 * field registers one property through a shared extension helper. The matching instance property
 * reads and writes that slot with GetValue and SetValue, so XAML bindings, styles and code all
 * share one stored value per instance.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Components;

public partial class SectionContainer
{
    #region Constructor(s)

    public SectionContainer()
    {
        // Builds the child elements declared in the paired XAML file; without this call the
        // control would have none of its markup-defined content.
        this.InitializeComponent();
    }

    #endregion Constructor(s)

    #region Public Properties

    /// <summary>
    /// Every registration here passes OneWay as the requested binding mode, and all but ShowDivider
    /// pass null as the default value.
    /// </summary>
    public static readonly BindableProperty TitleProperty = BindablePropertyExtensions.CreateBindableProperty<SectionContainer, string>(
        view => view.Title,
        null,
        BindingMode.OneWay
    );

    public static readonly BindableProperty TitleFormattedTextProperty = BindablePropertyExtensions.CreateBindableProperty<SectionContainer, FormattedString>(
        view => view.TitleFormattedText,
        null,
        BindingMode.OneWay
    );

    public static readonly BindableProperty DescriptionProperty = BindablePropertyExtensions.CreateBindableProperty<SectionContainer, string>(
        view => view.Description,
        null,
        BindingMode.OneWay
    );

    public static readonly BindableProperty ButtonTextProperty = BindablePropertyExtensions.CreateBindableProperty<SectionContainer, string>(
        view => view.ButtonText,
        null,
        BindingMode.OneWay
    );

    public static readonly BindableProperty ButtonCommandProperty = BindablePropertyExtensions.CreateBindableProperty<SectionContainer, ICommand>(
        view => view.ButtonCommand,
        null,
        BindingMode.OneWay
    );

    /// <summary>
    /// Typed as object? so any value, or none, can be stored alongside ButtonCommand.
    /// </summary>
    public static readonly BindableProperty ButtonCommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<SectionContainer, object?>(
        view => view.ButtonCommandParameter,
        null,
        BindingMode.OneWay
    );

    public static readonly BindableProperty ComponentProperty = BindablePropertyExtensions.CreateBindableProperty<SectionContainer, View?>(
        view => view.Component,
        null,
        BindingMode.OneWay
    );

    public static readonly BindableProperty IconSourceProperty = BindablePropertyExtensions.CreateBindableProperty<SectionContainer, ImageSource>(
        view => view.IconSource,
        null,
        BindingMode.OneWay
    );

    /// <summary>
    /// Defaults to true, so a container with no ShowDivider setting reports true; only an explicit
    /// false turns it off.
    /// </summary>
    public static readonly BindableProperty ShowDividerProperty = BindablePropertyExtensions.CreateBindableProperty<SectionContainer, bool>(
        view => view.ShowDivider,
        true,
        BindingMode.OneWay
    );

    #endregion Public Properties

    #region Public Properties

    public string Title
    {
        // While unset, GetValue yields the registered default of null, so callers must allow for a
        // null Title.
        get => (string)this.GetValue(TitleProperty);
        set => this.SetValue(TitleProperty, value);
    }

    public FormattedString TitleFormattedText
    {
        get => (FormattedString)this.GetValue(TitleFormattedTextProperty);
        set => this.SetValue(TitleFormattedTextProperty, value);
    }

    public string Description
    {
        get => (string)this.GetValue(DescriptionProperty);
        set => this.SetValue(DescriptionProperty, value);
    }

    public string ButtonText
    {
        get => (string)this.GetValue(ButtonTextProperty);
        set => this.SetValue(ButtonTextProperty, value);
    }

    public ICommand ButtonCommand
    {
        get => (ICommand)this.GetValue(ButtonCommandProperty);
        set => this.SetValue(ButtonCommandProperty, value);
    }

    public object? ButtonCommandParameter
    {
        // Returned without a cast because the stored value is already typed as object.
        get => this.GetValue(ButtonCommandParameterProperty);
        set => this.SetValue(ButtonCommandParameterProperty, value);
    }

    public View? Component
    {
        // The nullable cast lets a container with no supplied view return null.
        get => (View?)this.GetValue(ComponentProperty);
        set => this.SetValue(ComponentProperty, value);
    }

    public ImageSource IconSource
    {
        get => (ImageSource)this.GetValue(IconSourceProperty);
        set => this.SetValue(IconSourceProperty, value);
    }

    public bool ShowDivider
    {
        // Unboxing works even when the property is unset, because the registered default is true
        // rather than null. For example, after ShowDivider = false the getter returns false, while
        // a fresh instance returns true.
        get => (bool)this.GetValue(ShowDividerProperty);
        set => this.SetValue(ShowDividerProperty, value);
    }

    #endregion Public Properties
}
