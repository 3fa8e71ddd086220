/*
 * Tests that DbIndexManager asks for an index rebuild until the KeyValueStorage entry under the
 * key below holds the configured version. Recording the update writes "1", and a different text
 * such as "1.0" again asks for a rebuild.
 */
using System.Linq;
using Torvitro.HMS.DAL.EF.Seeding;
using Torvitro.HMS.Entities;
using Xunit;

namespace Torvitro.HMS.Tests.DALEF
{
    public class DbIndexManagerTests
    {
        private const string KeyName = "TorvitroContext.DatabaseIndicesVersion";

        [Fact]
        public void IndexesAreRebuiltUntilTheConfiguredVersionIsTheRecordedOne()
        {
            var context = new ListTorvitroContext();
            var storage = new ListDbSet<KeyValueStorage>();
            context.KeyValueStorage = storage;
            var manager = new DbIndexManager();

            // With no recorded entry, a rebuild is needed.
            Assert.True(manager.IndexesNeedsRecreation(context));

            manager.IndexesUpdated(context);

            var recorded = storage.Items.Single(k => k.Key == KeyName);
            Assert.Equal("1", recorded.Value);
            // A new manager reads the stored value, so the answer comes from the context rather
            // than from the manager instance.
            Assert.False(new DbIndexManager().IndexesNeedsRecreation(context));

            // "1.0" differs from "1" as text, and a rebuild is asked for again.
            recorded.Value = "1.0";
            Assert.True(new DbIndexManager().IndexesNeedsRecreation(context));
        }
    }
}
