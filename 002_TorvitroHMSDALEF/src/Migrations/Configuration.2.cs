/*
 * Migrations setup for TorvitroContext, with automatic migrations disabled. Seed hands the context
 * and a shared DbIndexManager to Seeder. The constructor also installs a DbConfiguration that
 * caches compiled models under a folder specific to the assembly version.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.IO;
using Torvitro.HMS.DAL.EF.Seeding;
using Quirco.Common.Infrastructure.Configuration;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    /// <summary>
    /// Configuration of the Entity Framework
    /// </summary>
    public class Configuration : DbMigrationsConfiguration<TorvitroContext>
    {
        /// <summary>
        /// Index manager for DB Schema
        /// </summary>
        private readonly DbIndexManager _indexManager;

        public Configuration()
        {
            DbConfiguration.SetConfiguration(new TorvitroDbConfiguration());
            // Read from the Core:CommandTimeout setting, with 600 given as the default argument.
            CommandTimeout = ConfigurationManager.Get("Core:CommandTimeout", 600);
            
            AutomaticMigrationsEnabled = false;
            _indexManager = new DbIndexManager();
        }

        protected override void Seed(TorvitroContext context)
        {
            // Turns change detection on, so that entities the seeder modifies are picked up on
            // save.
            context.Configuration.AutoDetectChangesEnabled = true;
            Seeder.InitializeDatabase(context, _indexManager);
        }

        /// <summary>
        /// Proper EDMX configuration in the process folder
        /// </summary>
        private class TorvitroDbConfiguration : DbConfiguration
        {
            /// <summary>
            /// Konstruktor
            /// </summary>
            public TorvitroDbConfiguration()
            {
                // The folder is <process folder>/edmx/<assembly version>, so each build version
                // keeps its own stored models.
                var modelPath = Path.Combine(EnvironmentHelper.CurrentProcessFolder, "edmx", EnvironmentHelper.GetVersionInfo(GetType()).Version.ToString());
                // Ensures the model store has an existing folder to write into.
                if (!Directory.Exists(modelPath))
                {
                    Directory.CreateDirectory(modelPath);
                }

                SetModelStore(new DefaultDbModelStore(modelPath));
            }
        }
    }
}
