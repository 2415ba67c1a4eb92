/*
 * Content view that lets the user choose how an order is dropped off, exposing that choice and the
 * drop-off instructions as bindable properties. Both door buttons share one relay command, and
 * each tap writes the DeliverableAction it carries into the DeliverableAction property. The
 * constructor wires these commands and then sets LeaveAtDoor as the starting choice.
 */
using ApiService.DTO.Enums;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.OrderingModule.Components.DeliveryProviders;

public partial class DropOffSectionComponent : ContentView
{
    #region Properties

    public static readonly BindableProperty DeliverableActionProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<DropOffSectionComponent, DeliverableAction>(view => view.DeliverableAction);

    public DeliverableAction DeliverableAction
    {
        get => (DeliverableAction)GetValue(DeliverableActionProperty);
        set => SetValue(DeliverableActionProperty, value);
    }

    public static readonly BindableProperty DropOffInstructionsProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<DropOffSectionComponent, string>(view => view.DropOffInstructions);


    public string DropOffInstructions
    {
        get => (string)GetValue(DropOffInstructionsProperty);
        set => SetValue(DropOffInstructionsProperty, value);
    }

    #endregion

    public DropOffSectionComponent()
    {
        InitializeComponent();

        // A single command serves both buttons, and the DeliverableAction passed on a tap decides
        // which option is applied.
        var relayCommand = new CommunityToolkit.Mvvm.Input.RelayCommand<DeliverableAction>(OnChangeDeliveryActionCommand);
        LeaveAtDoorButton.CustomTapCommand = relayCommand;
        MeetAtDoorButton.CustomTapCommand = relayCommand;
        // The component starts with LeaveAtDoor selected until a tap or a binding changes it.
        OnChangeDeliveryActionCommand(DeliverableAction.LeaveAtDoor);
    }

    private void OnChangeDeliveryActionCommand(DeliverableAction deliverableAction)
    {
        DeliverableAction = deliverableAction;
    }
}
