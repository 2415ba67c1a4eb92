/*
 * Holds a value and a list of rules, and recomputes validity whenever the value or the rule set
 * changes. Setting Value runs ValidateRules through SetProperty's callback, and SetRules replaces
 * the rules and then revalidates the current value. ValidateRules has each rule update its own
 * IsValid, then sets the validator's IsValid and raises FirstErrorMessage. ValueChanged and
 * IsValidChanged expose those property changes as observables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using NORRATEC.Mvvm.Interfaces.Validation;
using NORRATEC.Mvvm.Interfaces.Validation.Rules;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Collections.Concurrent;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;

namespace NORRATEC.Mvvm.Validation
{
    public abstract class ValidatorBase<TValue> : NotifyPropertyChanged
    {
        #region Private Fields

        private readonly TValue _defaultValue;

        private TValue _value;
        private bool _isValid;

        #endregion

        #region Public Properties

        /// <summary>
        /// Each read builds a new observable from property-change events that emits the property's
        /// current value rather than the event data.
        /// </summary>
        public IObservable<TValue> ValueChanged => this.GetPropertyChangedObservable(nameof(Value)).Select(_ => Value);
        public IObservable<bool> IsValidChanged => this.GetPropertyChangedObservable(nameof(IsValid)).Select(_ => IsValid);

        public ConcurrentObservableList<IValidationRule<TValue>> Rules { get; }

        /// <summary>
        /// Returns the text of the first failing rule in list order, or null when every rule passes
        /// or there are no rules.
        /// </summary>
        public string FirstErrorMessage => Rules.FirstOrDefault(rule => rule.IsValid == false)?.InvalidText;

        public TValue Value
        {
            get => _value;
            set => SetProperty(ref _value, value, () => ValidateRules(value));
        }

        public bool IsValid
        {
            get => _isValid;
            private set => SetProperty(ref _isValid, value);
        }

        #endregion

        #region Protected Constructors

        protected ValidatorBase(TValue defaultValue = default)
        {
            _defaultValue = defaultValue;
            _value = _defaultValue;

            Rules = new ();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Assigns through Value so the rules run again for the default.
        /// </summary>
        public void Reset()
        {
            Value = _defaultValue;
        }

        #endregion

        #region Protected Methods

        protected void SetRules(IEnumerable<IValidationRule<TValue>> rules)
        {
            Rules.ReplaceWith(rules);
            // Raised by hand so listeners on Rules learn that the list was replaced.
            OnPropertyChanged(nameof(Rules));

            ValidateRules(Value);
        }

        #endregion
        #region Private Methods

        private void ValidateRules(TValue value)
        {
            // Rules are validated concurrently, so a rule should touch only its own state.
            // Parallel.ForEach returns only after every rule has run, so the All below sees fresh
            // results; with no rules, All returns true.
            Parallel.ForEach(Rules, rule => rule.Validate(value));

            IsValid = Rules.All(rule => rule.IsValid == true);

            // Raised every time, because the first failing rule can change while IsValid stays the
            // same.
            OnPropertyChanged(nameof(FirstErrorMessage));
        }

        #endregion
    }
}
