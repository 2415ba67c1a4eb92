using System.CodeDom.Compiler;
using Xamarin.Forms.PancakeView;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.Helpers;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups
{
    public partial class MenuFlowMultiSelectPopup
    {
        /// <summary>
        /// Exposed so the add-option tile's dashed border can bind to it through the page
        /// reference; computed once per popup.
        /// </summary>
        public DashPattern BorderDashPattern { get; } = PancakeBorderDashHelper.GetDashPattern(2);
        
        /// <summary>
        /// InitializeComponent must run after base construction so bindings resolve against the
        /// supplied view model.
        /// </summary>
        public MenuFlowMultiSelectPopup(MenuFlowMultiSelectViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
