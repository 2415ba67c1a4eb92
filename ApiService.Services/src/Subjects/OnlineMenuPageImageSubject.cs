/*
 * Declares a subject type for OnlineMenuPageImage values, built by passing null to the
 * MitarelSubject base constructor.
 */
using ApiService.Interfaces.Models;
using StrongInject;
using System.Reactive.Subjects;
using MITAREL.Core.Abstractions.Subjects;
using MITAREL.DependencyInjection.Abstractions;

namespace ApiService.Services.Subjects
{
    public class OnlineMenuPageImageSubject : MitarelSubject<OnlineMenuPageImage>
    {
        public OnlineMenuPageImageSubject() : base(null)
        {
        }
    }
}
