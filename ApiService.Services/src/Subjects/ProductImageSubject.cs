/*
 * Declares a subject type for ProductImage values, built by passing null to the MitarelSubject
 * base constructor.
 */
using System.Reactive.Subjects;
using ApiService.Interfaces.Models;
using StrongInject;
using MITAREL.DependencyInjection.Abstractions;
using MITAREL.Core.Abstractions.Subjects;

namespace ApiService.Services.Subjects
{
    public class ProductImageSubject : MitarelSubject<ProductImage>
    {
        public ProductImageSubject() : base(null)
        {
        }
    }
}
