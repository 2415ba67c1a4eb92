/*
 * A card view for one past order that exposes the order, a member balance model, and two
 * command/parameter pairs as bindable properties. Code-behind reacts only to changes of PastOrder,
 * by rewriting the item-count label from that order's ItemsCount. The other properties are plain
 * stores with no change callbacks.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using System.Windows.Input;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PastOrderCardComponent : ContentView
    {
        /// <summary>
        /// The callback receives a tuple whose instance is the card being changed, so each card
        /// updates its own label.
        /// </summary>
        public static readonly BindableProperty PastOrderProperty = BindablePropertyExtensions.CreateBindableProperty<PastOrderCardComponent, PastOrderModel>(nameof(PastOrder), 
            propertyChanged: tuple => tuple.instance.PastOrderPropertyChanged());

        public PastOrderModel PastOrder
        {
            get => (PastOrderModel)GetValue(PastOrderProperty);
            set => SetValue(PastOrderProperty, value);
        }

        /// <summary>
        /// The details and order-again commands each come with a separate parameter property, which
        /// bindings can set on their own.
        /// </summary>
        public static readonly BindableProperty DetailsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<PastOrderCardComponent, ICommand>(nameof(DetailsCommand));

        public ICommand DetailsCommand
        {
            get => (ICommand)GetValue(DetailsCommandProperty);
            set => SetValue(DetailsCommandProperty, value);
        }

        public static readonly BindableProperty DetailsCommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<PastOrderCardComponent, object>(nameof(DetailsCommandParameter));

        public object DetailsCommandParameter
        {
            get => GetValue(DetailsCommandParameterProperty);
            set => SetValue(DetailsCommandParameterProperty, value);
        }

        public static readonly BindableProperty OrderAgainCommandProperty = BindablePropertyExtensions.CreateBindableProperty<PastOrderCardComponent, ICommand>(nameof(OrderAgainCommand));

        public ICommand OrderAgainCommand
        {
            get => (ICommand)GetValue(OrderAgainCommandProperty);
            set => SetValue(OrderAgainCommandProperty, value);
        }

        public static readonly BindableProperty OrderAgainCommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<PastOrderCardComponent, object>(nameof(OrderAgainCommandParameter));

        public object OrderAgainCommandParameter
        {
            get => GetValue(OrderAgainCommandParameterProperty);
            set => SetValue(OrderAgainCommandParameterProperty, value);
        }

        /// <summary>
        /// Unlike the others, this property is registered from a property selector instead of a
        /// nameof string.
        /// </summary>
        public static readonly BindableProperty MemberBalanceModelProperty = BindablePropertyExtensions.CreateBindableProperty<PastOrderCardComponent, SolbeLioMemberBalanceModel>(view => view.MemberBalanceModel);

        public SolbeLioMemberBalanceModel MemberBalanceModel
        {
            get => (SolbeLioMemberBalanceModel)GetValue(MemberBalanceModelProperty);
            set => SetValue(MemberBalanceModelProperty, value);
        }

        public PastOrderCardComponent()
        {
            // This assigns ItemsCountLabel from the XAML, which the change handler writes to.
            InitializeComponent();
        }

        private void PastOrderPropertyChanged()
        {
            // A null order returns early, so the label keeps whatever text the last non-null order
            // gave it.
            if (PastOrder is null)
            {
                return;
            }

            // With ItemsCount 1 the singular text is used as is; with 3, or 0, the plural format
            // text gets the count inserted.
            ItemsCountLabel.Text = PastOrder.ItemsCount == 1 ? TextResources.PastOrderCardComponentItemLabelText : string.Format(TextResources.PastOrderCardComponentItemsLabelText, PastOrder.ItemsCount);
        }
    }
}
