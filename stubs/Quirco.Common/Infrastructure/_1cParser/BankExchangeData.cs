// Stand-in for the Quirco framework (Quirco.Common): the documents of one bank exchange (1C client-bank) file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Quirco.Common.Infrastructure._1cParser
{
    public class BankExchangeData
    {
        public List<BankExchangeDocument> Documents { get; set; } = new List<BankExchangeDocument>();

        /// <summary>
        /// Reads a 1C client-bank exchange file (windows-1251 "key=value" lines, one
        /// СекцияДокумент ... КонецДокумента block per payment document).
        /// </summary>
        public static BankExchangeData Load(string fileName)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            using (var reader = new StreamReader(fileName, Encoding.GetEncoding(1251)))
                return Parse(reader);
        }

        public static BankExchangeData Parse(TextReader reader)
        {
            var data = new BankExchangeData();
            BankExchangeDocument document = null;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var separator = line.IndexOf('=');
                var key = (separator < 0 ? line : line.Substring(0, separator)).Trim();
                var value = separator < 0 ? string.Empty : line.Substring(separator + 1).Trim();
                if (key == "СекцияДокумент")
                {
                    document = new BankExchangeDocument { Title = value, PayerAccount = new BankExchangeAccount(), RecipientAccount = new BankExchangeAccount() };
                    continue;
                }
                if (document == null)
                    continue;
                switch (key)
                {
                    case "КонецДокумента":
                        data.Documents.Add(document);
                        document = null;
                        break;
                    case "Номер": document.Number = value; break;
                    case "Дата": document.Date = ParseDate(value) ?? default(DateTime); break;
                    case "Сумма": document.Amount = decimal.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture); break;
                    case "ПлательщикИНН": document.PayerAccount.INN = value; break;
                    case "ПлательщикСчет": document.PayerAccount.Number = value; break;
                    case "Плательщик":
                    case "Плательщик1":
                        document.PayerAccount.Name = document.PayerAccount.Name ?? value;
                        break;
                    case "ПолучательИНН": document.RecipientAccount.INN = value; break;
                    case "ПолучательСчет": document.RecipientAccount.Number = value; break;
                    case "Получатель":
                    case "Получатель1":
                        document.RecipientAccount.Name = document.RecipientAccount.Name ?? value;
                        break;
                    case "ДатаПоступило":
                    case "ДатаСписано":
                        document.PaymentDate = document.PaymentDate ?? ParseDate(value);
                        break;
                    case "НазначениеПлатежа": document.PaymentPurpose = value; break;
                }
            }
            return data;
        }

        private static DateTime? ParseDate(string value)
        {
            DateTime date;
            return DateTime.TryParseExact(value, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
        }
    }
}
