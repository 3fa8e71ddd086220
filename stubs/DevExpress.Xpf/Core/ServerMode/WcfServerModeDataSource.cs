// Stand-in for the DevExpress WPF WcfServerModeDataSource (commercial control): rows served by a
// data service query, keyed by KeyExpression.
using System.Linq;

namespace DevExpress.Xpf.Core.ServerMode
{
    public class WcfServerModeDataSource
    {
        public string KeyExpression { get; set; }

        public IQueryable Query { get; set; }
    }
}
