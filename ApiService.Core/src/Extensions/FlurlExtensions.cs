/*
 * Helpers for building Flurl requests and query strings. Requests from CreateRequest ask for JSON
 * and accept any status code without throwing, so callers must check the status themselves. The
 * Url helpers add collection, paging and tag-filter parameters by changing the passed Url and
 * returning it for chaining. They skip any value that is null or empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiService.DTO.Args;
using Flurl;
using Flurl.Http;
using MITAREL.Agnostics.Abstractions.Extensions;

namespace ApiService.Core.Extensions
{
    public static class FlurlExtensions
    {
        public static IFlurlRequest CreateRequest(this IFlurlClient client, Url query)
            => client.Request(query).AllowAnyHttpStatus().AcceptJson();

        public static IFlurlRequest AcceptJson(this IFlurlRequest request) => request.WithHeader("Accept", "application/json");

        public static IFlurlRequest AcceptImages(this IFlurlRequest request) => request.WithHeader("Accept", "image/*");

        public static async Task<string> GetRawContentAsync(this IFlurlResponse responseMessage)
            => responseMessage != null ? await responseMessage.GetStringAsync() : string.Empty;

        /// <summary>
        /// Collections of int, long and string are sorted ascending first, so the same ids always
        /// give the same query string whatever their input order. For example, ids 3, 1, 2 are
        /// written as 1, 2, 3. Other element types pass through in their own order, and Flurl
        /// writes the enumerable as a repeated parameter.
        /// </summary>
        public static Url SetCollectionQueryParam(this Url url, string paramName, IEnumerable collection) 
            => url.SetQueryParam(paramName, collection switch {
                IEnumerable<int> x => x.OrderBy(x => x),
                IEnumerable<long> x => x.OrderBy(x => x),
                IEnumerable<string> x => x.OrderBy(x => x),
                _ => collection
            });

        /// <summary>
        /// Only non-null arguments are added. For example, pageNo 2 without a pageSize gives just
        /// pagingArgs.pageNo=2.
        /// </summary>
        public static Url SetPagingArgsQueryParam(this Url url, int? pageNo = null, int? pageSize = null)
        {
            if (pageNo != null) url.SetQueryParam("pagingArgs.pageNo", pageNo);
            if (pageSize != null) url.SetQueryParam("pagingArgs.pageSize", pageSize);

            return url;
        }

        /// <summary>
        /// A null pagingArgs passes two nulls, so the Url is returned without paging parameters.
        /// </summary>
        public static Url SetPagingArgsQueryParam(this Url url, PagingArgs pagingArgs)
            => url.SetPagingArgsQueryParam(pagingArgs?.PageNo, pagingArgs?.PageSize);

        public static Url SetTagFilterArgsQueryParam(this Url url, TagFilterArgs tagFilterArgs)
        {
            if (tagFilterArgs is null) return url;
            
            // Include and exclude lists are added independently, and each is left out when it is
            // null or empty.
            if (!tagFilterArgs.IncludeTagIds.IsNullOrEmpty()) url.SetCollectionQueryParam("tagFilterArgs.includeTagIds", tagFilterArgs.IncludeTagIds); 
            if (!tagFilterArgs.ExcludeTagIds.IsNullOrEmpty()) url.SetCollectionQueryParam("tagFilterArgs.excludeTagIds", tagFilterArgs.ExcludeTagIds); 

            return url;
        }
    }
}
