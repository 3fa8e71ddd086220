// Stand-in for Quirco.Metrics: the metric nodes, one per metric name.
using System.Collections.Generic;
using System.Linq;

namespace Quirco.Metrics
{
    public class MetricsManager
    {
        private readonly Dictionary<string, MetricsNode> _nodes = new Dictionary<string, MetricsNode>();

        public IEnumerable<MetricsNode> Children
        {
            get
            {
                lock (_nodes)
                    return _nodes.Values.OrderBy(n => n.MetricName).ToList();
            }
        }

        public void Reset()
        {
            foreach (var node in Children)
                node.Reset();
        }
    }
}
