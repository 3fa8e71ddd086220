using System;
using System.Linq;

namespace Torvitro.HMS.Desktop.Infrastructure.PrintableForm
{
    /// <summary>
    /// A rule of a printable form that folds lines of some transaction codes into the line of
    /// another code of the same day, written "TARGET=SOURCE1,SOURCE2" with an optional
    /// ":name of the merged line".
    /// </summary>
    public class TransactionMergeRule
    {
        public TransactionMergeRule(string rule)
        {
            var nameSeparator = rule.IndexOf(':');
            if (nameSeparator >= 0)
            {
                MergedName = rule.Substring(nameSeparator + 1).Trim();
                rule = rule.Substring(0, nameSeparator);
            }
            var parts = rule.Split('=');
            MergeTo = parts[0].Trim();
            MergeFrom = parts.Length > 1
                ? parts[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).ToArray()
                : new string[0];
        }

        /// <summary>
        /// Code of the transaction the others are merged into.
        /// </summary>
        public string MergeTo { get; }

        /// <summary>
        /// Codes of the transactions merged.
        /// </summary>
        public string[] MergeFrom { get; }

        /// <summary>
        /// Name the merged line is printed with; none keeps the target's name.
        /// </summary>
        public string MergedName { get; }
    }
}
