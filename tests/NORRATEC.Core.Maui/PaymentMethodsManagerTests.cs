/*
 * Tests of PaymentMethodsManager over an in-memory secure storage: which saved card is flagged as
 * recently used, where it goes in the list, and how adding, removing and clearing cards behave.
 */
using ApiService.Core.Authentication;
using NORRATEC.Core.Auth;
using NORRATEC.Core.Maui.Payments;
using Tests.NORRATEC.Services.Maui;

namespace Tests.NORRATEC.Core.Maui;

/// <summary>
/// The saved cards, kept as one list in a secure storage held in memory.
/// </summary>
public class PaymentMethodsManagerTests
{
    /// <summary>
    /// xUnit builds a new test class instance for each test, so each test starts with an empty
    /// storage.
    /// </summary>
    private readonly PaymentMethodsManager _manager = new(new TestLogger(), new MemoryStorage());

    [Fact]
    public async Task The_recently_used_card_is_the_only_one_flagged_and_goes_last()
    {
        await _manager.ReplacePaymentMethodsWithAsync([Card(1, recentlyUsed: true), Card(2), Card(3)]);

        // Card 2 takes the flag from card 1 and moves to the end, which gives 1, 3, 2.
        await _manager.SetPaymentMethodToRecentlyUsedAsync(2);

        var cards = (await _manager.GetPaymentMethodsAsync()).ToList();
        Assert.Equal([1, 3, 2], cards.Select(card => card.CardId));
        Assert.Equal([false, false, true], cards.Select(card => card.RecentlyUsed));
    }

    [Fact]
    public async Task An_unknown_card_changes_nothing_and_removing_a_card_keeps_the_others()
    {
        await _manager.AddPaymentMethodAsync(Card(1, recentlyUsed: true));
        await _manager.AddPaymentMethodAsync(Card(2));

        // Id 9 matches no card, so card 1 keeps its flag. Removing card 1 then leaves card 2
        // unflagged.
        await _manager.SetPaymentMethodToRecentlyUsedAsync(9);
        await _manager.RemovePaymentMethodAsync(1);

        var card = Assert.Single(await _manager.GetPaymentMethodsAsync());
        Assert.Equal((2, false), (card.CardId, card.RecentlyUsed));
        // ClearPaymentMethods is synchronous, and afterwards the stored list reads as empty.
        _manager.ClearPaymentMethods();
        Assert.Empty(await _manager.GetPaymentMethodsAsync());
    }

    private static PaymentData Card(long cardId, bool recentlyUsed = false)
        => new(cardId, $"4111 **** {cardId}", 1, new DateTime(2030, 1, 31), recentlyUsed);

    private sealed class MemoryStorage : SecureStorageBase
    {
        private readonly Dictionary<string, string> _values = new();

        /// <summary>
        /// A missing key yields null, which is how an absent list reads.
        /// </summary>
        public override Task<string> GetAsync(string key) => Task.FromResult(_values.GetValueOrDefault(key)!);

        public override Task SetAsync(string key, string value)
        {
            _values[key] = value;
            return Task.CompletedTask;
        }

        public override bool Remove(string key) => _values.Remove(key);

        public override void RemoveAll() => _values.Clear();
    }
}
