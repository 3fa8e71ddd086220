// Stand-in for the Quirco WPF library: runs an action once calls to Execute have stopped coming
// for the given time (a burst of calls runs it once, on the UI thread).
using System;
using System.Windows.Threading;

namespace Quirco.Common.WPF
{
    public class Delayer
    {
        private readonly DispatcherTimer _timer;
        private Action _action;

        public Delayer(TimeSpan delay)
        {
            _timer = new DispatcherTimer { Interval = delay };
            _timer.Tick += (s, e) =>
            {
                _timer.Stop();
                _action?.Invoke();
            };
        }

        public void Execute(Action action)
        {
            _action = action;
            _timer.Stop();
            _timer.Start();
        }
    }
}
