// Stand-in for the DevExpress WPF WcfServerModeDataSource (commercial control): rows served by a
// data service query, keyed by KeyExpression; Data enumerates the query, so each read asks the
// service.
using System.Collections;
using System.Linq;

namespace DevExpress.Xpf.Core.ServerMode
{
    public class WcfServerModeDataSource
    {
        public string KeyExpression { get; set; }

        public IQueryable Query { get; set; }

        public IEnumerable Data => Query;
    }
}
