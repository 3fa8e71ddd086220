// Stand-in for Quirco.Metrics: collects execution counts and times per metric name.
using System;
using System.Collections.Generic;
using System.Diagnostics;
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

        public MetricsNode GetNode(string metricName)
        {
            lock (_nodes)
            {
                MetricsNode node;
                if (!_nodes.TryGetValue(metricName, out node))
                    _nodes[metricName] = node = new MetricsNode(metricName);
                return node;
            }
        }

        /// <summary>Times the work until the returned object is disposed.</summary>
        public IDisposable Measure(string metricName)
        {
            return new Measurement(GetNode(metricName));
        }

        public void Reset()
        {
            foreach (var node in Children)
                node.Reset();
        }

        private sealed class Measurement : IDisposable
        {
            private readonly MetricsNode _node;
            private readonly Stopwatch _watch = Stopwatch.StartNew();

            public Measurement(MetricsNode node)
            {
                _node = node;
            }

            public void Dispose()
            {
                _node.AddExecution(_watch.Elapsed);
            }
        }
    }
}
