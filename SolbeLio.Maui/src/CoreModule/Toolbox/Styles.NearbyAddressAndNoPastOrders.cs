/*
 * Nested immutable records inside the abstract partial Styles record bundle MAUI Style, Color,
 * Shadow and sizing values, one record per UI component, so each component gets its look as a
 * single value with record equality.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        
        /// <summary>
        /// Pairs each label's Style with its own Color, and gives the action label a second color
        /// for its disabled state; the positional constructor needs all eight values.
        /// </summary>
        public record NearbyAddressComponentStyle(
            Style HeaderLabelStyle,
            Color HeaderLabelColor,
            Style ActionLabelStyle,
            Color ActionLabelColor,
            Color ActionLabelDisabledColor,
            Style AddressLabelStyle,
            Color AddressLabelColor,
            Color LocationPermissionLabelColor
        )
        {
                
        }

        /// <summary>
        /// The image is sized by raw height and width doubles plus an IShape, and none of them are
        /// range-checked here.
        /// </summary>
        public record NoPastOrdersComponentStyle(
            Style TitleStyle,
            Color TitleColor,

            Style DescriptionStyle,
            Color DescriptionColor,

            IShape ImageShape,
            double ImageHeight,
            double ImageWidth
        )
        {
            
        }
        
        public partial record CurrentlyPlacedOrderSummaryGuestTileStyle(
            Color BackgroundColor,
            Shadow Shadow,
            
            Color HeaderLabelColor,
            Style HeaderLabelStyle,
            
            Color FirstNameLabelColor,
            Style FirstNameLabelStyle,

            Color MobileNumberLabelColor,
            Style MobileNumberLabelStyle,

            Color EmailLabelColor,
            Style EmailLabelStyle,

            Color DividerColor,

            Color DetailsLabelColor,
            Style DetailsLabelStyle
        )
        {
            
        }
    }
}
