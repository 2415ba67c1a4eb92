/*
 * Popup page for a multi-select view model that hands the view model to its swipe-to-dismiss base
 * and exposes a dash pattern.
 */
using System.CodeDom.Compiler;
using Microsoft.Maui.Controls.Shapes;
using SolbeLio.OrderingModule.ViewModels;
using NORRATEC.Mvvm.Maui.BaseObjects;

namespace SolbeLio.Maui.OrderingModule.Popups
{
    public partial class MenuFlowMultiSelectPopup : SwipeToDismissNorratecPopupPage<MenuFlowMultiSelectViewModel>
    {
        /// <summary>
        /// Read as a stroke dash array, [2, 2] alternates dashes and gaps two stroke-thicknesses
        /// long.
        /// </summary>
        public DoubleCollection BorderDashPattern { get; } = [2, 2];
        
        public MenuFlowMultiSelectPopup(MenuFlowMultiSelectViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
