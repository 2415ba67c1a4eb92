/*
 * A display model for an offer: title, description, an exclusivity flag and two images. The
 * constructor wraps each of the list and details image Uris in its own NorratecImageSource, and
 * every value is read-only after construction.
 */
using System;
using NORRATEC.Mvvm.Models;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Models;

public class OfferModel : NotifyPropertyChanged
{
    public string Title { get; }
    public string Description { get; }
    public bool IsExclusive { get; }
    public NorratecImageSource ListImage { get; }
    public NorratecImageSource DetailsImage { get; }
    
    public OfferModel(string title, string description, bool isExclusive, Uri listImage, Uri detailsImage)
    {
        Title = title;
        Description = description;
        IsExclusive = isExclusive;
        ListImage = new NorratecImageSource(listImage);
        DetailsImage = new NorratecImageSource(detailsImage);
    }
}
