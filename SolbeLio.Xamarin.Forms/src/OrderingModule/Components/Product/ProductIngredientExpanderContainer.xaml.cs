/*
 * Makes a collapsible panel for one product ingredient section. Tapping the header or the change
 * button flips IsExpanded and then runs the show or hide logic. Expanding asks the templated
 * control to load its content, swaps the change button for the clear button and fades the counter
 * and content in. Collapsing hides them at once, and a new description cross-fades into its label.
 * Bindable properties carry the title, the counts and the ingredient commands.
 */
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Xamarin.Forms.Extensions;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using CommunityToolkit.Mvvm.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product;

public partial class ProductIngredientExpanderContainer : ContentView
{
    public ProductIngredientExpanderContainer()
    {
        InitializeComponent();

        // The header tap and the change button share one handler, so either flips the state and
        // runs the same visual update.
        ExpanderGestureRecognizer.Command = new Command(ToggleExpander);
        ChangeButton.Command = new Command(ToggleExpander);
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }
    
    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }
    
    public int MaxCount
    {
        get => (int)GetValue(MaxCountProperty);
        set => SetValue(MaxCountProperty, value);
    }

    public int SelectedCount
    {
        get => (int)GetValue(SelectedCountProperty);
        set => SetValue(SelectedCountProperty, value);
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }
    
    public RelayCommand<IIngredientTappedModel> IncreaseIngredientQuantityCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(IncreaseIngredientQuantityCommandProperty);
        set => SetValue(IncreaseIngredientQuantityCommandProperty, value);
    }
    
    public RelayCommand<IIngredientTappedModel> DecreaseIngredientQuantityCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(DecreaseIngredientQuantityCommandProperty);
        set => SetValue(DecreaseIngredientQuantityCommandProperty, value);
    }
    
    public RelayCommand<IIngredientTappedModel> ToggleIngredientCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(ToggleIngredientCommandProperty);
        set => SetValue(ToggleIngredientCommandProperty, value);
    }
    
    public IIngredientTappedModel ToggleIngredientCommandParameter
    {
        get => (IIngredientTappedModel)GetValue(ToggleIngredientCommandParameterProperty);
        set => SetValue(ToggleIngredientCommandParameterProperty, value);
    }

    public RelayCommand<SolbeLioProductSection> ClearSectionsCommand
    {
        get => (RelayCommand<SolbeLioProductSection>)this.GetValue(ClearSectionsCommandProperty);
        set => this.SetValue(ClearSectionsCommandProperty, value);
    }

    private void ToggleExpander()
    {
        IsExpanded = !IsExpanded;
        // The visual update is called right after the flip; setting IsExpanded alone would leave
        // the buttons, the counter and the expander view unchanged.
        OnIsExpandedChanged(IsExpanded);
    }

    private void OnIsExpandedChanged(bool isExpanded)
    {
        if (isExpanded)
        {
            ExpanderTemplatedControl.TryLoadContent();

            // The counter is shown only when MaxCount is above zero; with a MaxCount of 0 it stays
            // hidden while its opacity still animates below.
            CounterLabel.IsVisible = MaxCount > 0;

            ChangeButton.IsVisible = false;
            ClearButton.IsVisible = true;

            ExpanderView.IsExpanded = true;

            var animation = new Animation();
            animation.Add(0, 1, new Animation(v => CounterLabel.Opacity = v, CounterLabel.Opacity, 1));
            animation.Add(0, 1, new Animation(v => ExpanderContent.Opacity = v, ExpanderContent.Opacity, 1));
            // Both fades run together over 300 ms in 16 ms steps, each starting from the current
            // opacity, so after a collapse they go from 0 to 1.
            animation.Commit(this, "IsExpandedChangedAnimation", 16, 300);
        }
        else
        {
            // Opacities are zeroed at once rather than animated, which is what lets the next
            // expansion fade in from zero.
            ExpanderContent.Opacity = 0;
            ExpanderView.IsExpanded = false;
            ClearButton.IsVisible = false;
            ChangeButton.IsVisible = true;

            CounterLabel.Opacity = 0;
            CounterLabel.IsVisible = false;
        }
    }
    
    private void OnDescriptionChanged(string description)
    {
        // Equal text is skipped so the label does not fade out and back in for nothing.
        if (DescriptionLabel.Text == description)
        {
            return;
        }
        
        var animation = new Animation();
        // In the first half of the 250 ms (125 ms) the label fades out and the new text is set
        // when that fade ends, while it is invisible; the second half fades it back from 0 to 1.
        animation.Add(0, 0.5, new Animation(v => DescriptionLabel.Opacity = v, DescriptionLabel.Opacity, 0, finished: () => { DescriptionLabel.Text = description; }));
        animation.Add(0.5, 1, new Animation(v => DescriptionLabel.Opacity = v, 0, 1));
        animation.Commit(this, "DescriptionChangedAnimation", 16, 250);
    }
}
