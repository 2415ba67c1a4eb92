/*
 * Rule that needs a minimum count of characters from a fixed punctuation set; characters outside
 * the set, such as a space or a tilde, are not counted.
 */
using Humanizer;
using System.Text.RegularExpressions;

namespace NORRATEC.Mvvm.Validation.Rules
{
    public class StringMinimumSpecialCharactersRule : StringRegexMinimumMatchesRule
    {
        public StringMinimumSpecialCharactersRule(int matches) : base(SpecialCharacterRegex, matches, GetText(matches), GetText(matches))
        {
        }

        #region Private Static Properties

        private static Regex SpecialCharacterRegex { get; } = new Regex(@"[!@#$/&%.*^()_+=\[{\]};:<>|?,-]", RegexOptions.Compiled);

        #endregion

        #region Private Static Methods

        /// <summary>
        /// 2 gives "At least two special characters e.g.: *&amp;!%", and the example list in the
        /// message never changes.
        /// </summary>
        private static string GetText(int matches)
        {
            string word = "character";
            if (matches > 1) word = word.Pluralize();
            return $"At least {matches.ToWords()} special {word} e.g.: *&!%";
        }

        #endregion
    }
}
