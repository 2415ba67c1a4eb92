/*
 * Dashboard card view that exposes four one-way bindable properties, so a parent page can pass in
 * the last order, a details command, an order-again command and a member balance model. Each
 * property is a CLR wrapper over a static BindableProperty that is registered with a null default.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.HomeModule.Components.Dashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LastOrderCardComponent : ContentView
    {
        public LastOrderCardComponent()
        {
            // Builds the compiled XAML tree for this view, which must happen before any named
            // element is used.
            InitializeComponent();
        }

        /// <summary>
        /// A null default with OneWay mode means the card only reads the order from its source and
        /// never pushes changes back.
        /// </summary>
        public static readonly BindableProperty LastOrderProperty = BindablePropertyExtensions.CreateBindableProperty<LastOrderCardComponent, PastOrderModel>(nameof(LastOrder), null,
            BindingMode.OneWay);

        public PastOrderModel LastOrder
        {
            // Until a value is bound, this cast returns the null default.
            get => (PastOrderModel)GetValue(LastOrderProperty);
            set => SetValue(LastOrderProperty, value);
        }

        public static readonly BindableProperty DetailsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<LastOrderCardComponent, ICommand>(nameof(DetailsCommand), null,
            BindingMode.OneWay);

        public ICommand DetailsCommand
        {
            get => (ICommand)GetValue(DetailsCommandProperty);
            set => SetValue(DetailsCommandProperty, value);
        }

        public static readonly BindableProperty OrderAgainCommandProperty = BindablePropertyExtensions.CreateBindableProperty<LastOrderCardComponent, ICommand>(nameof(OrderAgainCommand), null,
            BindingMode.OneWay);

        public ICommand OrderAgainCommand
        {
            get => (ICommand)GetValue(OrderAgainCommandProperty);
            set => SetValue(OrderAgainCommandProperty, value);
        }

        /// <summary>
        /// This property is identified through a property-selector lambda instead of a nameof
        /// string, but keeps the same null default and OneWay mode.
        /// </summary>
        public static readonly BindableProperty MemberBalanceModelProperty = BindablePropertyExtensions.CreateBindableProperty<LastOrderCardComponent, SolbeLioMemberBalanceModel>(
            view => view.MemberBalanceModel, null,
            BindingMode.OneWay);

        public SolbeLioMemberBalanceModel MemberBalanceModel
        {
            get => (SolbeLioMemberBalanceModel)GetValue(MemberBalanceModelProperty);
            set => SetValue(MemberBalanceModelProperty, value);
        }
    }
}
