/*
 * Skips the first emission only when the observable is itself a behavior subject, whose current
 * value is replayed to each new subscriber; other sources, including wrapped subjects, pass
 * through unchanged.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Extensions
{
    public static class RxExtensions
    {
        public static IObservable<T> SkipInitialValueIfBehaviorSubject<T>(this IObservable<T> observable)
            => observable is IMitarelBehaviorSubject<T> || observable is BehaviorSubject<T>
                ? observable.Skip(1)
                : observable;
    }
}
