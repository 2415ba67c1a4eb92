namespace SolbeLio.Xamarin.Forms.CoreModule.Effects
{
    using global::Xamarin.Forms;

    /// <summary>
    /// CollectionView scroll of Pressed item is not possible by default. This effect re-enables scroll.
    /// </summary>
    public class CollectionViewDisabledScrollEffect : RoutingEffect
    {
        #region Constructors

        /// <summary>
        /// The resolution id has to match the id the platform effect is exported under, or the
        /// effect is not applied.
        /// </summary>
        public CollectionViewDisabledScrollEffect()
            : base($"SolbeLio.{nameof(CollectionViewDisabledScrollEffect)}")
        {
        }

        #endregion

        #region Private static members

        /// <summary>
        /// Holds the same id the constructor passes to the base class.
        /// </summary>
        private const string EffectId = $"SolbeLio.{nameof(CollectionViewDisabledScrollEffect)}";

        #endregion
    }
}
