/*
 * A mutable slot holding a start, an end and a room id, built from a scheduler selection.
 */
using System;

namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine {

    public class TorvitroSlot {
        public DateTime Start;
        public DateTime End;
        public long Resource;

        public TorvitroSlot(DateTime start, DateTime end, long resource) {
            Start = start;
            End = end;
            Resource = resource;
        }
    }

}
