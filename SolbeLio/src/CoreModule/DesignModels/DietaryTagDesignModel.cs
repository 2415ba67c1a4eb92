/*
 * Keeps only a dietary tag's name, copied once at construction, plus a selection flag written
 * through the base SetProperty; later changes to the tag do not reach Name.
 */
using ApiService.DTO.Dietary;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.DesignModels
{
    public class DietaryTagDesignModel : NotifyPropertyChanged
    {
        private bool _isSelected;

        public DietaryTagDesignModel(DietaryTag dietaryTag)
        {
            Name = dietaryTag.Name;
        }

        public string Name { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
