/*
 * Gives a downloaded item's URL and passes its data as a MemoryStream to caller-supplied actions;
 * disposable.
 */
using System;
using System.IO;

namespace ApiService.Common.Interfaces
{
    public interface IMitarelDownloadResult : IDisposable
    {
        Uri Url { get; }
        void UseDataStream(Action<MemoryStream> streamAction);
        T UseDataStream<T>(Func<MemoryStream, T> streamAction);
    }
}
