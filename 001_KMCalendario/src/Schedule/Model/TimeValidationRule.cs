/*
 * Validates a typed time: the input is trimmed, empty text fails, and text with no colon pattern
 * fails.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace KM_Calendario.Schedule.Model
{
    public class TimeValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string input = value as string;
            input = input.Trim();

            if (input.Length == 0)
            {
                return new ValidationResult(false, "時刻の入力エラー");
            }

            // Ⅱ.判定式
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[0-9]{0,2}:[0-9]{0,2}");
            // The pattern is unanchored and its digits are optional, so any text containing a
            // colon passes, such as "ab:".
            System.Text.RegularExpressions.Match match = regex.Match(input);

            // A failed match returns Match.Empty, so reaching this branch means no colon was
            // found.
            if (match == System.Text.RegularExpressions.Match.Empty)
            {
                return new ValidationResult(false, "時刻は、hh:mm 又は h:m などで入力");
            }

            return ValidationResult.ValidResult;
        }
    }
}
