using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Text;
using System.Xml;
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
        public void A_unit_of_work_opens_the_database_the_server_settings_name_and_builds_its_model()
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
                // EF builds the model before the first query; here for SQL Server 2008, with no database.
                // The migrations create no daily rates: no table, no DailyRateId column.
                var model = new StringWriter();
                using (var unitOfWork = new DbContextInfo(typeof(ServerContext), new DbProviderInfo("System.Data.SqlClient", "2008")).CreateInstance())
                using (var writer = XmlWriter.Create(model))
                {
                    EdmxWriter.WriteEdmx(unitOfWork, writer);
                }
                Assert.DoesNotContain("DailyRate", model.ToString());
                // Tables as the migrations name them: the class's name in its namespace's schema; each class of a hierarchy has its own.
                Assert.Contains("Schema=\"dict\" Table=\"Rate\"", model.ToString());
                Assert.Contains("Schema=\"dbo\" Table=\"GuestProfile\"", model.ToString());
            }
            finally
            {
                ConfigurationManager.Configuration = previous;
            }
        }
    }
}
