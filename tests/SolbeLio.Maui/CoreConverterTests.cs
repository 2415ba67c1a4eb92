/*
 * Calls the core converters and template selectors directly with the invariant culture, with no
 * page involved. Each test pins one rule: how values become booleans or text, and which template
 * each item kind gets. A static constructor installs the default texts once for the class, unless
 * texts are already installed.
 */
using System.Globalization;
using Microsoft.Maui.Controls;
using ApiService.DTO.CustomerSurvey;
using ApiService.DTO.Energy;
using SolbeLio.CoreModule.Models.Survey;
using SolbeLio.CoreModule.Models.Survey.Questions;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CommonModule.Converters;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.CoreModule.Selectors;
using SolbeLio.OrderingModule.Enums;

namespace Tests.SolbeLio.Maui;

/// <summary>
/// The rules of the core converters and selectors that the pages bind through.
/// </summary>
public class CoreConverterTests
{
    /// <summary>
    /// The invariant culture keeps number and date formatting independent of the machine running
    /// the tests.
    /// </summary>
    private static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

    /// <summary>
    /// `??=` keeps texts that another test class has already installed. The static constructor runs
    /// before the class's first test.
    /// </summary>
    static CoreConverterTests() => TextResources.Current ??= new MauiTestTexts();

    /// <summary>
    /// The bound 3 is exclusive: 4 passes and 3 does not. A null value counts as true, and the
    /// string "4" is false because text is not read as a number.
    /// </summary>
    [Theory]
    [InlineData(null, true)]
    [InlineData(4, true)]
    [InlineData(3, false)]
    [InlineData("4", false)]
    public void IsNullOrGreaterThan_is_true_for_no_value_or_a_number_above_the_bound(object? value, bool expected)
    {
        var converter = new IsNullOrGreaterThanConverter { CompareValue = 3 };

        Assert.Equal(expected, converter.Convert(value, typeof(bool), null, Culture));
    }

    [Fact]
    public void A_price_counts_only_when_it_is_a_decimal_above_zero()
    {
        var converter = new PriceIsNotNullAndGreaterThanZeroConverter();

        // The smallest positive cent counts as a price; zero and null do not.
        Assert.Equal(true, converter.Convert(0.01m, typeof(bool), null, Culture));
        Assert.Equal(false, converter.Convert(0m, typeof(bool), null, Culture));
        Assert.Equal(false, converter.Convert(null, typeof(bool), null, Culture));
    }

    [Fact]
    public void StringJoin_skips_empty_parts_and_gives_nothing_when_a_part_is_not_text()
    {
        var converter = new StringJoinMultiConverter();

        // The parameter is the separator. The empty middle part is skipped, so no doubled ", "
        // appears.
        Assert.Equal("Main St, 2000", converter.Convert(["Main St", "", "2000"], typeof(string), ", ", Culture));
        // A part that is not a string (the int 2000) empties the whole result instead of being
        // skipped.
        Assert.Equal(string.Empty, converter.Convert(["Main St", 2000], typeof(string), ", ", Culture));
    }

    [Fact]
    public void EqualsMulti_is_true_only_when_every_value_equals_the_first()
    {
        var converter = new EqualsMultiConverter();

        Assert.Equal(true, converter.Convert(["a", "a", "a"], typeof(bool), null, Culture));
        Assert.Equal(false, converter.Convert(["a", "a", "b"], typeof(bool), null, Culture));
        // Two nulls count as equal, while null and "a" do not.
        Assert.Equal(true, converter.Convert([null, null], typeof(bool), null, Culture));
        Assert.Equal(false, converter.Convert([null, "a"], typeof(bool), null, Culture));
    }

    [Fact]
    public void A_date_is_written_in_the_given_format_in_lower_case()
    {
        var converter = new DateTimeToLowerTextConverter();
        var date = new DateTime(2026, 3, 5, 15, 30, 0);

        // The expected text comes from the same date and format, lowered. Under the invariant
        // culture, for example, 15:30 gives "3:30PM", lowered to "3:30pm".
        Assert.Equal(date.ToString("h:mmtt").ToLower(), converter.Convert(date, typeof(string), "h:mmtt", Culture));
        // An empty format gives empty text rather than a default date format.
        Assert.Equal(string.Empty, converter.Convert(date, typeof(string), string.Empty, Culture));
    }

    /// <summary>
    /// Equal bounds show one value and different bounds show "min - max". A missing minimum shows
    /// the maximum alone. Fractions are dropped, not rounded: 120.2 and 120.9 both read 120, so one
    /// value is shown.
    /// </summary>
    [Theory]
    [InlineData(EnergyConversionTypeEnum.Kilojoules, 500.0, 500.0, "500 kj")]
    [InlineData(EnergyConversionTypeEnum.Kilojoules, 450.0, 520.0, "450 - 520 kj")]
    [InlineData(EnergyConversionTypeEnum.Calories, null, 120.0, "120 kcal")]
    [InlineData(EnergyConversionTypeEnum.Calories, 120.2, 120.9, "120 kcal")]
    public void Energy_is_one_value_or_a_range_in_its_unit(EnergyConversionTypeEnum unit, double? min, double? max, string expected)
    {
        // The rows carry doubles because attribute arguments cannot be decimals; here they are
        // cast to decimal?.
        var energy = new EnergyModel { Unit = unit, MinEnergy = (decimal?)min, MaxEnergy = (decimal?)max };

        Assert.Equal(expected, new EnergyModelToStringConverter().Convert(energy, typeof(string), null, Culture));
        // Every row above also counts as not empty.
        Assert.Equal(true, new EnergyModelIsNotEmptyConverter().Convert(energy, typeof(bool), null, Culture));
    }

    [Fact]
    public void Energy_without_a_unit_or_amount_is_empty()
    {
        var converter = new EnergyModelIsNotEmptyConverter();

        // An amount without a unit is empty, and so is a unit with a zero amount.
        Assert.Equal(false, converter.Convert(new EnergyModel { MaxEnergy = 100 }, typeof(bool), null, Culture));
        Assert.Equal(false, converter.Convert(new EnergyModel { Unit = EnergyConversionTypeEnum.Calories, MaxEnergy = 0 }, typeof(bool), null, Culture));
    }

    [Fact]
    public void A_link_counts_only_when_there_is_one()
    {
        var converter = new UriNotNullOrEmptyConverter();

        Assert.Equal(true, converter.Convert(new Uri("https://example.test/a.png"), typeof(bool), null, Culture));
        Assert.Equal(false, converter.Convert(null, typeof(bool), null, Culture));
    }

    [Fact]
    public void StringShorten_cuts_text_to_its_length_only_when_longer()
    {
        var converter = new StringShortenConverter { Length = 5 };

        // With Length 5, "Burger" (6 chars) is cut to "Burge" and "Taco" (4) is kept. A non-string
        // value gives empty text.
        Assert.Equal("Burge", converter.Convert("Burger", typeof(string), null, Culture));
        Assert.Equal("Taco", converter.Convert("Taco", typeof(string), null, Culture));
        Assert.Equal(string.Empty, converter.Convert(42, typeof(string), null, Culture));
    }

    [Fact]
    public void Each_survey_question_kind_gets_its_own_template()
    {
        var selector = new SolbeLioCustomerSurveyQuestionSelector
        {
            MultiSelectTemplate = new DataTemplate(),
            SingleSelectTemplate = new DataTemplate(),
            RangeTemplate = new DataTemplate(),
            FreeTextTemplate = new DataTemplate(),
        };
        // One question model with no possible answers backs every wrapper; the selector chooses by
        // the wrapper's type alone.
        var question = new CustomerSurveyQuestionModel { PossibleAnswers = [] };

        Assert.Same(selector.MultiSelectTemplate, selector.SelectTemplate(new SolbeLioSurveyMultiSelectQuestion(question), null));
        Assert.Same(selector.SingleSelectTemplate, selector.SelectTemplate(new SolbeLioSurveySingleSelectQuestion(question), null));
        Assert.Same(selector.RangeTemplate, selector.SelectTemplate(new SolbeLioSurveyRangeQuestion(question), null));
        Assert.Same(selector.FreeTextTemplate, selector.SelectTemplate(new SolbeLioFreeTextSurveyQuestion(question), null));
        // An item that is not a known question throws instead of getting no template.
        Assert.Throws<ArgumentOutOfRangeException>(() => selector.SelectTemplate("not a question", null));
    }

    [Fact]
    public void A_survey_answer_gives_no_command_model_until_its_question_is_bound()
    {
        var converter = new SelectedAnswerToSetAnswerCommandModelConverter();
        var answer = new SolbeLioSurveyQuestionAnswer(new CustomerSurveyQuestionPossibleAnswerModel { Id = 1, CustomerFriendlyAnswer = "Great" });

        // The second value, the question, is still null, so no command model is built for the
        // answer.
        Assert.Null(converter.Convert([answer, null], typeof(object), null, Culture));
    }

    [Fact]
    public void Each_payment_method_type_gets_its_own_template_and_new_cards_none()
    {
        var selector = new PaymentMethodTypeTemplateSelector
        {
            CreditCardTemplate = new DataTemplate(),
            TemporaryCardTemplate = new DataTemplate(),
            PlatformPayTemplate = new DataTemplate(),
            AccountChargeTemplate = new DataTemplate(),
            BankTransferTemplate = new DataTemplate(),
            PayPalTemplate = new DataTemplate(),
        };

        // PlatformPay, AccountCharge and CreditCard each map to their own template. The other
        // templates are set but not asserted here.
        Assert.Same(selector.PlatformPayTemplate, selector.SelectTemplate(PaymentMethodType.PlatformPay, null));
        Assert.Same(selector.AccountChargeTemplate, selector.SelectTemplate(PaymentMethodType.AccountCharge, null));
        Assert.Same(selector.CreditCardTemplate, selector.SelectTemplate(PaymentMethodType.CreditCard, null));
        // The add-new entry has no template: selecting it throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => selector.SelectTemplate(PaymentMethodType.AddNew, null));
    }
}
