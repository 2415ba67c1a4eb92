/*
 * Location model that extends LocationModelBase with a display name, the location's virtual
 * locations and bindable per-user state: map selection, favourite flag, distance and filtered
 * virtual brands. It can be built from an online-ordering DTO or from a cached copy. Both paths
 * turn missing virtual locations into an empty sequence and start with no brands. Callers then
 * fill the per-user state through SetIsFavourite, SetDistance and SetVirtualBrands, and each
 * change goes through SetProperty so bound views are notified.
 */
using ApiService.DTO.Location;
using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Models;
using BusinessLogic.Interfaces.FutureOrdering;
using NORRATEC.Extensions;
using NORRATEC.Interfaces.Models;
using SolbeLio.CoreModule.Cache;
using MITAREL.Agnostics.Extensions;
using MITAREL.Agnostics.Abstractions.Extensions;

namespace SolbeLio.CoreModule.Models
{
    public sealed class SolbeLioLocationModel : LocationModelBase
    {
        /// <summary>
        /// Never null after construction, because both constructors default it to empty;
        /// SetVirtualBrands uses it both to filter brands and to order them.
        /// </summary>
        private readonly IEnumerable<VirtualLocationBusinessModel> _virtualLocations;
        private IReadOnlyList<SolbeLioVirtualBrand> _virtualBrands;
        private double? _distance;
        private bool _isSelectedOnMap;
        private bool _isFavorite;

        public string FriendlyName { get; }

        public IReadOnlyList<SolbeLioVirtualBrand> VirtualBrands
        {
            get => _virtualBrands;
            private set => SetProperty(ref _virtualBrands, value);
        }

        public double? Distance
        {
            get => _distance;
            private set => SetProperty(ref _distance, value);
        }

        public bool IsSelectedOnMap
        {
            get => _isSelectedOnMap;
            set => SetProperty(ref _isSelectedOnMap, value);
        }

        public bool IsFavorite
        {
            get => _isFavorite;
            set => SetProperty(ref _isFavorite, value);
        }

        public SolbeLioLocationModel(OnlineOrderingLocationModel onlineOrderingLocationModel, IFutureOrderingConfiguration configuration)
            : base(onlineOrderingLocationModel, configuration)
        {
            _virtualLocations = onlineOrderingLocationModel.VirtualLocations ?? [];
            FriendlyName = GetFriendlyName();
            VirtualBrands = new List<SolbeLioVirtualBrand>().AsReadOnly();
        }

        public SolbeLioLocationModel(CacheableSolbeLioLocationModel cachedSolbeLioLocation)
            : base(cachedSolbeLioLocation)
        {
            _virtualLocations = cachedSolbeLioLocation.VirtualLocations ?? [];
            FriendlyName = GetFriendlyName();
            VirtualBrands = new List<SolbeLioVirtualBrand>().AsReadOnly();
        }

        public IEnumerable<VirtualLocationBusinessModel> GetVirtualLocations()
        {
            return _virtualLocations;
        }

        public void SetIsFavourite(int? favouriteLocationId)
        {
            // A null favourite id never matches, so passing null clears the flag; LocationNo 12
            // with id 12 gives true.
            IsFavorite = LocationNo == favouriteLocationId;
        }

        public void SetVirtualBrands(IEnumerable<SolbeLioVirtualBrand> virtualBrands)
        {
            // Null or empty input resets the brands to an empty list rather than keeping the old
            // ones.
            if (virtualBrands.IsNullOrEmpty())
            {
                VirtualBrands = new List<SolbeLioVirtualBrand>().AsReadOnly();
                return;
            }
            
            // Keeps only brands whose Id equals some virtual location's LocationNo, then orders
            // them by that location's DisplayIndex: with locations 7 (index 2) and 3 (index 1),
            // brands 7 and 3 come out as 3, 7.
            var filtered = virtualBrands.Where(virtualBrand => _virtualLocations.Any(virtualLocation => virtualLocation.LocationNo == virtualBrand.Id));
            var sortList = _virtualLocations.OrderBy(virtualLocation => virtualLocation.DisplayIndex).Select(virtualLocation => virtualLocation.LocationNo).ToList();

            VirtualBrands = new List<SolbeLioVirtualBrand>(filtered.OrderBy(virtualBrand => sortList.IndexOf(virtualBrand.Id))).ToReadOnlyList();
        }

        public void SetDistance(NorratecPosition position, bool isMetricSystem)
        {
            // The unit choice is passed straight through to GetDistanceToTarget, measured from
            // this location's Position.
            Distance = Position.GetDistanceToTarget(position, isMetricSystem);
        }
        
        /// <summary>
        /// Prefers Name, falls back to Description, and yields an empty string when both are
        /// missing.
        /// </summary>
        private string GetFriendlyName()
        {
            if (!string.IsNullOrEmpty(Name))
            {
                return Name;
            }

            return Description ?? string.Empty;
        }
    }
}
