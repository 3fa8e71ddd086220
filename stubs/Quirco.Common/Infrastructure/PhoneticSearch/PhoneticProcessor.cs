// Stand-in for the Quirco framework (Quirco.Common.Infrastructure.PhoneticSearch): a metaphone-like key for Russian names.
using System.Text;

namespace Quirco.Common.Infrastructure.PhoneticSearch
{
    /// <summary>
    /// Upper-cases the name, keeps letters only, drops the soft and hard signs, folds vowels that
    /// sound alike (О/Ы/Я to А, Е/Ё/Э/Й to И, Ю to У), devoices a voiced consonant at the end or
    /// before a voiceless one, and collapses repeated letters: "Евгеньев" and "Евгениев" give one key.
    /// </summary>
    public class PhoneticProcessor : IPhoneticProcessor
    {
        private const string Vowels = "АИУ";
        private const string Voiced = "БЗДВГЖ";
        private const string Voiceless = "ПСТФКШ";

        public string Process(string text)
        {
            if (text == null)
            {
                return null;
            }
            var letters = new StringBuilder();
            foreach (var c in text.ToUpperInvariant())
            {
                if (!char.IsLetter(c) || c == 'Ь' || c == 'Ъ')
                {
                    continue;
                }
                letters.Append(Fold(c));
            }
            var result = new StringBuilder();
            for (var i = 0; i < letters.Length; i++)
            {
                var c = letters[i];
                var voiced = Voiced.IndexOf(c);
                if (voiced >= 0 && (i == letters.Length - 1 || Voiceless.IndexOf(letters[i + 1]) >= 0))
                {
                    c = Voiceless[voiced];
                }
                if (result.Length > 0 && result[result.Length - 1] == c)
                {
                    continue;
                }
                if (c == 'И' && result.Length > 0 && Vowels.IndexOf(result[result.Length - 1]) >= 0)
                {
                    continue;
                }
                result.Append(c);
            }
            return result.ToString();
        }

        private static char Fold(char c)
        {
            switch (c)
            {
                case 'О':
                case 'Ы':
                case 'Я':
                    return 'А';
                case 'Е':
                case 'Ё':
                case 'Э':
                case 'Й':
                    return 'И';
                case 'Ю':
                    return 'У';
                default:
                    return c;
            }
        }
    }
}
