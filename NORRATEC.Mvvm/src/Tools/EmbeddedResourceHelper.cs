/*
 * Finds embedded image and audio resources in the application assembly and in the referenced
 * assemblies whose company attribute matches a fixed value, gets a stream for each at load time,
 * and serves later lookups from that cache. LoadAppResources must run first. It records the
 * application assembly, walks the reference tree with GetAssembliesTree and MatchAssemblyCompany,
 * and keeps only assemblies that hold .png or .mp3 resources. It then builds a dictionary keyed by
 * assembly simple name, then by resource name. All state is static, so the whole process shares
 * one cache. GetStreamFromEmbeddedResource looks in one assembly or searches them all, and returns
 * the result of CopyToMemoryStream.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reflection;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Extensions;

namespace NORRATEC.Mvvm.Tools
{
    public static class EmbeddedResourceHelper
    {
        #region Private Properties

        /// <summary>
        /// The outer key is the assembly simple name from GetAssemblyKey and the inner key is the
        /// full manifest resource name. A read goes through Guard, whose message asks for
        /// LoadAppResources to be called first.
        /// </summary>
        private static ImmutableDictionary<string, ImmutableDictionary<string, Stream>> ResourcesStreamsDictionary
        {
            get => _resourcesStreamsDictionary.Guard(nameof(_resourcesStreamsDictionary), "EmbeddedResourceHelper requires to be initialized first using LoadAppResources method.");
            set => _resourcesStreamsDictionary = value;
        }

        /// <summary>
        /// Set by LoadAppResources; once it is non-null, later calls to that method return without
        /// doing anything.
        /// </summary>
        private static Assembly ApplicationAssembly { get; set; }

        private static ImmutableDictionary<string, ImmutableDictionary<string, Stream>> _resourcesStreamsDictionary;

        #endregion

        #region Private Static Methods

        #region Method: LoadResourcesStreams(...)
        /// <summary>
        /// The stream for every matching resource is fetched here and kept in the cache, and
        /// nothing here disposes those streams. Assemblies with no matching resource get no entry.
        /// The finished immutable dictionary is stored in one assignment.
        /// </summary>
        private static void LoadResourcesStreams(IEnumerable<Assembly> assemblies)
        {
            var dictionary = new Dictionary<string, ImmutableDictionary<string, Stream>>();

            foreach (var assembly in assemblies)
            {
                var manifests = assembly.GetManifestResourceNames()
                                        .Where(MatchResourcesExtension)
                                        .ToDictionary(resourceName => resourceName, assembly.GetManifestResourceStream);

                // Add throws on a repeated key, so two assemblies that share a simple name cannot
                // both be cached.
                if (manifests.Any())
                    dictionary.Add(GetAssemblyKey(assembly), manifests.ToImmutableDictionary());
            }

            ResourcesStreamsDictionary = dictionary.ToImmutableDictionary();
        }
        #endregion

        #endregion
        #region Private Static Fields

        /// <summary>
        /// Full names already visited by GetAssembliesTree; a second visit to the same name returns
        /// empty, which stops cycles and repeated walks.
        /// </summary>
        private static readonly HashSet<string> CheckedAssemblyNames;
        /// <summary>
        /// Result of the company check for each full name, so each reference is loaded and
        /// inspected once.
        /// </summary>
        private static readonly Dictionary<string, (bool matches, Assembly assembly)> MatchedAssemblies;

        #endregion

        #region Public Static Constructors

        static EmbeddedResourceHelper()
        {
            CheckedAssemblyNames = new HashSet<string>();
            MatchedAssemblies = new Dictionary<string, (bool, Assembly)>();
        }

        #endregion
        #region Public Static Methods

        #region Method: LoadAppResources(...)
        /// <summary>
        /// Only the first call with a non-null assembly takes effect, because ApplicationAssembly
        /// is checked before it is set; a later call with a different assembly is ignored.
        /// </summary>
        public static void LoadAppResources(Assembly applicationAssembly)
        {
            if (ApplicationAssembly is not null) return;

            ApplicationAssembly = applicationAssembly;

            var assemblies = GetAssemblies();
            LoadResourcesStreams(assemblies);
        }
        #endregion

        #region Method: GetStreamFromEmbeddedResource(...)
        /// <summary>
        /// A null or empty id returns null. When an assembly is given, either dictionary indexer
        /// throws KeyNotFoundException if the assembly name or the id is missing. Without an
        /// assembly, a miss returns null. The caller gets what CopyToMemoryStream yields, never the
        /// cached stream itself.
        /// </summary>
        public static Stream GetStreamFromEmbeddedResource(string embeddedResourceId, Assembly assembly = null)
        {
            if (string.IsNullOrEmpty(embeddedResourceId)) return null;

            Stream resourceStream = assembly is not null
                                    ? ResourcesStreamsDictionary[GetAssemblyKey(assembly)][embeddedResourceId]
                                    : FindResourceStreamById(embeddedResourceId);

            if (resourceStream is null) return null;

            return resourceStream.CopyToMemoryStream();
        }
        #endregion

        #endregion

        #region Private Static Methods

        #region Method: GetAssemblies(...)
        /// <summary>
        /// Puts the application assembly first, followed by every company-matched assembly
        /// reachable from it. The filter drops assemblies with no .png or .mp3 resource, and ToList
        /// materializes the result so each assembly's resource names are checked once.
        /// </summary>
        private static IEnumerable<Assembly> GetAssemblies()
        {
            return ApplicationAssembly.Yield()
                                      .Concat(GetAssembliesTree(ApplicationAssembly))
                                      .Where(assembly => assembly.GetManifestResourceNames().Any(MatchResourcesExtension))
                                      .ToList();
        }
        #endregion

        #region Method: GetAssembliesTree(...)
        /// <summary>
        /// Depth-first walk that returns the direct references passing the company check, followed
        /// by deeper matches that are not already direct references. Example: App references A and
        /// B, and A references C and B. The walk of A returns C and B, while B's own walk returns
        /// empty because it was already visited. After B is excluded as a direct reference, App's
        /// result is A, B, C. A reference that fails the check ends that branch.
        /// </summary>
        private static IEnumerable<Assembly> GetAssembliesTree(Assembly assembly)
        {
            // Prevent circular reference.
            if (!CheckedAssemblyNames.Add(assembly.FullName)) return new List<Assembly>().AsReadOnly();

            var referencedAssemblyNames = assembly.GetReferencedAssemblies();

            // Get recursively all assemblies that match the company.
            var referencedAssemblies = referencedAssemblyNames.Select(MatchAssemblyCompany)
                                                              .Where(tuple => tuple.matches == true)
                                                              .Select(tuple => tuple.assembly)
                                                              .ToList();

            // A leaf, or an assembly whose references all fail the company check, ends the
            // recursion here.
            if (referencedAssemblies.Count == 0) return new List<Assembly>().AsReadOnly();

            // DistinctBy merges assemblies reached through several branches, comparing full names.
            var matchedReferencedAssemblies = referencedAssemblies.Select(GetAssembliesTree)
                                                                  .SelectMany(assemblies => assemblies)
                                                                  .DistinctBy(bb => bb.FullName)
                                                                  .Where(x => referencedAssemblies.All(referenceAssembly => referenceAssembly.FullName != x.FullName))
                                                                  .ToList();

            if (matchedReferencedAssemblies.Count > 0) referencedAssemblies.AddRange(matchedReferencedAssemblies);

            return referencedAssemblies;
        }
        #endregion

        #region Method: MatchResourcesExtension(...)
        // Match any resource with the supported extensions.
        private static bool MatchResourcesExtension(string resourceName) => ImageTools.MatchImageExtension(resourceName) || AudioTools.MatchAudioExtension(resourceName);
        #endregion

        #region Method: MatchAssemblyCompany(...)
        /// <summary>
        /// Assembly.Load is called only when the reference's full name is not already cached; the
        /// loaded assembly then goes through the second overload, which caches it.
        /// </summary>
        private static (bool matches, Assembly assembly) MatchAssemblyCompany(AssemblyName assemblyName)
        {
            return MatchedAssemblies.TryGetValue(assemblyName.FullName, out var tuple)
                          ? tuple
                          : MatchAssemblyCompany(Assembly.Load(assemblyName));
        }

        /// <summary>
        /// A match needs an AssemblyCompanyAttribute whose Company equals a fixed string exactly;
        /// an assembly without the attribute does not match. Both outcomes are cached, so a
        /// rejected assembly is not inspected again.
        /// </summary>
        private static (bool matches, Assembly assembly) MatchAssemblyCompany(Assembly assembly)
        {
            if (MatchedAssemblies.TryGetValue(assembly.FullName, out var tuple)) return tuple;

            var companyAttribute = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true)
                                           .OfType<AssemblyCompanyAttribute>()
                                           .FirstOrDefault();

            var matches = companyAttribute is not null && companyAttribute.Company == "Task Retail Technology";
            var newTuple = (matches: matches, assembly: assembly);

            // Add cannot hit an existing key, because a cached name already returned above.
            MatchedAssemblies.Add(assembly.FullName, newTuple);

            return newTuple;
        }
        #endregion

        #region Method: FindResourceStreamById(...)
        /// <summary>
        /// Returns the first hit across all cached assemblies. ImmutableDictionary does not
        /// enumerate in insertion order, so if two assemblies hold the same id, load order does not
        /// decide which stream is returned.
        /// </summary>
        private static Stream FindResourceStreamById(string embeddedResourceId)
        {
            foreach (var assemblyKeyValuePair in ResourcesStreamsDictionary)
            {
                if (assemblyKeyValuePair.Value.TryGetValue(embeddedResourceId, out var stream)) return stream;
            }

            return null;
        }
        #endregion

        #region Method: GetAssemblyKey(...)
        /// <summary>
        /// Uses the simple name only, without version or culture, so every version of an assembly
        /// maps to the same key.
        /// </summary>
        private static string GetAssemblyKey(Assembly assembly) => assembly.GetName().Name;
        #endregion

        #endregion
    }
}
