/*
 * Parses multi-line text into transaction name templates, one for each non-empty line, and picks
 * the first template listed as the default for a transaction code. A line may start with a
 * bracketed, comma-separated code list, which is cut off and stored apart from the template text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quirco.Common.Entities;

namespace Torvitro.HMS.BL.Contracts
{
    /// <summary>
    /// Сборщик шаблонов имен для транзакций
    /// </summary>
    public class TransactionNameTemplateBuilder
    {
        private List<TransactionNameTemplate> _transactionNameTemplates;

        /// <summary>
        /// Создать экземпляр сборщика
        /// </summary>
        public TransactionNameTemplateBuilder(string templatesString)
        {
            if (!string.IsNullOrEmpty(templatesString))
            {
                // Splitting on '\n' and trimming '\r' accepts both Unix and Windows line endings.
                // Lines holding only whitespace are kept.
                _transactionNameTemplates = templatesString
                    .Split('\n')
                    .Select(t => t.Trim('\r'))
                    .Where(t => !string.IsNullOrEmpty(t))
                    .Select(t => new TransactionNameTemplate(t)).ToList();
            }
            else
            {
                _transactionNameTemplates = new List<TransactionNameTemplate>();
            }

        }

        public IEnumerable<TransactionNameTemplate> Templates
        {
            get { return _transactionNameTemplates; }
        }

        /// <summary>
        /// Получить шаблон по умолчанию для кода транзакции
        /// </summary>
        public TransactionNameTemplate GetDefaultTemplate(string transactionCode)
        {
            // Matches exactly and case-sensitively, in line order, and returns null when no
            // template lists the code.
            return _transactionNameTemplates.FirstOrDefault(t => t.IsDefaultForTransactionCodes.Contains(transactionCode));
        }
    }

    /// <summary>
    /// Шаблон имени транзакции
    /// </summary>
    public class TransactionNameTemplate
    {
        public string[] IsDefaultForTransactionCodes { get; }

        public string  Template { get; }

        public TransactionNameTemplate([NotNull] string rawTemplate)
        {
            int codesEndIndex;
            // For example, "[RM,FB] Room {0}" gives the codes RM and FB and the template "Room
            // {0}". Codes are not trimmed, so "[RM, FB]" yields " FB".
            if (rawTemplate.StartsWith("[", StringComparison.InvariantCulture)
                && (codesEndIndex = rawTemplate.IndexOf("]", StringComparison.InvariantCulture)) >= 0)
            {
                IsDefaultForTransactionCodes = rawTemplate.Substring(1, codesEndIndex - 1).Split(',');
                rawTemplate = rawTemplate.Substring(codesEndIndex + 1).Trim();
            }
            else
            {
                // A line without a leading bracket list is the default for no code and keeps its
                // text untrimmed.
                IsDefaultForTransactionCodes = new string[0];
            }
            Template = rawTemplate;
        }
    }
}
