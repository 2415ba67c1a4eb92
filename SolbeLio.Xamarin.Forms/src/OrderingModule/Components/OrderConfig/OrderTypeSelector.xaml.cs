/*
 * Defines a reusable Xamarin.Forms view that takes a collection of order-type models and a command
 * whose parameter is one such model, both through bindable properties. The host supplies these
 * values, and the constructor loads the view's markup.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.OrderingModule.DesignModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderConfig
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderTypeSelector : ContentView
    {
        /// <summary>
        /// Defaults to null, so the view has no order types until a binding or setter supplies a
        /// sequence. OneWay means changes flow only from the binding source into the view.
        /// </summary>
        public static readonly BindableProperty OrderTypesProperty = BindablePropertyExtensions.CreateBindableProperty<OrderTypeSelector, IEnumerable<OrderTypeDesignModel>>("OrderTypes", default(IEnumerable<OrderTypeDesignModel>), BindingMode.OneWay);

        /// <summary>
        /// The command's parameter is a single OrderTypeDesignModel. It defaults to null.
        /// </summary>
        public static readonly BindableProperty OrderTypeTappedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<OrderTypeSelector, RelayCommand<OrderTypeDesignModel>>("OrderTypeTappedCommand", default(RelayCommand<OrderTypeDesignModel>), BindingMode.OneWay);

        public IEnumerable<OrderTypeDesignModel> OrderTypes
        {
            // The cast expects the stored value to be this sequence type or null.
            get => (IEnumerable<OrderTypeDesignModel>) GetValue(OrderTypesProperty);
            set => SetValue(OrderTypesProperty, value);
        }

        public RelayCommand<OrderTypeDesignModel> OrderTypeTappedCommand
        {
            get => (RelayCommand<OrderTypeDesignModel>) GetValue(OrderTypeTappedCommandProperty);
            set => SetValue(OrderTypeTappedCommandProperty, value);
        }

        public OrderTypeSelector()
        {
            // Builds the child elements defined in the compiled XAML, which must happen before
            // they are used.
            InitializeComponent();
        }
    }
}
