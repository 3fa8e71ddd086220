// Stand-in for Quirco.Metrics: the counters of one named metric.
using System;
using System.Collections.Generic;

namespace Quirco.Metrics
{
    public class MetricsNode
    {
        private readonly object _sync = new object();
        private TimeSpan _totalTime;

        public MetricsNode(string metricName)
        {
            MetricName = metricName;
        }

        public string MetricName { get; }

        public long ExecutionsCount { get; private set; }

        public TimeSpan AverageExecutionTime => ExecutionsCount == 0 ? TimeSpan.Zero : TimeSpan.FromTicks(_totalTime.Ticks / ExecutionsCount);

        public TimeSpan LastExecutionTime { get; private set; }

        public IDictionary<string, object> CustomValues { get; } = new Dictionary<string, object>();

        public void Reset()
        {
            lock (_sync)
            {
                ExecutionsCount = 0;
                _totalTime = TimeSpan.Zero;
                LastExecutionTime = TimeSpan.Zero;
                CustomValues.Clear();
            }
        }
    }
}
