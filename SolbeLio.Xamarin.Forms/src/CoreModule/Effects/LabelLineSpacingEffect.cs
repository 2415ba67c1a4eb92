/*
 * Routing effect resolved by the id "SolbeLio.LabelLineSpacingEffect", carrying a LineSpacing
 * value for the platform effect registered under that id.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Effects
{
    using global::Xamarin.Forms;

    public class LabelLineSpacingEffect : RoutingEffect
    {
        #region Constructors

        public LabelLineSpacingEffect()
            : base($"SolbeLio.{nameof(LabelLineSpacingEffect)}")
        {
        }

        #endregion

        #region Public Properties

        public double LineSpacing { get; set; }

        #endregion
    }
}
