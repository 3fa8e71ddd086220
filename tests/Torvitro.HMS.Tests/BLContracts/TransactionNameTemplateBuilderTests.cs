/*
 * Tests parsing of transaction name templates from text, one line per template. An optional
 * leading bracket lists comma-separated transaction codes for which that template is the default,
 * and lookup by code returns the first template that lists it.
 */
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Xunit;

namespace Torvitro.HMS.Tests.BLContracts
{
    public class TransactionNameTemplateBuilderTests
    {
        [Fact]
        public void Templates_are_read_line_by_line_and_found_by_transaction_code()
        {
            // Lines split on both CRLF and LF, and the blank line yields no template.
            var builder = new TransactionNameTemplateBuilder("[ROOM,EXTRA] Accommodation {0}\r\n\r\nPlain name\n[EXTRA] Extra bed");

            Assert.Equal(new[] { "Accommodation {0}", "Plain name", "Extra bed" }, builder.Templates.Select(t => t.Template));
            // EXTRA is listed by the first and third lines; the first one listed is returned.
            Assert.Equal("Accommodation {0}", builder.GetDefaultTemplate("EXTRA").Template);
            Assert.Empty(builder.Templates.ElementAt(1).IsDefaultForTransactionCodes);
            Assert.Null(builder.GetDefaultTemplate("BAR"));
        }

        [Fact]
        public void A_line_without_a_closing_bracket_is_all_template()
        {
            // Without a closing bracket, the whole line is the template and no codes are read.
            var template = new TransactionNameTemplate("[ROOM Accommodation");

            Assert.Equal("[ROOM Accommodation", template.Template);
            Assert.Empty(template.IsDefaultForTransactionCodes);
        }

        [Fact]
        public void No_text_gives_no_templates()
        {
            Assert.Empty(new TransactionNameTemplateBuilder(null).Templates);
            Assert.Null(new TransactionNameTemplateBuilder("").GetDefaultTemplate("ROOM"));
        }
    }
}
