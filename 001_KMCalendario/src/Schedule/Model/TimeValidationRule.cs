/*
 * Validates a typed time: the input is trimmed, empty text fails, and text that is not a time of
 * the form hh:mm or h:m fails.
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

            // 判定式
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^([01]?[0-9]|2[0-3]):[0-5]?[0-9]$");
            // The pattern must match the whole text: hours 0 to 23 and minutes 0 to 59, each with
            // one or two digits.
            System.Text.RegularExpressions.Match match = regex.Match(input);

            // A failed match returns Match.Empty, so reaching this branch means the text is not a
            // time.
            if (match == System.Text.RegularExpressions.Match.Empty)
            {
                return new ValidationResult(false, "時刻は、hh:mm 又は h:m などで入力");
            }

            return ValidationResult.ValidResult;
        }
    }
}
