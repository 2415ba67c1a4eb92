/*
 * Wraps one order type (id, description, category) as an option that is fixed after construction
 * except for its selection flag, and treats two options as the same when their OrderTypeId
 * matches, so collections can find an option by id alone.
 */
using System;
using MITAREL.Core;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Extensions;
using System.ComponentModel;
using ApiService.DTO.Enums;

namespace SolbeLio.OrderingModule.DesignModels
{
    /// <summary>
    /// Design model for order type selection
    /// </summary>
    public class OrderTypeDesignModel : NotifyPropertyChanged, IEquatable<OrderTypeDesignModel>
    {
        /// <summary>
        /// Backing field for IsSelected, the only state that can change after construction.
        /// </summary>
        private bool _isSelected;

        public int OrderTypeId { get; }
        public string OrderTypeDescription { get; }
        public OrderTypeCategory Category { get; }
        
        /// <summary>
        /// Selected state for UI binding
        /// </summary>
        public bool IsSelected 
        { 
            get => _isSelected; 
            set => SetProperty(ref _isSelected, value); 
        }

        public OrderTypeDesignModel(int orderTypeId, string orderTypeDescription, OrderTypeCategory category)
        {
            OrderTypeId = orderTypeId;
            OrderTypeDescription = orderTypeDescription;
            Category = category;
        }

        /// <summary>
        /// Compares OrderTypeId only, ignoring description, category and IsSelected, so options
        /// 3/"A" and 3/"B" are equal.
        /// </summary>
        public bool Equals(OrderTypeDesignModel other)
        {
            if (other is null) return false;
            return OrderTypeId == other.OrderTypeId;
        }

        /// <summary>
        /// An object of any other type becomes null through the as cast and so compares unequal.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as OrderTypeDesignModel);
        /// <summary>
        /// Hashes the same id Equals compares, so equal options always produce equal hash codes.
        /// </summary>
        public override int GetHashCode() => OrderTypeId.GetHashCode();
    }
}
