using ApiService.DTO.Dietary;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using SolbeLio.OrderingModule.Extensions;

namespace SolbeLio.Maui.CoreModule.Components.Tags;

public partial class DietaryTagBadge : ContentView
{
    /// <summary>
    /// Identifies the <see cref="DietaryTag"/> dependency property.
    /// </summary>
    public static readonly BindableProperty DietaryTagProperty = BindablePropertyExtensions.CreateBindableProperty<DietaryTagBadge, DietaryTag>(
        nameof(DietaryTag),
        defaultValue: default!,
        propertyChanged: tuple => tuple.View.OnDietaryTagChanged(tuple.NewValue)
    );

    /// <summary>
    /// Gets or sets the <see cref="DietaryTag"/> displayed by the badge.
    /// When set, the badge updates its label text from the dietary tag.
    /// </summary>
    public DietaryTag DietaryTag
    {
        get => (DietaryTag)GetValue(DietaryTagProperty);
        set => SetValue(DietaryTagProperty, value);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DietaryTagBadge" /> class.
    /// </summary>
    public DietaryTagBadge()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Called when the <see cref="DietaryTag"/> property changes.
    /// Updates the badge display by setting the text from the dietary tag.
    /// If the tag is null or its display name is empty, the display is not updated.
    /// </summary>
    /// <param name="newDietaryTag">The new dietary tag, or null if the tag has been cleared.</param>
    private void OnDietaryTagChanged(DietaryTag? newDietaryTag)
    { 
        // A null tag returns early, so the label keeps whatever text it showed before rather than
        // being cleared.
        if (newDietaryTag is null)
        {
            return;
        }

        var displayName = newDietaryTag.GetDisplayName();
        // An empty display name also leaves the previous text in place, so a badge reused for a
        // tag without a name can still show the old label.
        if (!string.IsNullOrEmpty(displayName))
        {
            // ContentLabel is the single-line label inside the 22-unit round border, so long names
            // are cut to one line.
            ContentLabel.Text = displayName;
        }
    }
}
