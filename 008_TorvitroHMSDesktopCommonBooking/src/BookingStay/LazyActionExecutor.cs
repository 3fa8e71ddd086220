/*
 * Runs each stored action once, as soon as its condition holds; AddAction adds or replaces an
 * entry, treats a missing condition as always true, and runs a pass at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvitro.HMS.Desktop.Common.Booking.BookingStay
{
    public class LazyActionExecutor : Dictionary<Action, Func<bool>>
    {
        public void AddAction(Action action, Func<bool> condition = null)
        {
            if (condition == null) condition = () => true;
            this[action] = condition;
            Execute();
        }

        public void Execute()
        {
            // A snapshot lets actions change the dictionary mid-pass; TryGetValue skips entries an
            // earlier action already removed.
            foreach (var item in this.ToList())
            {
                if (TryGetValue(item.Key, out var condition) && condition())
                {
                    // Removed first so it runs only once; if it throws, it is restored and the
                    // rest of the pass is abandoned.
                    Remove(item.Key);
                    try
                    {
                        item.Key();
                    }
                    catch
                    {
                        this[item.Key] = condition;
                        throw;
                    }
                }
            }
        }
    }
}
