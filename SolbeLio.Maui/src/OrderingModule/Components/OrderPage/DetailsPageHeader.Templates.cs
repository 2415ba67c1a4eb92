using SolbeLio.Maui.CoreModule.Components.Buttons;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

/// <summary>
/// The item templates InitializeComponent hands to the group row and the nutritional preference
/// row: a filter button per item, selected with the item, whose tap runs this header's command with
/// the item.
/// </summary>
public partial class DetailsPageHeader
{
    private sealed class GroupItemTemplate
    {
        public DetailsPageHeader root;

        public object LoadDataTemplate()
        {
            var filterButton = new FilterButton();
            filterButton.SetBinding(FilterButton.IsSelectedProperty, new Binding("IsSelected"));
            filterButton.SetBinding(FilterButton.CommandProperty, new Binding(nameof(GroupSelectedCommand), source: root));
            filterButton.SetBinding(FilterButton.CommandParameterProperty, new Binding("."));
            filterButton.SetBinding(FilterButton.TextProperty, new Binding("Name"));

            return new ContentView { Content = filterButton };
        }
    }

    private sealed class NutritionalPreferenceItemTemplate
    {
        public DetailsPageHeader root;

        public object LoadDataTemplate()
        {
            var filterButton = new FilterButton();
            filterButton.SetBinding(FilterButton.IsSelectedProperty, new Binding("IsSelected"));
            filterButton.SetBinding(FilterButton.CommandProperty, new Binding(nameof(NutritionalPreferenceSelectedCommand), source: root));
            filterButton.SetBinding(FilterButton.CommandParameterProperty, new Binding("."));
            filterButton.SetBinding(FilterButton.TextProperty, new Binding("Name"));

            return new ContentView { Content = filterButton };
        }
    }
}
