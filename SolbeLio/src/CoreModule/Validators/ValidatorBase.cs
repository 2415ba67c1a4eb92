/*
 * Holds a value and a list of validation rules, running every rule when Value is assigned or
 * Validate is called. The combined result goes to IsValid, which publishes to IsValidChanged, and
 * FirstErrorMessage is re-announced after each pass. Disposing releases the subject behind
 * IsValidChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using MITAREL.Agnostics.BaseObjects;
using SolbeLio.CoreModule.Validators.Rules;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.CoreModule.Validators;

public abstract class ValidatorBase<TValue> : NotifyPropertyChanged, IDisposable
{
    private readonly MitarelSubject<bool> _isValidChangedSubject = new(null);
    private bool _isDisposed;

    public IObservable<bool> IsValidChanged =>
        _isValidChangedSubject;

    public ConcurrentObservableList<IValidationRule<TValue>> Rules { get; }
    
    public string? FirstErrorMessage =>
        Rules.FirstOrDefault(x => !x.IsValid)?.InvalidText;

    private TValue? _value = default;
    public TValue? Value
    {
        get => _value;
        set => SetProperty(ref _value, value, () => ValidateRules(value));
    }

    /// <summary>
    /// Starts false, so IsValid reads false until the first validation pass, even with no rules.
    /// </summary>
    private bool _isValid;
    public bool IsValid
    {
        get => _isValid;
        private set => SetProperty(ref _isValid, value, () => _isValidChangedSubject.OnNext(value));
    }

    protected ValidatorBase(IEnumerable<IValidationRule<TValue>> rules)
    {
        Rules = new ConcurrentObservableList<IValidationRule<TValue>>(rules);
    }

    public void Validate()
    {
        ValidateRules(Value);
    }

    private void ValidateRules(TValue value)
    {
        // Every rule runs without stopping at a failure, keeping each rule's IsValid and
        // InvalidText current for FirstErrorMessage.
        foreach (var rule in Rules)
        {
            rule.Validate(value);
        }

        // An empty rule list yields true.
        IsValid = Rules.All(rule => rule.IsValid);
        OnPropertyChanged(nameof(FirstErrorMessage));
    }

    protected virtual void Dispose(bool disposing)
    {
        // Makes repeated Dispose calls harmless.
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            _isValidChangedSubject.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
