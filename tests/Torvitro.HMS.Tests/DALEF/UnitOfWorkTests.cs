using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Extensions.Configuration;
using ConfigurationManager = Quirco.Common.Infrastructure.Configuration.ConfigurationManager;
using Quirco.Common.DAL.Behaviors;
using Torvitro.HMS.DAL.EF;
using Xunit;

namespace Torvitro.HMS.Tests.DALEF
{
    public class UnitOfWorkTests
    {
        /// <summary>The server's context; declared here so that EF keeps the test process's configuration.</summary>
        private sealed class ServerContext : TorvitroContext
        {
            public ServerContext() : base((IEnumerable<IRepositoryBehavior>)null, null) { }
        }

        [Fact]
        public void A_unit_of_work_opens_the_database_the_server_settings_name()
        {
            const string settings = "<configuration><Core ConnectionString=\"Data Source=db1;Initial Catalog=Torvitro\" /></configuration>";
            var previous = ConfigurationManager.Configuration;
            ConfigurationManager.Configuration = new ConfigurationBuilder().AddXmlStream(new MemoryStream(Encoding.UTF8.GetBytes(settings))).Build();
            try
            {
                using (var unitOfWork = new ServerContext())
                {
                    Assert.Equal("Data Source=db1;Initial Catalog=Torvitro", unitOfWork.Database.Connection.ConnectionString);
                }
            }
            finally
            {
                ConfigurationManager.Configuration = previous;
            }
        }
    }
}
