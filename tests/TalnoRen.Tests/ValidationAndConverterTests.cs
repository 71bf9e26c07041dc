/*
 * Unit tests for the mobile app's validation rules and value converters, called directly with no
 * screens or portal. Rules are checked through their Check method, alone or inside a
 * ValidationObject that collects them. Converters get a fixed en-US culture, so currency and
 * number text does not depend on the machine running the tests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Converters;
using lormevex.TalnoRen.Mobile.Validation;
using Xamarin.Forms;
using Xunit;

namespace TalnoRen.Tests
{
    public class ValidationAndConverterTests
    {
        static readonly CultureInfo UnitedStates = new CultureInfo("en-US");

        [Fact]
        public void ValidationObject_reports_the_first_failing_rule_and_clears_it_once_valid()
        {
            // The rules run in the order they were added, so the empty-value message must win over
            // the format message.
            var validation = new ValidationObject<string>();
            validation.Rules.Add(new StringIsNotNullOrWhitespaceRule { ValidationMessage = "Please enter your Email." });
            validation.Rules.Add(new EmailFormatValidationRule { ValidationMessage = "Please enter a valid Email Address" });

            // A new ValidationObject counts as valid before anything is validated.
            Assert.True(validation.IsValid);
            Assert.False(validation.Validate(" "));
            Assert.Equal("Please enter your Email.", validation.ErrorMessage);
            Assert.False(validation.Validate("pet.owner@"));
            Assert.Equal("Please enter a valid Email Address", validation.ErrorMessage);
            Assert.True(validation.Validate("pet.owner@example.com"));
            Assert.True(validation.IsValid);
            // A passing value clears the earlier message, so ErrorMessage goes back to null.
            Assert.Null(validation.ErrorMessage);
        }

        [Theory]
        [InlineData("text", null, false)]
        [InlineData("text", "  ", false)]
        [InlineData("text", "Rex", true)]
        [InlineData("email", "owner@example.com", true)]
        [InlineData("email", "owner@example", false)]
        [InlineData("email", "pet owner@example.com", false)]
        [InlineData("email", "owner@@example.com", false)]
        [InlineData("email", "", true)]
        [InlineData("routing", "011000015", true)]
        [InlineData("routing", " 011000015 ", true)]
        [InlineData("routing", "011000016", false)]
        [InlineData("routing", "01100001", false)]
        [InlineData("routing", "01100001a", false)]
        [InlineData("routing", null, false)]
        [InlineData("account", "000123456789", true)]
        [InlineData("account", "1234-5678", false)]
        [InlineData("account", "", false)]
        public void Text_rules_check_the_entered_value(string rule, string value, bool expected)
        {
            // The method groups let every row use one signature whatever rule type it tests.
            var rules = new Dictionary<string, Func<string, bool>>
            {
                ["text"] = new StringIsNotNullOrWhitespaceRule().Check,
                ["email"] = new EmailFormatValidationRule().Check,
                ["routing"] = new IsRoutingNumberValid().Check,
                ["account"] = new IsAccountNumberValid().Check,
            };
            Assert.Equal(expected, rules[rule](value));
        }

        [Theory]
        [InlineData(0, false)]
        [InlineData(1, true)]
        [InlineData(20, true)]
        [InlineData(21, false)]
        public void Pet_age_must_lie_within_its_bounds(int age, bool expected)
        {
            // Both bounds are inclusive: 1 and 20 pass, while 0 and 21 fail.
            Assert.Equal(expected, new IntLessThanGreaterThanRule { Minimum = 1, Maximum = 20 }.Check(age));
        }

        [Theory]
        [InlineData("0", false)]
        [InlineData("0.01", true)]
        [InlineData("2500.75", true)]
        public void Invoice_amount_must_be_at_least_a_cent(string amount, bool expected)
        {
            // The minimum is inclusive, so exactly one cent passes and zero fails.
            var rule = new DecimalLessThanGreaterThanRule { Minimum = 0.01m, Maximum = decimal.MaxValue };
            Assert.Equal(expected, rule.Check(decimal.Parse(amount, CultureInfo.InvariantCulture)));
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData("2024-03-09", false)]
        [InlineData("2024-03-10T23:30:00", true)]
        [InlineData("2024-06-01", true)]
        public void Invoice_date_must_be_picked_and_not_before_the_earliest_claim_date(string date, bool expected)
        {
            // A null row becomes default(DateTime), which IsDateNull treats as no date picked.
            var value = date == null ? default : DateTime.Parse(date, CultureInfo.InvariantCulture);
            var valid = new IsDateNull().Check(value)
                && new IsDateBeforeRule { EarliestDate = new DateTime(2024, 3, 10, 8, 0, 0) }.Check(value);
            Assert.Equal(expected, valid);
        }

        [Fact]
        public void Choice_rules_fail_until_something_is_chosen()
        {
            Assert.False(new IsNotNullOrDefault<bool>().Check(false));
            Assert.True(new IsNotNullOrDefault<bool>().Check(true));
            Assert.False(new IsVetValid().Check(null));
            // A vet with an empty id and an empty name counts as not chosen.
            Assert.False(new IsVetValid().Check(new Vet { VetinaryId = Guid.Empty.ToString(), Name = "" }));
            // A typed clinic name is enough even with an empty id.
            Assert.True(new IsVetValid().Check(new Vet { VetinaryId = Guid.Empty.ToString(), Name = "Typed Clinic" }));
            Assert.False(new DropDownIsNotNullOrWhitespaceRule().Check(null));
            // A whitespace key marks the "Select" placeholder, which counts as nothing chosen.
            Assert.False(new DropDownIsNotNullOrWhitespaceRule().Check(new DropDownItem { Key = " ", Value = "Select" }));
            Assert.True(new DropDownIsNotNullOrWhitespaceRule().Check(new DropDownItem { Key = "CA", Value = "California" }));
        }

        /// <summary>
        /// Each row holds the converter, the value, the parameter and the expected bool.
        /// </summary>
        public static IEnumerable<object[]> VisibilityRows => new[]
        {
            new object[] { new InverseBooleanConverter(), true, null, false },
            new object[] { new InverseBoolConverter(), false, null, true },
            new object[] { new BoolNegationConverter(), null, null, true },
            new object[] { new StringToBoolConverter(), "Please enter a message", null, true },
            new object[] { new StringToBoolConverter(), " ", null, false },
            new object[] { new StringToBoolConverter(), null, null, false },
            new object[] { new NullToBoolConverter(), null, null, false },
            new object[] { new NullToBoolConverter(), new DateTime(2024, 1, 1), null, true },
            new object[] { new NullToBoolConverter(), null, Strings.invert, true },
            new object[] { new NullToBoolConverter(), "image", Strings.invert, false },
            new object[] { new IntGreaterThanZeroConverter(), 0, null, false },
            new object[] { new IntGreaterThanZeroConverter(), 2, null, true },
            new object[] { new ListGreaterThanZeroConverter(), new List<string>(), null, false },
            new object[] { new ListGreaterThanZeroConverter(), new List<string> { "User already exists" }, null, true },
            new object[] { new ListGreaterThanZeroConverter(), null, null, false },
        };

        [Theory]
        [MemberData(nameof(VisibilityRows))]
        public void Visibility_converters_give_the_expected_bool(IValueConverter converter, object value, object parameter, bool expected)
        {
            Assert.Equal(expected, converter.Convert(value, typeof(bool), parameter, UnitedStates));
        }

        [Fact]
        public void Value_converters_give_the_text_and_colours_the_screens_show()
        {
            Assert.Equal("$1,234.50", new CurrencyConverter().Convert(1234.5m, typeof(string), null, UnitedStates));
            // CountConverter returns an int even though string is asked for, and null counts as 0.
            Assert.Equal(2, new CountConverter().Convert(new List<int> { 1, 2 }, typeof(string), null, UnitedStates));
            Assert.Equal(0, new CountConverter().Convert(null, typeof(string), null, UnitedStates));
            Assert.Equal(Color.White, new FrameBackgroundColorConverter().Convert(false, typeof(Color), null, UnitedStates));
            // Only the difference matters: a frame with a file gets a different border colour than
            // an empty one.
            Assert.NotEqual(
                new FrameBorderColorConverter().Convert(null, typeof(Color), null, UnitedStates),
                new FrameBorderColorConverter().Convert("invoice.jpg", typeof(Color), null, UnitedStates));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Radio_converters_show_the_selection_and_read_it_back(bool selected)
        {
            var iconText = new RadioBoolToIconTextConverter();
            var iconColor = new RadioBoolToIconColorConverter();
            var icon = iconText.Convert(selected, typeof(string), null, UnitedStates);
            var color = iconColor.Convert(selected, typeof(Color), null, UnitedStates);

            Assert.Equal(selected ? IcoMoon.IMRadioSelected : IcoMoon.IMRadio, icon);
            // ConvertBack reads the icon text back to the same bool, so a radio button's state
            // survives the round trip.
            Assert.Equal(selected, iconText.ConvertBack(icon, typeof(bool), null, UnitedStates));
            // The colour also converts back to the selection it came from.
            Assert.Equal(selected, iconColor.ConvertBack(color, typeof(bool), null, UnitedStates));
        }
    }
}
