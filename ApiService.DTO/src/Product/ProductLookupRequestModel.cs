/*
 * Filters and paging for a product lookup. LocationNo, MemberId, PriceLevelId, IsActive,
 * PricingDate and IncludeBarcodes are nullable and can stay null, while PageNo and PageSize are
 * plain ints that default to zero.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Args;

namespace ApiService.DTO.Product;

public class ProductLookupRequestModel
{
    public int? LocationNo { get; set; }
    public string Filter { get; set; }
    public IEnumerable<int> FamilyIds { get; set; }
    public long? MemberId { get; set; }

    public int? PriceLevelId { get; set; }

    public bool? IsActive { get; set; }
    public DateTime? PricingDate { get; set; }

    public TagFilterArgs TagFilterArgs { get; set; }

    public bool? IncludeBarcodes { get; set; }

    public int PageNo { get; set; }
    public int PageSize { get; set; }
}
