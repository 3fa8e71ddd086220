using System.IO;
using System.Text;
using Microsoft.Extensions.Configuration;
using ConfigurationManager = Quirco.Common.Infrastructure.Configuration.ConfigurationManager;
using Torvitro.HMS.DAL.EF;
using Xunit;

namespace Torvitro.HMS.Tests.DALEF
{
    public class UnitOfWorkTests
    {
        [Fact]
        public void A_unit_of_work_opens_the_database_the_server_settings_name()
        {
            const string settings = "<configuration><Core ConnectionString=\"Data Source=db1;Initial Catalog=Torvitro\" /></configuration>";
            var previous = ConfigurationManager.Configuration;
            ConfigurationManager.Configuration = new ConfigurationBuilder().AddXmlStream(new MemoryStream(Encoding.UTF8.GetBytes(settings))).Build();
            try
            {
                using (var unitOfWork = new TorvitroContext())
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
