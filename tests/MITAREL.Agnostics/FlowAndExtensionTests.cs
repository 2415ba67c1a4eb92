/*
 * Unit tests of the Result type and of extension helpers: Guard, IsNullOrEmpty for text and for
 * sequences, TimeSpan.RoundUp and BatchBy.
 */
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Flow;
using MITAREL.Agnostics.Extensions;

namespace Tests.MITAREL.Agnostics;

public class FlowAndExtensionTests
{
    /// <summary>
    /// Both branches rely on implicit conversions: an int becomes a success and an Error becomes a
    /// failure.
    /// </summary>
    private static Result<int, Error> Parse(string text) => int.TryParse(text, out var value) ? value : new Error($"'{text}' is no number");

    [Fact]
    public void Result_carries_data_on_success_and_the_error_on_failure()
    {
        var success = Parse("42");
        var failure = Parse("x");

        Assert.True(success.IsSuccess);
        Assert.Equal(42, success.Data);
        Assert.True(failure.IsFailure);
        Assert.Equal("'x' is no number", failure.Error!.Message);
        // The static Failure is a failure that carries no Error, unlike a failure built from an
        // Error.
        Assert.True(Result<int, Error>.Failure.IsFailure);
        Assert.Null(Result<int, Error>.Failure.Error);
    }

    [Fact]
    public void Guard_passes_values_through_and_rejects_null_or_unmet_conditions()
    {
        Assert.Equal("a", "a".Guard());
        // With a null value, Guard throws ArgumentNullException. With a predicate the value fails,
        // it throws ArgumentException.
        Assert.Throws<ArgumentNullException>(() => ((string?)null).Guard("name"));
        Assert.Throws<ArgumentException>(() => 3.Guard(value => value > 5, "value"));
    }

    [Theory]
    [InlineData(null, true)]
    [InlineData("", true)]
    [InlineData("a", false)]
    public void IsNullOrEmpty_for_text(string? text, bool expected) => Assert.Equal(expected, text.IsNullOrEmpty());

    [Fact]
    public void IsNullOrEmpty_for_sequences()
    {
        Assert.True(new List<int>().IsNullOrEmpty());
        // A lazy, filtered query with no items counts as empty too, so the check works on any
        // sequence and not only on collections.
        Assert.True(Enumerable.Empty<int>().Where(x => x > 0).IsNullOrEmpty());
        Assert.False(new[] { 1 }.IsNullOrEmpty());
    }

    [Fact]
    public void RoundUp_goes_to_the_next_multiple_unless_already_on_one()
    {
        // RoundUp(15) works in minutes here: 10:01 goes up to the next quarter hour, 10:15, and
        // 10:15 stays as it is.
        Assert.Equal(new TimeSpan(10, 15, 0), new TimeSpan(10, 1, 0).RoundUp(15));
        Assert.Equal(new TimeSpan(10, 15, 0), new TimeSpan(10, 15, 0).RoundUp(15));
    }

    [Fact]
    public void BatchBy_splits_in_order()
    {
        // Five items in batches of two give [1,2], [3,4] and [5], so only the last batch can be
        // shorter.
        var batches = Enumerable.Range(1, 5).BatchBy(2).Select(batch => batch.ToList()).ToList();

        Assert.Equal(new[] { 1, 2 }, batches[0]);
        Assert.Equal(new[] { 5 }, batches[2]);
    }
}
