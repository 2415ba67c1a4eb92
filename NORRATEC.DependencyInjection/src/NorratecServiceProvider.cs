/*
 * Holds one process-wide dependency container and sends every resolve request to it.
 * RegisterServices must run first: it builds the container and takes an ILogger from it, and later
 * calls throw until Release clears it. Each resolve method checks which StrongInject container
 * interface the container implements for the requested type, then resolves through it or throws;
 * ResolveOrDefault returns null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NORRATEC.DependencyInjection.Abstractions;
using NORRATEC.Logging.Abstractions;
using StrongInject;

namespace NORRATEC.DependencyInjection
{
    public class NorratecServiceProvider : INorratecServiceProvider, IDisposable
    {
        private static readonly object SyncRoot = new();
        private static NorratecServiceProvider _instance;
        private IDisposable _provider;
        private ILogger _logger;
        private bool _isDisposed;

        /// <summary>
        /// Double-checked locking: the unlocked null test skips the lock once the instance exists,
        /// and the ??= inside the lock stops two racing threads from each building one.
        /// </summary>
        public static NorratecServiceProvider Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        _instance ??= new NorratecServiceProvider();
                    }
                }

                return _instance;
            }
        }

        private NorratecServiceProvider()
        {
        }

        public TContainer RegisterServices<TContainer>() where TContainer : class, IDisposable, IContainer<ILogger>, new()
        {
            if (_provider == null)
            {
                _provider = new TContainer();
                // The generic constraint makes TContainer an IContainer<ILogger>, so this resolve
                // never reaches the throw path.
                _logger = ResolveService<ILogger>();
                return (TContainer) _provider;
            }

            var error = new InvalidOperationException("Provider is already configured");
            _logger?.Log(error);
            throw error;
        }

        public T ResolveService<T>()
        {
            if (_provider is IContainer<T> service)
            {
                return service.Resolve().Value;
            }

            throw new InvalidOperationException($"Couldn't resolve type: {typeof(T).FullName}");
        }

        public T ResolveOrDefault<T>() where T : class
        {
            if (_provider is not IContainer<T>)
            {
                return null;
            }

            return ResolveService<T>();
        }

        public IEnumerable<T> ResolveServices<T>()
        {
            // Collections resolve only when the container implements IContainer of an array of T,
            // with no fallback.
            if (_provider is IContainer<T[]> service)
            {
                return service.Resolve().Value;
            }

            throw new InvalidOperationException($"Couldn't resolve collection of type: {typeof(T).FullName}");
        }

        public async Task<T> ResolveServiceAsync<T>()
        {
            if (_provider is IAsyncContainer<T> service)
            {
                return (await service.ResolveAsync()).Value;
            }

            // Falls back to the synchronous path, which throws if the container implements neither
            // interface.
            return ResolveService<T>();
        }

        public void Release()
        {
            _provider?.Dispose();
            // Clearing the field lets RegisterServices configure a new container afterwards.
            _provider = null;
        }

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here without touching the container again.
            if (_isDisposed)
            {
                return;
            }
            
            if (disposing)
            {
                _provider?.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
