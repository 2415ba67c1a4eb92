using System;
using System.Reflection;
using Flurl.Http.Configuration;

namespace ApiService.Core.Configuration
{
    public static class FlurlClientBuilderExtensions
    {
        // Flurl.Http 4.0.2's FlurlClientBuilder keeps the factory that makes its HttpClient and inner
        // handler in this field and offers no setter for it.
        private static readonly FieldInfo FactoryField =
            typeof(FlurlClientBuilder).GetField("_factory", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Makes the clients this builder builds come from the given factory: their HttpClient and the
        /// inner handler beneath Flurl's middleware.
        /// </summary>
        public static IFlurlClientBuilder WithFactory(this IFlurlClientBuilder builder, Func<IFlurlClientFactory> factory)
        {
            FactoryField.SetValue(builder, factory());
            return builder;
        }
    }
}
