/*
 * Seeds a hotel database with reference and system data, and can be rerun against an existing
 * database. InitializeDatabase can rebuild constraints and indexes, runs the SQL script folders,
 * then calls SeedWithValues and saves. SeedWithValues finds or creates the working property and
 * passes it to a chain of Insert helpers. Most helpers go through
 * MigrationUtils.EnsureRecordCreated or EnsureSystemRecordCreated and set defaults only when the
 * returned record reports IsNew, so edits made later survive reseeding. Call order matters because
 * later helpers use Single or First to look up transaction types, revenue types, currencies, folio
 * pockets and tax definitions saved by earlier ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.Entity.Validation;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Common.Logging;
using CsvHelper;
using CsvHelper.Configuration;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Store;
using Torvitro.HMS.Shared;
using Quirco.Common.DAL.EF.EfExtensions;
using Quirco.Common.DeviceIntergration;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Formulas;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Infrastructure.Security;

namespace Torvitro.HMS.DAL.EF.Seeding
{
    public sealed partial class Seeder
    {
        /// <summary>
        /// Shared logger for the seeder. InitializeDatabase writes three things through it: the
        /// rebuild warning, the script step notice and the formatted entity validation errors.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(Seeder));
        /// <summary>
        /// Code of the standard folio pocket that InsertTransactionCodes makes the default pocket
        /// of the ONLINE payment code. It is a public mutable static, so a value set before seeding
        /// changes which pocket that lookup finds. A code with no matching pocket leaves the
        /// default null.
        /// </summary>
        public static string sipMain = "GUEST";
        /// <summary>
        /// Running number used as the Code of each entry goal; EntryGoalCreate uses it and then
        /// increments it, so goals get codes 1, 2, 3 and so on in call order. Being static, it
        /// keeps counting across calls in one process: a second InsertEntryGoals run in the same
        /// process starts where the first stopped.
        /// </summary>
        private static int _entryGoalsCodeCounter = 1;
        /// <summary>
        /// Code of the services transaction type group. The stay, lodge-stay and restaurant
        /// transaction types are placed in this group when first created.
        /// </summary>
        public static readonly string TtgServicesCode = "УСЛГ";
        /// <summary>
        /// Shared by the payments transaction type group and the plain payments transaction type.
        /// InsertTransactionCodes finds that type by this Code, not by system code, when it sets up
        /// the cash, non-cash, credit card and online payment codes.
        /// </summary>
        public const string ttPayment = "ПЛАТ";
        /// <summary>
        /// Used as code, name and ISO code of the local currency. SeedWithValues falls back to the
        /// currency with this code when the property still has no LocalCurrencyId after
        /// InsertCurrencies.
        /// </summary>
        public const string cRublesCode = "RUB";
        /// <summary>
        /// Used as both code and system code of the tag that InsertSystemTags puts into the
        /// external booking channels group.
        /// </summary>
        public const string ChannelCancelationTagCode = "CANCEL!";
        /// <summary>
        /// Code of the package correction transaction code. It is created as a plain record,
        /// without a system code, as a special, revenue-bearing code in the room revenue type.
        /// </summary>
        public const string TcPackageCorrection = "205";
        /// <summary>
        /// The standard meal, cash, bank statement, credit card and non-cash codes are static
        /// fields rather than constants. A value changed before InsertTransactionCodes runs
        /// therefore changes the code that gets created.
        /// </summary>
        public static string TcStandardMeals = "310";
        public static string TcCash = "100";
        public static string TcBankStatement = "БАНК";
        public static string TcCreditCard = "110";
        public static string TcNonCash = "150";
        /// <summary>
        /// Codes of the balance transfer and commission transaction codes. The commission code is
        /// created as a system record with system code DEFCOM; the balance transfer code is a plain
        /// record.
        /// </summary>
        private static string TcBalanceTransfer = "ТРАНСФ";
        private static string TcComission = "КОММ";
        /// <summary>
        /// Codes of the two emulator fiscal device records. Their system codes come from
        /// ExternalDeviceInterface constants rather than repeating these strings.
        /// </summary>
        private const string DemoFiscalCode = "ДЕМО";
        private const string DemoFiscalCode2 = "ДЕМО2";

        /// <summary>
        /// Set data in DB such as transaction 
        /// </summary>
        /// <param name="unitOfWork"></param>
        public static void InitializeDatabase(TorvitroContext unitOfWork, DbIndexManager indexManager)
        {
            // Only entity validation errors are caught below. Any other exception leaves this
            // method for the caller, whether it comes from index rebuilding, script execution or
            // seeding.
            try
            {
                // The rebuild runs only when a manager is supplied and reports that indexes need
                // recreating. With a null manager the whole step is skipped.
                if (indexManager != null && indexManager.IndexesNeedsRecreation(unitOfWork))
                {
                    Log.Warn("Recreating constraints and indexes...");
                    // The steps run in a fixed order: drop constraints, drop indexes, create
                    // constraints, create indexes. IndexesUpdated is reached only after all four
                    // return, so an exception in between skips that notification.
                    unitOfWork.DropUniqueConstraints();
                    unitOfWork.DropIndexes();
                    unitOfWork.CreateUniqueConstraints();
                    unitOfWork.CreateIndexes();
                    indexManager?.IndexesUpdated(unitOfWork);
                }
                // Scripts run before any seeding, so seed code can rely on what they create. The
                // connection string setting falls back to "TorvitroContext" when absent.
                Log.Info("Executing common scripts...");
                // Scripts run before any seeding, so seed code can rely on whatever they create;
                // the connection string falls back to "TorvitroContext" when the setting is
                // absent.
                unitOfWork.ExecuteScripts("./DatabaseScripts;./Reports", ConfigurationManager.Get<string>("Core:ConnectionString", "TorvitroContext"));

                // Lazy loading and proxy creation are turned on before seeding. The helpers read
                // navigation properties of loaded entities without Include, for example
                // TransactionCode.TransactionType in ApplyTaxSchemaToTransactionCodes and
                // User.UserPermissions in SetPermissions.
                unitOfWork.Configuration.LazyLoadingEnabled = true;
                unitOfWork.Configuration.ProxyCreationEnabled = true;

                // Country import is requested here, but SeedWithValues still runs it only when the
                // table is empty or has no Alfa3 values. The SaveChanges that follows flushes
                // anything the helpers left pending.
                SeedWithValues(unitOfWork, true);
                unitOfWork.SaveChanges();
            }
            catch (DbEntityValidationException dbEx)
            {
                // Builds one text block listing each failing entry and, under it, each property
                // name with its message, in the form "\n<entry>: \n\t<property> - <message>". The
                // error is logged and not rethrown, so the caller sees a normal return.
                var builder = new StringBuilder();

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    builder.AppendFormat("\n{0}: ", validationErrors.Entry);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        builder.AppendFormat("\n\t{0} - {1}", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                Log.Error("Validation Error: " + builder);
            }
        }

        /// <summary>
        /// Finds or creates the working property, then runs the seed helpers in a fixed order. The
        /// helpers before the firstPropertty block run on every call, and the block itself runs
        /// only when this call created the property. The trailing checks run whenever their tables
        /// are empty or the visa code marker does not match. insertCountries lets a caller skip the
        /// CSV country import entirely.
        /// </summary>
        public static void SeedWithValues(TorvitroContext context, bool insertCountries = true)
        {

            // LastSortOrder is static state on MigrationUtils. Nulling it here starts each seeding
            // pass from a cleared value rather than whatever a previous pass in the same process
            // left behind.
            MigrationUtils.LastSortOrder = null;

            // The first property that is active and has no DeletedDate becomes the seeding target.
            // Most helpers below tie the records they create to its Id.
            var p = context.Properties.FirstOrDefault(pr => pr.IsActive && pr.DeletedDate == null);
            var firstPropertty = false;
            // A MAIN property is ensured only when no active, undeleted property exists.
            // firstPropertty turns true only if the returned record reports IsNew, so a MAIN
            // record that already existed does not trigger the one-time setup.
            if (p == null)
            {
                p = MigrationUtils.EnsureRecordCreated(context.Properties, "MAIN", "Cranberry Palace");
                if (p.IsNew)
                {
                    firstPropertty = true;
                    // Defaults for a new property: night stays check in at 14:00 and out at 12:00,
                    // and day use runs 08:00 to 22:00. The overbooking limit is 10, room cleaning
                    // workflow is enabled and the default booking length is 2.
                    p.CurrentDate = DateTime.Today;
                    p.NightCheckinTime = new TimeSpan(14, 0, 0);
                    p.NightCheckoutTime = new TimeSpan(12, 0, 0);
                    p.DayCheckinTime = new TimeSpan(8, 0, 0);
                    p.DayCheckoutTime = new TimeSpan(22, 0, 0);
                    p.OverbookingLimit = 10;
                    p.IsRoomCleaningWorkflowEnabled = true;
                    p.Configuration.BookingSettings.DefaultLength = 2;
                    p.Configuration = p.Configuration;
                }
            }

            // Must run first. It creates records that later helpers look up: the tax schema,
            // transaction type groups and types, revenue types, country types and the hidden folio
            // pocket. InsertCountries, InsertTaxes and InsertTransactionCodes all depend on them.
            InsertSystemRecords(context, p);

            // Entity types have to exist before InsertSystemTags, which calls First for the
            // Reservation entity type and throws if it is missing.
            InsertEntityTypes(context, p);

            InsertSystemTags(context, p);
            
            // Imports when there are no countries at all or none has an Alfa3 value. Once any row
            // carries Alfa3, the CSV is not read again by this method.
            if (insertCountries)
            {
                if (!context.Countries.Any() ||
                    !context.Countries.Any(x => x.Alfa3 != null))
                {
                    InsertCountries(context, p);
                }
            }

            // One-time setup for a property created in this call; nothing in this block runs for
            // an existing property, so entries added to these helpers later do not reach existing
            // databases through here. Order matters: currencies before the LocalCurrencyId
            // fallback, and taxes and standard folio pockets before transaction codes, which look
            // up tax definitions and pockets.
            if (firstPropertty)
            {
                InsertGuestClasses(context, p);

                InsertCurrencies(context, p);

                // InsertCurrencies links the property to the currency only when it creates that
                // currency. If the currency already existed, the link is made here. First throws
                // when no currency with this code exists.
                if (!p.LocalCurrencyId.HasValue)
                    p.LocalCurrencyId = context.Currencies.First(c => c.Code == cRublesCode).Id;
                // Saves the currency link so the queries made by the following helpers run against
                // persisted data.
                context.SaveChanges();

                InsertLanguages(context, p);

                // InsertTaxes creates transaction code 900 and the VAT definitions that
                // ApplyTaxSchemaToTransactionCodes later looks up by system code. The standard
                // folio pockets are needed by the pocket lookups in InsertTransactionCodes.
                InsertTaxes(context, p);
                InsertStandardFolioPockets(context, p);

                // Besides creating the codes, this also attaches the default tax schema to every
                // transaction code of the property, including code 900 from InsertTaxes.
                InsertTransactionCodes(context, p);

                // Creates the system department and service accounts. Each account is granted all
                // permissions, then a few are removed from the integration and webapi users.
                InsertTorvitroSystemUsers(context, p);

                InsertSegments(context, p);

                InsertStores(context, p);

                InsertDocumentTypes(context, p);

                InsertInvoiceTypes(context, p);
            }

            // From here on, load segments, entry goals, visa types and visit purposes are seeded
            // on any call whose tables are empty, not only for a new property.
            if (!context.LoadSegments.Any())
            {
                InsertLoadSegments(context, p);
            }

            // Either table being empty reruns both helpers. Visa types are inserted and saved
            // first because each entry goal looks up its visa type by system code.
            if (!context.EntryGoals.Any() || !context.VisaTypes.Any())
            {
                InsertVisaTypes(context, p);

                InsertEntryGoals(context, p);
            }

            // The visa type with system code 135432 acts as a marker. If it is missing, the
            // null-conditional makes its code read as null, which differs from О just like a wrong
            // code does, and the visa dictionary is then brought in line.
            var sysBanVisaType = context.VisaTypes.FirstOrDefault(x => x.SystemCode == "135432");

            if (sysBanVisaType?.Code != "О")
            {
                // Every visa type that is not a system record is switched off before the system
                // set is ensured and recoded.
                foreach (var visa in context.VisaTypes.Where(x => !x.IsSystemRecord))
                {
                    visa.IsActive = false;
                }

                // Adds the system visa type БЕЗ, which only this path creates; InsertVisaTypes
                // does not include it.
                MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "БЕЗ", "Без визы", "БЕЗ", p);

                // Rewrites codes by system code. For 135432 it passes О, the same pair the guard
                // above checks.
                ChangeVisaTypesCodes(context, p);
            }


            // Visit purposes are seeded only into an empty table, so this method leaves existing
            // rows alone.
            if (!context.VisitPurposes.Any())
            {
                InsertVisitPurposes(context, p);
            }
        }

        /// <summary>
        /// Creates ten occupancy bands as plain records; the initializer callback gives each one a
        /// MinValue, a MaxValue and an ARGB colour. Neighbouring bands share their boundary value:
        /// 10 is both the MaxValue of OCC_L1 and the MinValue of OCC_L2. A reading of 35 lies in
        /// OCC_M1, which runs from 30 to 40.
        /// </summary>
        private static void InsertLoadSegments(TorvitroContext context, Property property)
        {
            MigrationUtils.EnsureRecordCreated(context.LoadSegments, "OCC_L1", "< 10%", property, ls =>
            {
                // -1000 stretches the lowest band below zero, so negative values still land in a
                // band.
                ls.MinValue = -1000;
                ls.MaxValue = 10;
                ls.Color = "#FFE5E3D8";
            });
            MigrationUtils.EnsureRecordCreated(context.LoadSegments, "OCC_L2", "10-20%", property, ls =>
            {
                ls.MinValue = 10;
                ls.MaxValue = 20;
                ls.Color = "#FFC1BFB4";
            });
            MigrationUtils.EnsureRecordCreated(context.LoadSegments, "OCC_L3", "20-30%", property, ls =>
            {
                ls.MinValue = 20;
                ls.MaxValue = 30;
                ls.Color = "#FF7E7C71";
            });
            MigrationUtils.EnsureRecordCreated(context.LoadSegments, "OCC_M1", "30-40%", property, ls =>
            {
                ls.MinValue = 30;
                ls.MaxValue = 40;
                ls.Color = "#FF92B250";
            });
            MigrationUtils.EnsureRecordCreated(context.LoadSegments, "OCC_M2", "40-50%", property, ls =>
            {
                ls.MinValue = 40;
                ls.MaxValue = 50;
                ls.Color = "#FF85A543";
            });
            MigrationUtils.EnsureRecordCreated(context.LoadSegments, "OCC_N1", "50-60%", property, ls =>
            {
                ls.MinValue = 50;
                ls.MaxValue = 60;
                ls.Color = "#FF6E8E2C";
            });
            MigrationUtils.EnsureRecordCreated(context.LoadSegments, "OCC_N2", "60-70%", property, ls =>
            {
                ls.MinValue = 60;
                ls.MaxValue = 70;
                ls.Color = "#FFEE8D3D";
            });
            MigrationUtils.EnsureRecordCreated(context.LoadSegments, "OCC_N3", "70-80%", property, ls =>
            {
                ls.MinValue = 70;
                ls.MaxValue = 80;
                ls.Color = "#FFE18030";
            });
            MigrationUtils.EnsureRecordCreated(context.LoadSegments, "OCC_H1", "80-90%", property, ls =>
            {
                ls.MinValue = 80;
                ls.MaxValue = 90;
                ls.Color = "#FFCA6919";
            });
            MigrationUtils.EnsureRecordCreated(context.LoadSegments, "OCC_H2", "90-100%", property, ls =>
            {
                ls.MinValue = 90;
                // 1000 lets the top band take values above 100, up to that bound.
                ls.MaxValue = 1000;
                ls.Color = "#FFAA3A37";
            });
        }

        /// <summary>
        /// Ensures the external booking channels tag group, links it to the Reservation entity
        /// type, and ensures the cancellation tag inside it. Saves after each stage so the Ids used
        /// by the next stage are assigned.
        /// </summary>
        private static void InsertSystemTags(TorvitroContext context, Property p)
        {
            var group = MigrationUtils.EnsureSystemRecordCreated(context.TagGroups, "ВКБ", "Внешние каналы бронирования", "ВКБ", p);
            // TagGroupType is set only on creation, so a type changed later by a user survives
            // reseeding.
            if (group.IsNew)
            {
                group.TagGroupType = TagGroupType.ExternalBookingChannels;
            }
            // Saving here gives a new group its Id. Both the existence query and the new link row
            // below use that Id.
            context.SaveChanges();

            // First throws if the Reservation entity type is absent, which is why SeedWithValues
            // calls InsertEntityTypes before this method.
            var entityType = context.EntityTypes.First(d => d.Name == typeof(Reservation).FullName);
            // The link row is added only when this group and type pair is not yet stored, so
            // repeated runs do not create duplicate links.
            if (!context.TagGroupEntityTypes.Any(x => x.TagGroupId == group.Id && x.EntityTypeId == entityType.Id))
            {
                context.TagGroupEntityTypes.Add(new TagGroupEntityType
                {
                    EntityTypeId = entityType.Id,
                    TagGroupId = group.Id,
                });

                context.SaveChanges();
            }

            var tag = MigrationUtils.EnsureSystemRecordCreated(context.Tags, ChannelCancelationTagCode, "Требуется отмена", ChannelCancelationTagCode, p);
            // The colour is set only for a new tag. The group assignment below runs every time,
            // moving the tag back into this group if it was placed elsewhere.
            if (tag.IsNew)
            {
                tag.Color = "#FFAA3A37";
            }

            tag.TagGroupId = group.Id;
            context.SaveChanges();
        }
        /// <summary>
        /// Ensures the fixed list of entry goals. Each call passes a display name, the goal's
        /// system code and the system code of the visa type to link. Codes come from the running
        /// counter in call order, so reordering these calls changes which Code is passed for each
        /// goal. A single SaveChanges at the end persists the whole list.
        /// </summary>
        private static void InsertEntryGoals(TorvitroContext context, Property p)
        {

            EntryGoalCreate(context
                            , p
                            , "Получение убежища"
                            , "103117"
                            , "8");
            EntryGoalCreate(context
                            , p
                            , "Временное проживание"
                            , "103119"
                            , "10");
            EntryGoalCreate(context
                            , p
                            , "Реадмиссия"
                            , "103120"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Член семьи военного атташе"
                            , "103057"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Усыновление"
                            , "103088"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Спортивные связи"
                            , "103105"
                            , "7");
            // Several goals share one visa system code, such as 135433 here. The same visa type
            // record is then linked to all of them.
            EntryGoalCreate(context
                            , p
                            , "Техработа"
                            , "103126"
                            , "135433");
            EntryGoalCreate(context
                            , p
                            , "Инспекция-член экипажа"
                            , "103127"
                            , "135433");
            EntryGoalCreate(context
                            , p
                            , "Приграничный обмен"
                            , "103128"
                            , "2");
            EntryGoalCreate(context
                            , p
                            , "Техобслуживание"
                            , "103129"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Командировка СМИ"
                            , "103130"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Туризм целевой"
                            , "103131"
                            , "135436");
            EntryGoalCreate(context
                            , p
                            , "Тургруппа"
                            , "103132"
                            , "135437");
            EntryGoalCreate(context
                            , p
                            , "Приемщик"
                            , "103086"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Корреспондент СМИ"
                            , "103134"
                            , "6");
            EntryGoalCreate(context
                            , p
                            , "Автотуризм"
                            , "103093"
                            , "135436");
            EntryGoalCreate(context
                            , p
                            , "Гость посла"
                            , "103046"
                            , "135432");

            // These goals use system codes from a separate range (1355xx) but follow the same call
            // pattern. Each one still takes the next counter value as its Code.
            EntryGoalCreate(context, p
                            , "Аспирантура"
                            , "135533"
                            , "5");
            EntryGoalCreate(context, p
                            , "Стажировка"
                            , "135534"
                            , "5");
            EntryGoalCreate(context, p
                            , "Курсы"
                            , "135535"
                            , "5");
            EntryGoalCreate(context, p
                            , "Специализация"
                            , "135536"
                            , "5");

            EntryGoalCreate(context, p
                            , "Преподаватель"
                            , "135539"
                            , "6");


            EntryGoalCreate(context, p
                            , "Транзит"
                            , "135543"
                            , "91");

            EntryGoalCreate(context, p
                            , "Посол"
                            , "103044"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Член семьи посла"
                            , "103045"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Глава представительства"
                            , "103047"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Член семьи главы представительства"
                            , "103048"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Гость главы представительства"
                            , "103049"
                            , "135432");
            EntryGoalCreate(context
                            , p
                            , "Генконсул"
                            , "103050"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Член семьи генконсула"
                            , "103051"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Гость генконсула"
                            , "103052"
                            , "135432");
            EntryGoalCreate(context
                            , p
                            , "Консул"
                            , "103053"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Туризм-охота"
                            , "103094"
                            , "135436");
            EntryGoalCreate(context
                            , p
                            , "Техсотрудник СМИ"
                            , "103104"
                            , "6");
            EntryGoalCreate(context
                            , p
                            , "Религиозные дела"
                            , "103110"
                            , "7");
            EntryGoalCreate(context
                            , p
                            , "Сопровождающий член семьи"
                            , "103116"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Член семьи консула"
                            , "103054"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Гость консула"
                            , "103055"
                            , "135432");
            EntryGoalCreate(context
                            , p
                            , "Военный атташе"
                            , "103056"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Гость военного атташе"
                            , "103058"
                            , "135432");
            EntryGoalCreate(context
                            , p
                            , "Дипсотрудник"
                            , "103059"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Член семьи дипсотрудника"
                            , "103060"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Гость дипсотрудника"
                            , "103061"
                            , "135432");
            EntryGoalCreate(context
                            , p
                            , "Техсотрудник"
                            , "103062"
                            , "135433");
            EntryGoalCreate(context
                            , p
                            , "Член семьи техсотрудника"
                            , "103063"
                            , "135433");
            EntryGoalCreate(context
                            , p
                            , "Гость техсотрудника"
                            , "103064"
                            , "135432");
            EntryGoalCreate(context
                            , p
                            , "Сотрудник"
                            , "103065"
                            , "135433");
            EntryGoalCreate(context
                            , p
                            , "Член семьи сотрудника"
                            , "103066"
                            , "135433");
            EntryGoalCreate(context
                            , p
                            , "Гость сотрудника"
                            , "103067"
                            , "135432");
            EntryGoalCreate(context
                            , p
                            , "Персонал"
                            , "103068"
                            , "135433");
            EntryGoalCreate(context
                            , p
                            , "Командировка/дип"
                            , "103069"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Командировка/адм"
                            , "103070"
                            , "135433");
            EntryGoalCreate(context
                            , p
                            , "Командировка"
                            , "103071"
                            , "135433");
            EntryGoalCreate(context
                            , p
                            , "Дипкурьер"
                            , "103072"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Визит"
                            , "103073"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Воинские связи"
                            , "103074"
                            , "135433");
            EntryGoalCreate(context
                            , p
                            , "Инспекция"
                            , "103075"
                            , "1");
            EntryGoalCreate(context
                            , p
                            , "Частная"
                            , "103076"
                            , "2");
            EntryGoalCreate(context
                            , p
                            , "Гостевая"
                            , "103077"
                            , "2");
            EntryGoalCreate(context
                            , p
                            , "Разъединенная семья"
                            , "103078"
                            , "2");
            EntryGoalCreate(context
                            , p
                            , "Посещение захоронения"
                            , "103079"
                            , "2");
            EntryGoalCreate(context
                            , p
                            , "Особые случаи"
                            , "103080"
                            , "2");
            EntryGoalCreate(context
                            , p
                            , "Коммерческая"
                            , "103082"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Водитель"
                            , "103083"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Член экипажа"
                            , "103084"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Переговоры"
                            , "103085"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Лечение"
                            , "103087"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Лектор"
                            , "103089"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Пресса/кор"
                            , "103090"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Пресса/тех"
                            , "103091"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Туризм"
                            , "103092"
                            , "135436");
            EntryGoalCreate(context
                            , p
                            , "Туризм 72 часа"
                            , "103096"
                            , "135436");
            EntryGoalCreate(context
                            , p
                            , "Работа по найму"
                            , "103101"
                            , "6");
            EntryGoalCreate(context
                            , p
                            , "Учеба"
                            , "136354"
                            , "5");
            EntryGoalCreate(context
                            , p
                            , "Иносотрудник"
                            , "103102"
                            , "6");
            EntryGoalCreate(context
                            , p
                            , "Деловая"
                            , "103081"
                            , "3");
            EntryGoalCreate(context
                            , p
                            , "Молодежные связи"
                            , "103106"
                            , "7");
            EntryGoalCreate(context
                            , p
                            , "Культурные связи"
                            , "103107"
                            , "7");
            EntryGoalCreate(context
                            , p
                            , "Научно-технические связи"
                            , "103108"
                            , "7");
            EntryGoalCreate(context
                            , p
                            , "Общественно-политическая"
                            , "103109"
                            , "7");
            EntryGoalCreate(context
                            , p
                            , "Паломничество"
                            , "103111"
                            , "7");
            EntryGoalCreate(context
                            , p
                            , "Благотворительная"
                            , "103112"
                            , "7");
            EntryGoalCreate(context
                            , p
                            , "Гуманитарная помощь"
                            , "103113"
                            , "7");
            EntryGoalCreate(context
                            , p
                            , "Сопровождение"
                            , "103114"
                            , "7");

            // One save covers every goal created or relinked above. Nothing is persisted if an
            // exception occurs partway through the list.
            context.SaveChanges();

        }

        /// <summary>
        /// Ensures one entry goal with the current counter value as its Code, then sets its
        /// VisaType on every call, for new and existing goals alike. The visa lookup is scoped to
        /// the property and uses FirstOrDefault, so an unknown visa system code leaves VisaType
        /// null instead of failing. The first call in a process passes code "1" and moves the
        /// counter to 2.
        /// </summary>
        private static void EntryGoalCreate(TorvitroContext context
                                            , Property p
                                            , string name
                                            , string systemcode
                                            , string visatypesystemcode)
        {
            MigrationUtils.EnsureSystemRecordCreated(context.EntryGoals, _entryGoalsCodeCounter.ToString(), name, systemcode
                                                     , p).VisaType
                          = context
                              .VisaTypes.FirstOrDefault(a => a.SystemCode == visatypesystemcode && a.PropertyId == p.Id);
            _entryGoalsCodeCounter++;
        }

        /// <summary>
        /// Ensures eleven system visit purposes, with system codes 139344 through 139354, and saves
        /// once. The code КОММ here belongs to the visit purpose table, a different table from the
        /// commission transaction code with the same text.
        /// </summary>
        private static void InsertVisitPurposes(TorvitroContext context, Property p)
        {
            MigrationUtils.EnsureSystemRecordCreated(context.VisitPurposes, "СЛУЖ", "Служебная", 
                                                                     "139344", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisitPurposes, "ТУР", "Туризм", 
                                                                     "139345", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisitPurposes, "ДЕЛ", "Деловая", 
                                                                     "139346", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisitPurposes, "УЧ", "Учеба", 
                                                                     "139347", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisitPurposes, "РАБ", "Работа", 
                                                                     "139348", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisitPurposes, "ЧАСТ", "Частная", 
                                                                     "139349", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisitPurposes, "ТРАН", "Транзит", 
                                                                     "139350", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisitPurposes, "ГУМ", "Гуманитарная",
                                                                     "139351", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisitPurposes, "ПОЛУБ", "Получение убежища", 
                                                                     "139352",p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisitPurposes, "ДР", "Другая",
                                                                     "139353",p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisitPurposes, "КОММ", "Коммерческая",
                                                                     "139354",p);
            context.SaveChanges();
        }

        /// <summary>
        /// Invoice types are ensured without a property argument, unlike most dictionaries here.
        /// Their settings are assigned on every run of this helper rather than only on creation.
        /// Edits to Strict, NumberTemplate or DetailedFiscalization on these records are therefore
        /// overwritten whenever the helper runs.
        /// </summary>
        private static void InsertInvoiceTypes(TorvitroContext context, Property p)
        {
            var record = MigrationUtils.EnsureSystemRecordCreated(context.InvoiceTypes, "EF", "Счёт", "EF");
            record.Strict = true;
            record.NumberTemplate = "{0}/{2}";
            record.DetailedFiscalization = true;
            // Saved before the second type so the first record is persisted even if ensuring the
            // online type fails.
            context.SaveChanges();

            // The online invoice type only gets a number template. Strict and
            // DetailedFiscalization keep whatever the record already holds.
            var recordOnline = MigrationUtils.EnsureSystemRecordCreated(context.InvoiceTypes, "ONLINE", "Счёт на онлайн оплату", "ONLINE");
            recordOnline.NumberTemplate = "{0}/{2}";
            context.SaveChanges();
            
        }

        /// <summary>
        /// Ensures the single CLEAN store for the property, with no settings beyond code and name.
        /// </summary>
        private static void InsertStores(TorvitroContext context, Property property)
        {
            MigrationUtils.EnsureRecordCreated(context.Stores, "CLEAN", "Расходники уборок", property);
        }

        /// <summary>
        /// Ensures the BASE market segment as a plain property record.
        /// </summary>
        private static void InsertSegments(TorvitroContext context, Property property)
        {
            MigrationUtils.EnsureRecordCreated(context.MarketSegments, "BASE", "Base", property);
        }

        /// <summary>
        /// Ensures the RUS and ENG language records; nothing else is set on them.
        /// </summary>
        private static void InsertLanguages(TorvitroContext context, Property p)
        {
            MigrationUtils.EnsureRecordCreated(context.Languages, "RUS", "Russian", p);
            MigrationUtils.EnsureRecordCreated(context.Languages, "ENG", "English", p);
        }

        /// <summary>
        /// Ensures fifteen system visa types keyed by system code, then saves. ChangeVisaTypesCodes
        /// reapplies the same code and system code pairs, so the two lists must change together.
        /// Entry goals refer to these records by system code, for example 1, 8, 91 and 135432.
        /// </summary>
        private static void InsertVisaTypes(TorvitroContext context, Property p)
        {
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "ДП", "Дипломатическая", "1", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "ОЧ", "Обыкновенная частная", "2", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "ОД", "Обыкновенная деловая", "3", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "ОУ", "Обыкновенная учебная", "5", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "ОР", "Обыкновенная рабочая", "6", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "ОГ", "Обыкновенная гуманитарная", "7", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "ОА",
                                                     "Обыкновенная виза на въезд в Российскую Федерацию в целях получения убежища", 
                                                     "8", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "ВП", "Виза временно проживающего лица", "10", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "ТР1", "Транзитная (ТР1)", "91", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "ТР2", "Транзитная (ТР2)", "92", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "О", "Обыкновенная", "135432", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "СЛ", "Служебная", "135433", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "ОТ", "Обыкновенная туристическая", 
                                                                      "135436", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "ОТГ", "Обыкновенная туристическая групповая", 
                                                                      "135437", p);
            MigrationUtils.EnsureSystemRecordCreated(context.VisaTypes, "ОГР",
                                                     "Обыкновенная виза на въезд в Российскую Федерацию в целях приема в гражданство Российской Федерации (ГР)", 
                                                     "135438", p);

            context.SaveChanges();
        }

        /// <summary>
        /// Reassigns Code by system code for the same fifteen visa types and saves once.
        /// SeedWithValues calls it only when the 135432 marker is not coded О.
        /// </summary>
        private static void ChangeVisaTypesCodes(TorvitroContext context, Property p)
        {
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "ДП", "1", p);
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "ОЧ", "2", p);
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "ОД", "3", p);
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "ОУ", "5", p);
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "ОР", "6", p);
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "ОГ", "7", p);
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "ОА", "8", p);
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "ВП", "10", p);
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "ТР1", "91", p);
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "ТР2", "92", p);
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "О", "135432", p);
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "СЛ", "135433", p);
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "ОТ", "135436", p);
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "ОТГ", "135437", p);
            MigrationUtils.SystemRecordCodeChange(context.VisaTypes, "ОГР", "135438", p);
            context.SaveChanges();
        }


        /// <summary>
        /// Ensures the identity and supporting document types as system records and saves once at
        /// the end. Each record has a short code and a numeric system code. It runs only in the
        /// new-property block, so a type added to this list reaches an existing database only if
        /// something else inserts it.
        /// </summary>
        private static void InsertDocumentTypes(TorvitroContext context, Property p)
        {
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ПАСГРАРФ", "Паспорт гражданина Российской Федерации",
                        "103008", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ЗАГГРАРФ", "Загранпаспорт гражданина Российской Федерации",
                        "103007", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИРОЖ", "Свидетельство о рождении",
                        "102974", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ДИППАСГР", "Дипломатический паспорт гражданина Российской Федерации",
                        "102968", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ЗАГНОВПО", "Загранпаспорт нового поколения (с биометрией)",
                        "136336", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ИНОСВИРО", "Иностранное свидетельство о рождении",
                        "103014", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ВРЕПАС", "Временный паспорт",
                        "103004", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ВОЕПЕНУД", "Военное пенсионное удостоверение",
                        "102961", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ВОЕБИЛОФ", "Военный билет офицера запаса",
                        "102978", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ВОЕБИЛСО", "Военный билет солдата (матроса, сержанта, старшины)",
                        "102990", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "УДОЛИЧОФ", "Удостоверение личности офицера",
                        "103015", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ПАСМОР", "Паспорт моряка",
                        "103021", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ЗАГВЫДПР", "Загранпаспорт, выданный за пределами Российской Федерации",
                        "139370", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ВРЕУДОВЫ", "Временное удостоверение, выданное взамен военного билета",
                        "102995", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ИНОДОКУД", "Иной документ, удостоверяющий личность",
                        "136366", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ИНОПАС", "Иностранный паспорт",
                        "103012", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ДИППАСИН", "Дипломатический паспорт иностранного гражданина",
                        "136359", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "РАЗВРЕИГ", "Разрешение на временное проживание ИГ",
                        "139373", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ВИДЖИТ", "Вид на жительство ИГ",
                        "135709", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИПРЕВР", "Свидетельство о предоставлении временного убежища на территории Российской Федерации",
                        "102977", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "УДЛИЧСНГ", "Удостоверение личности гражданина государств-участников СНГ",
                        "102999", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СЛУПАС", "Служебный паспорт",
                        "103010", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ВИДЖИТЛБ", "Вид на жительство ЛБГ",
                        "135710", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "НАЦЗАГПА", "Национальный заграничный паспорт",
                        "103009", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "УДОЛИЧГР", "Удостоверение личности гражданина Республики Казахстан",
                        "139384", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ВИДЖИТБИ", "Вид на жительство ЛБГ (с биометрией)",
                        "139387", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "РАЗВРПРШ", "Разрешение на временное проживание ЛБГ (штамп)",
                        "139388", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ИНЫДОКВЫ", "Иные документы, выдаваемые органами МВД",
                        "102956", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СПРРАСЗА", "Справка о рассмотрении заявления о предоставлении временного убежища на территории РФ",
                        "102957", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СПРОСВМЕ", "Справка об освобождении из места лишения свободы",
                        "102959", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ПРОДОКБЕ", "Проездной документ беженца",
                        "102966", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИБРА", "Свидетельство о браке",
                        "102967", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ПАСНЕГ", "Паспорт негражданина",
                        "102969", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИРЕГХО", "Свидетельство о регистрации ходатайства о признании иммигранта беженцем",
                        "102970", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИПРЕИН", "Свидетельство о предоставлении иностранному гражданину или лицу без гражданства Российской Федерацией политического убежища",
                        "102972", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "АТТ", "Аттестат",
                        "102973", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СТУБИЛ", "Студенческий билет",
                        "102976", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ПАСГРАСС", "Паспорт гражданина СССР",
                        "102982", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИВОЗ", "Свидетельство о возвращении",
                        "102983", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ЗАГГРАСС", "Загранпаспорт гражданина СССР",
                        "102985", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ДИПОБР", "Диплом об образовании",
                        "102988", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ПАСМИН", "Паспорт МинМорФлота",
                        "102991", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ВРУДОРФ", "Временное удостоверение личности гражданина Российской Федерации",
                        "102994", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "УДОЛИЦБЕ", "Удостоверение лица без гражданства",
                        "102997", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "УДОБЕЖРФ", "Удостоверение беженца в Российской Федерации",
                        "103000", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ДИПУЧЕСТ", "Диплом об ученой степени/звании",
                        "103001", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ВРЕУДОЛИ", "Временное удостоверение личности",
                        "103006", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ПЕНУДО", "Пенсионное удостоверение",
                        "103011", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ИДЕКАРГО", "Идентификационная карточка государств-участников СНГ",
                        "103013", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИРАСБР", "Свидетельство о расторжении брака",
                        "103017", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИПОСНА", "Свидетельство о постановке на налоговый учет",
                        "103019", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "НАЦПАСГР", "Национальный паспорт гражданина государств-участников СНГ",
                        "103020", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "МИГКАР", "Миграционная карта",
                        "103022", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "РАЗВРПРБ", "Разрешение на временное проживание ЛБГ (бланк)",
                        "135717", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "УДОВЫНПЕ", "Удостоверение вынужденного переселенца",
                        "135974", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИХОДПЕ", "Свидетельство о рассмотрении ходатайства вынужденного переселенца",
                        "135975", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИХОДСУ", "Свидетельство о рассмотрении ходатайства о признании беженцем по существу",
                        "135976", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИРОЖВЫ", "Свидетельство о рождении, выданное за пределами РФ",
                        "136184", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИУСТОП", "Свидетельство об установлении опеки",
                        "136355", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИУСТПО", "Свидетельство об установлении попечительства",
                        "136356", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СПРПРИХО", "Справка о приеме ходатайства о признании беженцем на территории Российской Федерации",
                        "136357", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СПРЗАКПР", "Справка о законном пребывании иностранного гражданина или лица без гражданства на территории Российской Федерации",
                        "136358", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИСМЕ", "Свидетельство о смерти",
                        "136361", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ПРИГЛАШ", "Приглашение",
                        "139355", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ВИЗА", "Виза",
                        "139356", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ОПР", "Не определено",
                        "139371", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ПАТЛБГ", "Патент ИГ (ЛБГ)",
                        "139372", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "РАЗРАБИГ", "Разрешение на работу ИГ (ЛБГ) безвизовое",
                        "139374", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "РАЗПРИИН", "Разрешение на привлечение иностранных работников",
                        "139375", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СПРУСТЛИ", "Справка об установлении личности",
                        "139376", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "РАЗРАБВИ", "Разрешение на работу ИГ (ЛБГ) визовое",
                        "139377", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИВНЕЗА", "Свидетельство о внесении записи в ЕГРЮЛ",
                        "139378", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИПОСУЧ", "Свидетельство о постановке на учет в налоговом органе",
                        "139379", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "РАЗРАББЕ", "Разрешение на работу ИГ (ЛБГ) безвизовое для ВКС и Сколково",
                        "139380", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "РАЗРАБВВ", "Разрешение на работу ИГ (ЛБГ) визовое для ВКС и Сколково",
                        "139381", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ПРОДОКРЕ", "Проездной документ ребенка",
                        "139382", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СВИУСЫУД", "Свидетельство об усыновлении (удочерении)",
                        "139383", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ВИДЖИТСР", "Вид на жительство ЛБГ образца СССР",
                        "139385", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "УДОЛИЧ", "Удостоверение личности",
                        "139386", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ЭЛЕПРИ", "Электронное приглашение",
                        "139389", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СПРОБУИН", "Справка об обучении иностранного гражданина (лица без гражданства) по очной форме",
                        "139390", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "УДОБЕЖРС", "Удостоверение беженца в Российской Федерации старого образца",
                        "139391", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "СПРВУРУ", "Справка о рассмотрении заявления о предоставлении временного убежища на территории РФ серии ВУ-РУ",
                        "139392", p);
            MigrationUtils.EnsureSystemRecordCreated(context.DocumentTypes, "ЛИЦОКАУС", "Лицензия на оказание услуг по трудоустройству граждан РФ за пределами территории РФ",
                "139393", p);

            context.SaveChanges();
        }

        /// <summary>
        /// Ensures five guest classes whose code and system code both come from the string form of
        /// a GuestClass.Kind value, converted via EntityEnum. The age range, GuestClassType and
        /// main-place flag are set only for new records. Child1 covers ages 8 to 14, Child2 3 to 7
        /// and Child3 0 to 2.
        /// </summary>
        private static void InsertGuestClasses(TorvitroContext unitOfWork, Property p)
        {
            var guestclass = MigrationUtils.EnsureSystemRecordCreated(unitOfWork.GuestClasses
                                             , (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child1
                                             , "Children 8-14"
                                             , (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child1
                                             , p);

            if (guestclass.IsNew)
            {
                // Classes from age 3 upward settle on a main place. The 0-2 class and the two
                // inactive classes below do not.
                guestclass.DoSettleOnMainPlace = true;
                guestclass.GuestClassType = GuestClassType.Guest2;
                guestclass.AgeFrom = 8;
                guestclass.AgeTo = 14;
            }


            var guestclass1 = MigrationUtils.EnsureSystemRecordCreated(unitOfWork.GuestClasses
                                              , (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child2
                                              , "Children 3-7"
                                              , (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child2
                                              , p);

            if (guestclass1.IsNew)
            {
                guestclass1.DoSettleOnMainPlace = true;
                guestclass1.GuestClassType = GuestClassType.Guest3;
                guestclass1.AgeFrom = 3;
                guestclass1.AgeTo = 7;
            }


            var guestclass2 = MigrationUtils.EnsureSystemRecordCreated(unitOfWork.GuestClasses
                                              , (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child3
                                              , "Children 0-2"
                                              , (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child3
                                              , p);

            if (guestclass2.IsNew)
            {
                guestclass2.DoSettleOnMainPlace = false;
                guestclass2.GuestClassType = GuestClassType.Guest4;
                guestclass2.AgeFrom = 0;
                guestclass2.AgeTo = 2;
            }


            var guestclass3 = MigrationUtils.EnsureSystemRecordCreated(unitOfWork.GuestClasses
                                              , (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child4
                                              , "Children 0"
                                              , (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child4
                                              , p);
            
            if (guestclass3.IsNew)
            {
                // Child4 and Child5 are created inactive, with a 0-0 age range and the same
                // display name. They differ only in kind and GuestClassType.
                guestclass3.IsActive = false;
                guestclass3.DoSettleOnMainPlace = false;
                guestclass3.GuestClassType = GuestClassType.Guest5;
                guestclass3.AgeFrom = 0;
                guestclass3.AgeTo = 0;
            }


            var guestclass4 = MigrationUtils.EnsureSystemRecordCreated(unitOfWork.GuestClasses
                                              , (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child5
                                              , "Children 0"
                                              , (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child5
                                              , p);

            if (guestclass4.IsNew)
            {
                guestclass4.IsActive = false;
                guestclass4.DoSettleOnMainPlace = false;
                guestclass4.GuestClassType = GuestClassType.Guest6;
                guestclass4.AgeFrom = 0;
                guestclass4.AgeTo = 0;
            }

            // A single save covers all five classes. The IsNew branches have no effect on records
            // that already existed.
            unitOfWork.SaveChanges();

        }

        /// <summary>
        /// Registers an EntityType row for each CLR type returned by GetEntityTypesWithTags that
        /// carries a DisplayNameAttribute; other types are skipped. The attribute text becomes the
        /// Description. Existing rows are matched by full type name and updated through AddOrUpdate
        /// keyed on Name. New rows are collected first and numbered afterwards from the current row
        /// count.
        /// </summary>
        private static void InsertEntityTypes(TorvitroContext unitOfWork, Property p)
        {
            var types = EntityTypes.GetEntityTypesWithTags();

            var createdTypesCount = 0;
            var newTypes = new List<EntityType>();
            foreach (var clrType in types)
            {
                string typeDescription = clrType.Name;
                // The true argument includes inherited attributes, and only the first returned
                // attribute is read.
                var attrs = clrType.GetCustomAttributes(typeof(DisplayNameAttribute), true);
                if (attrs.Length > 0)
                {
                    var displayNameAttr = attrs[0] as DisplayNameAttribute;

                    if (displayNameAttr != null)
                    {
                        typeDescription = displayNameAttr.DisplayName;
                        var et = new EntityType
                        {
                            PropertyId = p.Id,
                            Name = clrType.FullName,
                            Description = typeDescription
                        };
                        var curEt =
                            unitOfWork.EntityTypes.FirstOrDefault(e => e.Name == et.Name);
                        if (curEt != null)
                        {
                            // Copying the stored Code into the new instance keeps AddOrUpdate,
                            // which takes property values from et, from overwriting the existing
                            // Code with null.
                            et.Code = curEt.Code;
                            unitOfWork.EntityTypes.AddOrUpdate(e => e.Name, et);
                        }
                        else
                        {
                            newTypes.Add(et);
                        }
                    }
                }
            }

            // The count is taken after the loop and before any new row is added, so numbering
            // continues from the stored total. With 12 stored rows and two new types, the codes
            // are ENT12 and ENT13.
            createdTypesCount = unitOfWork.EntityTypes.Count();

            foreach (var et in newTypes)
            {
                et.Code = "ENT"+createdTypesCount++;
                unitOfWork.EntityTypes.AddOrUpdate(e => e.Name, et);
            }

            // Persists the updated descriptions and the new rows together.
            unitOfWork.SaveChanges();
        }

        /// <summary>
        /// Creates the system department and three service users: installer and webapi are active,
        /// and the integration login is inactive. CreateOrUpdateAdminUser grants each user every
        /// permission, and SetPermissions then strips some from the integration and webapi users.
        /// </summary>
        private static void InsertTorvitroSystemUsers(TorvitroContext context, Property p)
        {
            var dep = MigrationUtils.EnsureSystemRecordCreated(context.Departments, Department.SysSystem,
                                                     "Группа настройки", Department.SysSystem, p);
            // A newly created system department is marked deleted at once by setting DeletedDate.
            // Users are still assigned to it below.
            if (dep.IsNew)
            {
                dep.DeletedDate = DateTime.Now;
            }
            // Saving first is needed because CreateOrUpdateAdminUser finds the department with
            // Single on a database query, which does not see an unsaved row.
            context.SaveChanges();

            CreateOrUpdateAdminUser(context, p, "installer", "Torvitro", "Installer", "", Department.SysSystem, true);


            var integr = CreateOrUpdateAdminUser(context, p, UserProfile.SysIntegrationLogin, "Интеграционные сервисы",
                                                 "", "", Department.SysSystem, false);
            SetPermissions(context, integr);

            //webapi пользователь
            var webapi = CreateOrUpdateAdminUser(context, p, "webapi", "Torvitro", "WebAPI", "", Department.SysSystem, true);
            // The webapi password hash replaces the default one set inside
            // CreateOrUpdateAdminUser. It is persisted by the final SaveChanges.
            webapi.User.Password = CryptoHelper.GetHash("<WEBAPI_PASSWORD>");
            SetPermissions(context, webapi);

            context.SaveChanges();
        }

        /// <summary>
        /// Removes the credit-limit and availability-override permissions from the given user by
        /// deleting the matching rows through the context. It reads integr.User.UserPermissions,
        /// which depends on that navigation being loaded. The deletions take effect at the caller's
        /// next SaveChanges.
        /// </summary>
        private static void SetPermissions(TorvitroContext context, UserProfile integr)
        {
            var cper = integr.User.UserPermissions
                            .FirstOrDefault(pr => pr.PermissionId == TorvitroPermission.Folio_AllowIgnoreCreditLimits.Id);
            if (cper != null)
            {
                context.UserPermissions.Remove(cper);
            }
            cper = integr.User.UserPermissions
                         .FirstOrDefault(pr => pr.PermissionId == TorvitroPermission.Booking_IgnoreAvailability.Id);
            if (cper != null)
            {
                context.UserPermissions.Remove(cper);
            }

            var cper2 = integr.User.UserPermissions.FirstOrDefault(pr => pr.PermissionId == TorvitroPermission.Booking_IgnoreAvailability.Id);
            if (cper2 != null)
            {
                context.UserPermissions.Remove(cper2);
            }
        }

        /// <summary>
        /// Finds a user by login or adds a new one, then overwrites the names, e-mail, active flag
        /// and password hash on every call, so reseeding resets these accounts. It then ensures a
        /// profile, assigns it to the department coded depCode and links it to property p. Finally
        /// it saves and grants every permission.
        /// </summary>
        private static UserProfile CreateOrUpdateAdminUser(TorvitroContext context, Property p,
            string login, string lastName, string firstName, string middleName, string depCode, bool isActive = true)
        {
            var usr = context.Users.FirstOrDefault(a => a.Login == login);
            if (usr == null)
            {
                usr = new User();
                context.Users.Add(usr);
            }

            usr.Login = login;
            usr.LastName = lastName;
            usr.FirstName = firstName;
            usr.MiddleName = middleName;
            // The e-mail is built from the login plus a fixed domain suffix, so each login gets
            // its own address.
            usr.Email = login + "@hotel-system.example";
            usr.IsActive = isActive;
            usr.Password = CryptoHelper.GetHash("<DEFAULT_USER_PASSWORD>");

            // Roles is only initialised to an empty list. No roles are assigned here.
            if (usr.Roles == null)
                usr.Roles = new List<UserRole>();

            // A user added in this call has no saved Id yet, so its profile is created here and
            // attached through the User navigation rather than by UserId.
            var uProfile = context.UserProfiles.FirstOrDefault(a => a.UserId == usr.Id);
            if (uProfile == null)
            {
                uProfile = new UserProfile();
                context.UserProfiles.Add(uProfile);
                uProfile.User = usr;
            }

            uProfile.PhoneNumber = "+7 000 000 0000";
            // Single throws when no department, or more than one, has this code. The caller saves
            // the department first so the query can see it.
            uProfile.DepartmentId = context.Departments.Single(a => a.Code == depCode).Id;

            if (uProfile.Properties == null)
                uProfile.Properties = new List<UserProfileProperty>();

            // The property link is added only if the profile is not yet linked to this property,
            // so each property appears once per profile.
            if (uProfile.Properties.All(a => a.PropertyId != p.Id))
            {
                uProfile.Properties.Add(new UserProfileProperty
                {
                    UserProfile = uProfile,
                    PropertyId = p.Id
                });
            }
            // This save gives a new user its database Id, which AssignAllPermissions needs for its
            // per-permission queries. The second save persists the granted permissions.
            context.SaveChanges();

            AssignAllPermissions(usr, context);

            context.SaveChanges();

            return uProfile;
        }

        /// <summary>
        /// Grants every permission in TorvitroPermission.AllPermissions that the user does not yet
        /// hold in the database. Each check queries stored rows by UserId and PermissionId, which
        /// is why the caller saves the user first. New rows are added to both the user's collection
        /// and the DbSet and are saved by the caller.
        /// </summary>
        private static void AssignAllPermissions(User usr, TorvitroContext context)
        {
            if (usr.UserPermissions == null)
                usr.UserPermissions = new List<UserPermission>();

            foreach (var permission in TorvitroPermission.AllPermissions)
            {
                // The check looks only at stored rows. Each permission is visited once, so no
                // duplicate is added within a call unless AllPermissions repeats an Id.
                var up = context.UserPermissions.FirstOrDefault(a => a.UserId == usr.Id && a.PermissionId == permission.Id);
                if (up == null)
                {
                    up = new UserPermission
                    {
                        User = usr,
                        PermissionId = permission.Id
                    };
                    usr.UserPermissions.Add(up);
                    context.UserPermissions.Add(up);
                }
            }
        }

        /// <summary>
        /// Ensures the device interface records, the property's core dictionaries and the audit
        /// user. Device records take no property, and their Type and DeviceInterfaceName are
        /// reassigned on every run. The dictionaries are saved in stages because later records need
        /// the Ids of earlier ones.
        /// </summary>
        private static void InsertSystemRecords(TorvitroContext context, Property p)
        {
            // Each device record pairs a code and name with an ExternalDeviceType and an interface
            // name. Both fields are set outside any IsNew check, so changing them here updates
            // existing records on the next run.
            var fiscalEmviruz = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "ШТРИХ2",
                "Фискальный регистратор Штрих-М", "ШТРИХ2");
            fiscalEmviruz.Type = ExternalDeviceType.FiscalPrinter;
            fiscalEmviruz.DeviceInterfaceName = KnownDeviceInterfaces.FiscalShtrih2;

            // The emulator entries take their system code from ExternalDeviceInterface constants,
            // while the other device records pass a literal system code.
            var demoFiscal = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, DemoFiscalCode,
                "Фискальный регистратор ЭМУЛЯТОР", ExternalDeviceInterface.SysDemoFiscal);
            demoFiscal.Type = ExternalDeviceType.FiscalPrinter;
            demoFiscal.DeviceInterfaceName = KnownDeviceInterfaces.FiscalEmulator;

            var demoFiscal2 = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, DemoFiscalCode2,
                "Фискальный регистратор ЭМУЛЯТОР (только лог)", ExternalDeviceInterface.SysDemoFiscal2);
            demoFiscal2.Type = ExternalDeviceType.FiscalPrinter;
            demoFiscal2.DeviceInterfaceName = KnownDeviceInterfaces.FiscalConsoleEmulator;

            var FiscalIskra2 = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "ПРИМ082",
                "Фискальный регистратор ПРИМ 08", "ПРИМ082");
            FiscalIskra2.Type = ExternalDeviceType.FiscalPrinter;
            FiscalIskra2.DeviceInterfaceName = KnownDeviceInterfaces.FiscalIskra2;

            var FiscalAtol2 = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "АТОЛ2",
                "Фискальный регистратор АТОЛ (вер. 8)", "АТОЛ2");
            FiscalAtol2.Type = ExternalDeviceType.FiscalPrinter;
            FiscalAtol2.DeviceInterfaceName = KnownDeviceInterfaces.FiscalAtol2;

            var FiscalAtol10 = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "АТОЛ10",
                "Фискальный регистратор АТОЛ (вер. 10)", "АТОЛ10");
            FiscalAtol10.Type = ExternalDeviceType.FiscalPrinter;
            FiscalAtol10.DeviceInterfaceName = KnownDeviceInterfaces.FiscalAtol10;

            var FiscalRti1000 = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "RTI1000",
                "Фискальный регистратор RTI1000", "RTI1000");
            FiscalRti1000.Type = ExternalDeviceType.FiscalPrinter;
            FiscalRti1000.DeviceInterfaceName = KnownDeviceInterfaces.FiscalRti1000;

            var FiscalMaria = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Maria",
                "Фискальный регистратор Мария", "Maria");
            FiscalMaria.Type = ExternalDeviceType.FiscalPrinter;
            FiscalMaria.DeviceInterfaceName = KnownDeviceInterfaces.FiscalMaria;

            var FiscalHelpMicro = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "HMicro",
                "Фискальный регистратор MG N707TS", "HMicro");
            FiscalHelpMicro.Type = ExternalDeviceType.FiscalPrinter;
            FiscalHelpMicro.DeviceInterfaceName = KnownDeviceInterfaces.FiscalHelpMicro;

            var FiscalIkcT82F = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "IKST82F",
                "Фискальный регистратор IKS-T82F", "IKST82F");
            FiscalIkcT82F.Type = ExternalDeviceType.FiscalPrinter;
            FiscalIkcT82F.DeviceInterfaceName = KnownDeviceInterfaces.FiscalIkcT82F;

            var FiscalEmpirija = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Empirija",
                "Фискальный регистратор Empirija FMB", "Empirija");
            FiscalEmpirija.Type = ExternalDeviceType.FiscalPrinter;
            FiscalEmpirija.DeviceInterfaceName = KnownDeviceInterfaces.FiscalEmpirija;

            var FiscalDatecs = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Datecs",
                "Фискальный регистратор Datecs", "Datecs");
            FiscalDatecs.Type = ExternalDeviceType.FiscalPrinter;
            FiscalDatecs.DeviceInterfaceName = KnownDeviceInterfaces.FiscalDatecs;

            var FiscalHungaryQr = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "HungQR",
                "Фискальный регистратор Hungary QR", "HungQR");
            FiscalHungaryQr.Type = ExternalDeviceType.FiscalPrinter;
            FiscalHungaryQr.DeviceInterfaceName = KnownDeviceInterfaces.FiscalHungaryQR;

            var FiscalSzamlazz = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Szamlazz",
                "Фискальный регистратор Szamlazz", "Szamlazz");
            FiscalSzamlazz.Type = ExternalDeviceType.FiscalPrinter;
            FiscalSzamlazz.DeviceInterfaceName = KnownDeviceInterfaces.FiscalSzamlazz;

            //замки
            var demoKeyCard = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "ДЕМО.ЗАМ",
                "Эмулятор программатора ключей", ExternalDeviceInterface.SysDemoKeyCardDevice);

            demoKeyCard.Type = ExternalDeviceType.KeyCardDevice;
            demoKeyCard.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockEmulator;

            // Lock systems, card terminals, document readers and the NFC reader follow the same
            // pattern, each with its own ExternalDeviceType.
            var keyInhova = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "INHOVA",
                "Замковая система Inhova", "INHOVA");

            keyInhova.Type = ExternalDeviceType.KeyCardDevice;
            keyInhova.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockInhova;

            var creditCard = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "ДЕМО.KK",
                "Эмулятор процессинга КК", ExternalDeviceInterface.SysDemoCreditCardTerminal);
            creditCard.Type = ExternalDeviceType.CreditCardDevice;
            creditCard.DeviceInterfaceName = KnownDeviceInterfaces.CreditCardTerminalEmulator;

            //замки
            var keyAdel = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "ADEL",
                "Замковая система ADEL", "ADEL");

            keyAdel.Type = ExternalDeviceType.KeyCardDevice;
            keyAdel.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockAdel;

            var keyBonwin = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Bonwin",
                "Замковая система Bonwin", "Bonwin");

            keyBonwin.Type = ExternalDeviceType.KeyCardDevice;
            keyBonwin.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockBonwin;

            var keySmart = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Smart",
                "Замковая система Smart Lock", "Smart");

            keySmart.Type = ExternalDeviceType.KeyCardDevice;
            keySmart.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockSmartLock;

            var keyVing = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "VingCard",
                "Замковая система VingCard", "VingCard");

            keyVing.Type = ExternalDeviceType.KeyCardDevice;
            keyVing.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockVingCard;

            var keyVisio = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Visionl",
                "Замковая система Visionline", "Visionl");

            keyVisio.Type = ExternalDeviceType.KeyCardDevice;
            keyVisio.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockVisionline;

            var keyKaba = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Kaba",
                "Замковая система Kaba", "Kaba");

            keyKaba.Type = ExternalDeviceType.KeyCardDevice;
            keyKaba.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockKaba;

            var keyOrbita = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Orbita",
                "Замковая система Orbita", "Orbita");

            keyOrbita.Type = ExternalDeviceType.KeyCardDevice;
            keyOrbita.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockOrbita;

            var keyOnity = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Onity",
                "Замковая система Onity", "Onity");

            keyOnity.Type = ExternalDeviceType.KeyCardDevice;
            keyOnity.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockOnity;

            // Here the code and the system code differ in letter case, unlike the neighbouring
            // records.
            var keyLias = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Lias",
                "Замковая система LIAS", "LIAS");

            keyLias.Type = ExternalDeviceType.KeyCardDevice;
            keyLias.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockLias;

            var keyDialock = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Dialock",
                "Замковая система Dialock", "Dialock");

            keyDialock.Type = ExternalDeviceType.KeyCardDevice;
            keyDialock.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockDialock;

            var keyIronLogic = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "ILogic",
                "Замковая система IronLogic", "ILogic");

            keyIronLogic.Type = ExternalDeviceType.KeyCardDevice;
            keyIronLogic.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockIronLogic;

            var keyRest = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Rest",
                "Замковая система REST", "Rest");

            keyRest.Type = ExternalDeviceType.KeyCardDevice;
            keyRest.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockRest;

            var keyQControl = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "QControl",
                "Замковая система QControl", "QControl");

            keyQControl.Type = ExternalDeviceType.KeyCardDevice;
            keyQControl.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockQControl;

            var keyCisa = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Cisa",
                "Замковая система Cisa", "Cisa");

            keyCisa.Type = ExternalDeviceType.KeyCardDevice;
            keyCisa.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockCisa;

            var keyRayo = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Rayo",
                "Замковая система Rayo", "Rayo");

            keyRayo.Type = ExternalDeviceType.KeyCardDevice;
            keyRayo.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockRayo;

            var abbyyPR = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Abbyy",
                "Распознавание документов Abbyy", "Abbyy");

            abbyyPR.Type = ExternalDeviceType.PassportReader;
            abbyyPR.DeviceInterfaceName = KnownDeviceInterfaces.AbbyyPassportReader;

            var cognitivePR = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Cognitiv",
                "Распознавание документов Cognitive", "Cognitiv");

            cognitivePR.Type = ExternalDeviceType.PassportReader;
            cognitivePR.DeviceInterfaceName = KnownDeviceInterfaces.CognitiveReader;

            var regulaPR = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Regula",
                "Распознавание документов Regula", "Regula");

            regulaPR.Type = ExternalDeviceType.PassportReader;
            regulaPR.DeviceInterfaceName = KnownDeviceInterfaces.RegulaReader;

            var emulatorPR = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "RecEmul",
                "Распознавание документов ЭМУЛЯТОР", ExternalDeviceInterface.SysDemoDocumentRecognition);

            emulatorPR.Type = ExternalDeviceType.PassportReader;
            emulatorPR.DeviceInterfaceName = KnownDeviceInterfaces.EmulatorReader;

            var sberbank = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Sber",
                "Сбербанк", "Sber");

            sberbank.Type = ExternalDeviceType.CreditCardDevice;
            sberbank.DeviceInterfaceName = KnownDeviceInterfaces.SberbankCreditCardInterface;

            var arcus2 = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Arcus2",
                "Arcus2", "Arcus2");

            arcus2.Type = ExternalDeviceType.CreditCardDevice;
            arcus2.DeviceInterfaceName = KnownDeviceInterfaces.Arcus2CreditCardInterface;

            var trpos = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Trpos",
                "Банк Русский стандарт Trpos", "Trpos");

            trpos.Type = ExternalDeviceType.CreditCardDevice;
            trpos.DeviceInterfaceName = KnownDeviceInterfaces.TrposCreditCardInterface;

            var ucs = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "UCS", "Терминал КК UCS",
                "UCS");

            ucs.Type = ExternalDeviceType.CreditCardDevice;
            ucs.DeviceInterfaceName = KnownDeviceInterfaces.UcsCreditCardInterface;

            var sberbankSpasibo = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Spasibo",
                "Сбербанк спасибо", "Spasibo");

            sberbankSpasibo.Type = ExternalDeviceType.CreditCardDevice;
            sberbankSpasibo.DeviceInterfaceName = KnownDeviceInterfaces.SberbankCreditCardSbasiboInterface;

            var keyEra = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Era",
                "Замковая система Era", "Era");

            keyEra.Type = ExternalDeviceType.KeyCardDevice;
            keyEra.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockEra;

            var keyOmnitec = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Omnitec",
                "Замковая система Omnitec", "Omnitec");

            keyOmnitec.Type = ExternalDeviceType.KeyCardDevice;
            keyOmnitec.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockOmnitec;

            var keyILocks = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "iLocks",
                "Замковая система iLocks", "iLocks");

            keyILocks.Type = ExternalDeviceType.KeyCardDevice;
            keyILocks.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockILocks;

            var keySalto = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Salto",
                "Замковая система Salto", "Salto");

            keySalto.Type = ExternalDeviceType.KeyCardDevice;
            keySalto.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockSalto;

            var keySigur = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Sigur",
                "Замковая система Sigur", "Sigur");

            keySigur.Type = ExternalDeviceType.KeyCardDevice;
            keySigur.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockSigur;

            var keyKabaTcp = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "KabaTcp",
                "Замковая система Kaba(tcp/ip)", "KabaTcp");

            keyKabaTcp.Type = ExternalDeviceType.KeyCardDevice;
            keyKabaTcp.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockKabaTcp;

            var keyHoist = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Hoist",
                "Замковая система Hoist", "Hoist");

            keyHoist.Type = ExternalDeviceType.KeyCardDevice;
            keyHoist.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockHoist;

            var keyChina1 = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "China1",
                "Замковая система China1", "China1");

            keyChina1.Type = ExternalDeviceType.KeyCardDevice;
            keyChina1.DeviceInterfaceName = KnownDeviceInterfaces.China1;

            var keyXeeder = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "Xeeder",
                "Замковая система Xeeder", "Xeeder");

            keyXeeder.Type = ExternalDeviceType.KeyCardDevice;
            keyXeeder.DeviceInterfaceName = KnownDeviceInterfaces.KeyLockXeeder;

            var keyHidNfc = MigrationUtils.EnsureSystemRecordCreated(context.ExternalDeviceInterfaces, "HidNfc",
                "NFC-устройство HID", "HidNfc");

            keyHidNfc.Type = ExternalDeviceType.NfcReader;
            keyHidNfc.DeviceInterfaceName = KnownDeviceInterfaces.NfcHidRfidReader;

            //Tax Schema
            MigrationUtils.EnsureSystemRecordCreated(context.TaxSchemas, "STD", "Основная налоговая схема",
                                                     TaxSchema.SysDefaultCode, p);

            // Five transaction type groups. The payments and services groups use the class
            // constants, so InsertTransactionCodes and the type setup below find them by the same
            // text.
            var ttReturnFund = MigrationUtils.EnsureSystemRecordCreated(context.TransactionTypeGroups, "ВОЗМ",
                                                                        "Возмещение ущерба", "RST", p);

            var ttForTaxTransactions = MigrationUtils.EnsureSystemRecordCreated(context.TransactionTypeGroups, "НАЛОГ", "Налоги",
                                                                        "TAX", p);

            var ttForPayments = MigrationUtils.EnsureSystemRecordCreated(context.TransactionTypeGroups, ttPayment, "Платежи",
                                                                         "PAY", p);

            var ttForServices = MigrationUtils.EnsureSystemRecordCreated(context.TransactionTypeGroups, TtgServicesCode, "Services",
                                                                        "SVC", p);

            var ttForSpecial = MigrationUtils.EnsureSystemRecordCreated(context.TransactionTypeGroups, "СПЕЦ",
                                                                        "Специальные транзакции", "SPC", p);
            //создаем для сохранения ID
            context.SaveChanges();

            // InsertTaxes and InsertTransactionCodes look up revenue types with Single by
            // PropertyId and system code, so each system code must exist exactly once per
            // property.
            MigrationUtils.EnsureSystemRecordCreated(context.RevenueTypes, "КОМН", "Комната", RevenueType.SysRoom, p);
            MigrationUtils.EnsureSystemRecordCreated(context.RevenueTypes, "ПОМ", "Аренда помещений", RevenueType.SysLodge, p);
            MigrationUtils.EnsureSystemRecordCreated(context.RevenueTypes, "ЕДА", "Еда", RevenueType.SysFood, p);
            MigrationUtils.EnsureSystemRecordCreated(context.RevenueTypes, "НАПИТ", "Напитки", RevenueType.SysDrink, p);
            MigrationUtils.EnsureSystemRecordCreated(context.RevenueTypes, "ПРОЧ", "Прочие", RevenueType.SysOther, p);
            MigrationUtils.EnsureSystemRecordCreated(context.RevenueTypes, "НАЛОГ", "Налог", RevenueType.SysTax, p);
            MigrationUtils.EnsureSystemRecordCreated(context.RevenueTypes, "КОММ", "Начисление комиссии", RevenueType.SysComission, p);

            var ttForStayTransactions = MigrationUtils.EnsureSystemRecordCreated(context.TransactionTypes, "ПРОЖ", "Проживание", TransactionType.SysStay,
                                                                                 p);
            // A transaction type is linked to its group only when the type is new. An existing
            // type keeps whatever group it already has.
            if (ttForStayTransactions.IsNew)
            {
                ttForStayTransactions.TransactionTypeGroupId = ttForServices.Id;
            }

            var ttForLodgeStayTransactions = MigrationUtils.EnsureSystemRecordCreated(context.TransactionTypes, "АРЕНДА", "Аренда помещений",
                                                                                 TransactionType.SysLodgeStay, p);
            if (ttForLodgeStayTransactions.IsNew)
            {
                ttForLodgeStayTransactions.TransactionTypeGroupId = ttForServices.Id;
            }

            var ttForTaxes = MigrationUtils.EnsureSystemRecordCreated(context.TransactionTypes, "НАЛОГ", "Налоги",
                                                                      TransactionType.SysTax, p);

            if (ttForTaxes.IsNew)
            {
                ttForTaxes.TransactionTypeGroupId = ttForTaxTransactions.Id;
            }

            var ttForCreditCards = MigrationUtils.EnsureSystemRecordCreated(context.TransactionTypes, "КК",
                                                                            "Кредитные карты",
                                                                            TransactionType.SysCreditCard, p);

            if (ttForCreditCards.IsNew)
            {
                ttForCreditCards.TransactionTypeGroupId = ttForPayments.Id;
            }


            var ttForRestaurantServices = MigrationUtils.EnsureSystemRecordCreated(context.TransactionTypes, "РЕСТ",
                                                                                   "Услуги ресторана",
                                                                                   TransactionType.SysRestorant, p);

            if (ttForRestaurantServices.IsNew)
            {
                ttForRestaurantServices.TransactionTypeGroupId = ttForServices.Id;
            }


            var ttForSpecialTransactions = MigrationUtils
                .EnsureSystemRecordCreated(context.TransactionTypes, "СПЕЦ",
                                                                  "Специальные транзакции",
                                                                  TransactionType.SysSpecial, p);

            if (ttForSpecialTransactions.IsNew)
            {
                ttForSpecialTransactions.TransactionTypeGroupId = ttForSpecial.Id;
            }

            // The payments transaction type is a plain record that is later found by Code ==
            // ttPayment; the other types are found by system code.
            var ttForPaymentTransactions = MigrationUtils
                .EnsureRecordCreated(context.TransactionTypes, ttPayment,
                                                                  "Платежи", p);

            if (ttForPaymentTransactions.IsNew)
            {
                ttForPaymentTransactions.TransactionTypeGroupId = ttForPayments.Id;
            }
            // Saves the transaction types so InsertTaxes and InsertTransactionCodes can query
            // them.
            context.SaveChanges();


            // Country types must exist before InsertCountries, which returns without importing
            // when any of the three is missing.
            MigrationUtils.EnsureSystemRecordCreated(context.CountryTypes, "RES"
                                                     , "Резидент"
                                                     , CountryType.SysResident
                                                     , p);
            MigrationUtils.EnsureSystemRecordCreated(context.CountryTypes, "СНГ"
                                                     , "СНГ"
                                                     , CountryType.SysCis
                                                     , p);
            MigrationUtils.EnsureSystemRecordCreated(context.CountryTypes, "ЗАР"
                                                     , "Зарубежный"
                                                     , CountryType.SysForeign
                                                     , p);
            context.SaveChanges();

            var spHidden = MigrationUtils.EnsureSystemRecordCreated(context.StandardFolioPockets,
                                                                    StandardFolioPocket.SysHidden,
                                                                    "Service",
                                                                    StandardFolioPocket.SysHidden, p);

            // The hidden pocket is reset on every run to have no payer and to apply only to
            // invoice folios.
            spHidden.FolioPocketPayer = StandardFolioPocketPayer.None;
            spHidden.ApplicableFolioTypesArray = new[] { FolioType.Invoice };

            context.SaveChanges();


            // IsActive is set to false on each run for these two rate change reasons, which undoes
            // any manual activation.
            MigrationUtils.EnsureSystemRecordCreated(context.ManualRateChangeReasons,
                ManualRateChangeReason.SysExternalSystem, "Ext system", ManualRateChangeReason.SysExternalSystem, p)
                .IsActive = false;
            MigrationUtils.EnsureSystemRecordCreated(context.ManualRateChangeReasons,
                ManualRateChangeReason.SysLoyaltySystem, "Система лояльности", ManualRateChangeReason.SysLoyaltySystem, p)
                .IsActive = false;

            // Room type classes, cleaning types and the standard meal service group are ensured
            // with their constant codes used as both code and system code.
            MigrationUtils.EnsureSystemRecordCreated(context.RoomTypeClasses, RoomTypeClass.SysGuest, "Гость", RoomTypeClass.SysGuest, p);
            MigrationUtils.EnsureSystemRecordCreated(context.RoomTypeClasses, RoomTypeClass.SysComposite, "Многокомпонентный", RoomTypeClass.SysComposite, p);
            MigrationUtils.EnsureSystemRecordCreated(context.RoomTypeClasses, RoomTypeClass.SysComponent, "Компонент", RoomTypeClass.SysComponent, p);
            MigrationUtils.EnsureSystemRecordCreated(context.RoomTypeClasses, RoomTypeClass.SysHouse, "Служебный", RoomTypeClass.SysHouse, p);
            MigrationUtils.EnsureSystemRecordCreated(context.RoomTypeClasses, RoomTypeClass.SysLodging, "Помещение", RoomTypeClass.SysLodging, p);
            context.SaveChanges();

            MigrationUtils.EnsureSystemRecordCreated(context.CleaningTypes, CleaningType.SysDryClean, "Dry clean", CleaningType.SysDryClean, p);
            MigrationUtils.EnsureSystemRecordCreated(context.CleaningTypes, CleaningType.SysSpringClean, "Генеральная уборка", CleaningType.SysSpringClean, p);

            MigrationUtils.EnsureSystemRecordCreated(context.ServiceGroups, ServiceGroup.SysStdMeal, "Стандартное питание", ServiceGroup.SysStdMeal, p);

            // The audit user is built fresh and passed to AddOrUpdate keyed by Login. An existing
            // audit user therefore has its names, e-mail, active flag and password hash
            // overwritten with these values each time, and stays inactive.
            var torvitroSys = new User
            {
                Login = UserProfile.SysAuditLogin,
                FirstName = "",
                MiddleName = "",
                LastName = "Система",
                Email = null,
                IsActive = false,
                Password = CryptoHelper.GetHash("<AUDIT_USER_PASSWORD>")
            };

            context.Users.AddOrUpdate(u => u.Login, torvitroSys);

            context.SaveChanges();
        }

        /// <summary>
        /// Ensures the local currency and a % currency. The local currency's word forms, 100
        /// subunits and ToEven rounding to 0.01 are set only on creation, and only then is the
        /// property linked to it.
        /// </summary>
        private static void InsertCurrencies(TorvitroContext unitOfWork, Property p)
        {
            var currency = MigrationUtils.EnsureRecordCreated(unitOfWork.Currencies,cRublesCode , cRublesCode, p);
            if (currency.IsNew)
            {
                currency.NameOne = "рубль";
                currency.NameTwo = "рубля";
                currency.NameMany = "рублей";
                currency.ExchangeUnitsCount = 100;
                currency.ExchangeSymbol = "к.";
                currency.ExchangeUnitNameOne = "копейка";
                currency.ExchangeUnitNameTwo = "копейки";
                currency.ExchangeUnitNameMany = "копеек";
                currency.IsoCode = cRublesCode;
                currency.NlsCode = "ru-RU";
                currency.RoundingMode = RoundingMode.ToEven;
                currency.RoundTo = new decimal(0.01);
                // Saved first so currency.Id is set before it is copied into p.LocalCurrencyId.
                // Both the navigation and the Id are assigned.
                unitOfWork.SaveChanges();
                p.LocalCurrency = currency;
                p.LocalCurrencyId = currency.Id;
                unitOfWork.SaveChanges();
            }

            // The % record gets its word forms, rounding and SystemCode only when it is first
            // created.
            var percCurrency = MigrationUtils.EnsureRecordCreated(unitOfWork.Currencies, "%", "%", p);

            if (percCurrency.IsNew)
            {
                percCurrency.SystemCode = "%";
                percCurrency.NameOne = "процент";
                percCurrency.NameTwo = "процента";
                percCurrency.NameMany = "процентов";
                percCurrency.ExchangeUnitsCount = 100;
                percCurrency.RoundingMode = RoundingMode.ToEven;
                percCurrency.RoundTo = new decimal(0.01);
                unitOfWork.SaveChanges();
            }
            unitOfWork.SaveChanges();
        }

        /// <summary>
        /// Apply a Tax Schema to all Transaction Codes 
        /// </summary>
        public static void ApplyTaxSchemaToTransactionCodes(TorvitroContext unitOfWork, Property p)
        {
            // Single throws unless exactly one default tax schema exists for the property.
            // InsertSystemRecords creates it.
            var tx = unitOfWork.TaxSchemas.Single(a => a.PropertyId == p.Id && a.SystemCode == TaxSchema.SysDefaultCode);
            var codes = unitOfWork.TransactionCodes.Where(a => a.PropertyId == p.Id).ToList();
            // Revenue codes get the VAT-included definition. Tax-type codes and non-revenue codes
            // get an empty system code instead: 200 (stay, revenue) gets VAT included, while 100
            // (cash) and 900 (tax type) get the empty code. Reading code.TransactionType needs
            // that navigation to be loaded.
            foreach (var code in codes)
            {
                var taxSysCode = TaxDefinition.SysVatIncluded;
                if (code.TransactionType.SystemCode == TransactionType.SysTax || !code.IsRevenue)
                {
                    taxSysCode = string.Empty;
                }
                ApplyTaxSchemaToCode(unitOfWork, code, tx, taxSysCode, p.Id);
            }
        }

        /// <summary>
        /// Runs only when no tax definition exists at all. If any definition is present, the whole
        /// method is skipped, including creation of code 900.
        /// </summary>
        private static void InsertTaxes(TorvitroContext unitOfWork, Property p)
        {
            var def = unitOfWork.TaxDefinitions.Any();
            if (def) return;

            // Code 900 carries the tax postings. Its transaction type and revenue type are found
            // with Single, so each must exist exactly once.
            var c = MigrationUtils.EnsureRecordCreated(unitOfWork.TransactionCodes, "900", "Taxes", p);
            if (c.IsNew)
            {
                c.TransactionType =
                    unitOfWork.TransactionTypes.Single(a => a.SystemCode == TransactionType.SysTax);
                c.IsZeroPostAllowed = true;
                c.IsCorrectionAllowed = true;
                c.IsRevenue = true;
                c.RevenueType =
                    unitOfWork.RevenueTypes.Single(
                        a => a.PropertyId == p.Id && a.SystemCode == RevenueType.SysTax);
                unitOfWork.SaveChanges();
            }

            var vat = MigrationUtils.EnsureSystemRecordCreated(unitOfWork.TaxDefinitions, "БЕЗНДС",
                                                               "Без НДС", TaxDefinition.SysVatAdded, p);

            // Each tax definition gets one posting rule on code 900, with CalculationOrder 1. The
            // rule is added only when the definition is new.
            if (vat.IsNew)
            {
                var taxtran1 = new TaxTransactionDefinition();
                unitOfWork.TaxTransactions.Add(taxtran1);
                taxtran1.PostingType = TaxPostingType.AddAll;
                taxtran1.TransactionCode = c;
                taxtran1.CalculationOrder = 1;
                // Formula 0 yields a zero tax amount for every posting.
                taxtran1.Formula = "0";
                taxtran1.TaxDefinition = vat;
            }

            var vat20 = MigrationUtils.EnsureSystemRecordCreated(unitOfWork.TaxDefinitions, "НДСВКЛ",
                                                                 "НДС-20 Включенный", TaxDefinition.SysVatIncluded, p);

            if (vat20.IsNew)
            {
                TaxTransactionDefinition taxtran2 = new TaxTransactionDefinition();
                unitOfWork.TaxTransactions.Add(taxtran2);
                taxtran2.PostingType = TaxPostingType.AddAll;
                taxtran2.TransactionCode = c;
                taxtran2.CalculationOrder = 1;
                // Extracts the 20% tax already contained in a gross amount. For an Amount of 120:
                // 120 - 120/1.2 = 120 - 100 = 20.
                taxtran2.Formula = "Amount-Amount/1.2";
                taxtran2.TaxDefinition = vat20;
                
            }
            unitOfWork.SaveChanges();
        }

        /// <summary>
        /// Adds a TransactionCodeTax that ties the code, the schema and this property's definition
        /// with taxSystemCode. It is skipped when the code already has an entry for this schema, so
        /// repeated calls add nothing. Each added entry is saved at once.
        /// </summary>
        public static void ApplyTaxSchemaToCode(TorvitroContext unitOfWork, TransactionCode code
                                                      , TaxSchema schema, string taxSystemCode, long propertyId)
        {
            if (code.TransactionCodeTaxes == null)
                code.TransactionCodeTaxes = new List<TransactionCodeTax>();

            if (code.TransactionCodeTaxes.Any(a=>a.TaxSchemaId == schema.Id))
                return;

            var taxCodes = new TransactionCodeTax();

            // FirstOrDefault leaves TaxDefinition null when no definition of this property has
            // taxSystemCode.
            taxCodes.TaxDefinition = unitOfWork.TaxDefinitions.FirstOrDefault(a => a.SystemCode == taxSystemCode && a.PropertyId == propertyId);
            taxCodes.TaxSchema = schema;
            taxCodes.TransactionCode = code;
            code.TransactionCodeTaxes.Add(taxCodes);
            unitOfWork.SaveChanges();
        }

        /// <summary>
        /// Ensures the standard transaction codes. Most get their type, flags, revenue type and
        /// applicable statuses only when new; the commission code is reconfigured on every run. The
        /// Single lookups need InsertSystemRecords to have run, and the pocket lookups need
        /// standard pockets. After saving, the default tax schema is attached to every code of the
        /// property.
        /// </summary>
        private static void InsertTransactionCodes(TorvitroContext unitOfWork, Property p)
        {
            var roomSale = MigrationUtils.EnsureSystemRecordCreated(unitOfWork.TransactionCodes, "200", "Проживание",
                                                                    "DEFSTAY", p);
            if (roomSale.IsNew)
            {
                roomSale.TransactionType = unitOfWork.TransactionTypes.Single(a =>
                    a.SystemCode == TransactionType.SysStay);
                roomSale.IsCommission = true;
                roomSale.CanBeTransfered = true;
                roomSale.IsZeroPostAllowed = true;
                roomSale.ApplyDiscount = true;
                roomSale.IsCorrectionAllowed = true;
                roomSale.IsRevenue = true;
                roomSale.RevenueType =
                    unitOfWork.RevenueTypes.Single(a => a.PropertyId == p.Id && a.SystemCode == RevenueType.SysRoom);

                // Stay postings default to the standard pocket with the lowest SortOrder. First
                // throws when no standard pocket exists.
                roomSale.DefaultFolioPocketId = unitOfWork.StandardFolioPockets.OrderBy(s => s.SortOrder).First().Id;

                // Stay charges are allowed only for in-house reservations. The hourly lodge code
                // below also allows the Reservation status.
                ApplyReservationStatus2TransactionCode(roomSale, ReservationStatus.InHouse);

            }
            var lodgeSale = MigrationUtils.EnsureSystemRecordCreated(unitOfWork.TransactionCodes, "210", "Почасовая аренда помещений",
                "210", p);
            if (lodgeSale.IsNew)
            {
                lodgeSale.TransactionType = unitOfWork.TransactionTypes.Single(a =>
                    a.SystemCode == TransactionType.SysLodgeStay);
                lodgeSale.IsCommission = true;
                lodgeSale.CanBeTransfered = true;
                lodgeSale.IsZeroPostAllowed = true;
                lodgeSale.ApplyDiscount = true;
                lodgeSale.IsCorrectionAllowed = true;
                lodgeSale.IsRevenue = true;
                lodgeSale.RevenueType =
                    unitOfWork.RevenueTypes.Single(a => a.PropertyId == p.Id && a.SystemCode == RevenueType.SysLodge);

                ApplyReservationStatus2TransactionCode(lodgeSale, ReservationStatus.InHouse, ReservationStatus.Reservation);

            }

            // Code 205 is a plain record and, like the stay code, posts to the room revenue type.
            var packageCorr = MigrationUtils.EnsureRecordCreated(unitOfWork.TransactionCodes, TcPackageCorrection, "Коррекция пакета", p);
            if (packageCorr.IsNew)
            {
                packageCorr.TransactionType = unitOfWork.TransactionTypes.Single(a =>
                        a.SystemCode == TransactionType.SysSpecial);
                packageCorr.CanBeTransfered = true;
                packageCorr.IsZeroPostAllowed = true;
                packageCorr.IsCorrectionAllowed = true;
                packageCorr.IsRevenue = true;
                packageCorr.RevenueType =
                    unitOfWork.RevenueTypes.Single(a => a.PropertyId == p.Id && a.SystemCode == RevenueType.SysRoom);
            }

            // The commission settings sit outside any IsNew check, so they are reapplied on each
            // run. ApplyAccountType2TransactionCode skips account types already present, so reruns
            // add no duplicates.
            var sysComission = MigrationUtils.EnsureSystemRecordCreated(unitOfWork.TransactionCodes, 
                                                                        TcComission,
                                                                        "Комиссия", "DEFCOM", p);
            sysComission.TransactionType = unitOfWork.TransactionTypes.Single(a => a.SystemCode == TransactionType.SysSpecial);
            sysComission.IsZeroPostAllowed = true;
            sysComission.IsCorrectionAllowed = true;
            sysComission.IsRevenue = true;
            sysComission.RevenueType =
                unitOfWork.RevenueTypes.Single(
                    a => a.PropertyId == p.Id && a.SystemCode == RevenueType.SysComission);

	        ApplyAccountType2TransactionCode(sysComission, AccountType.CompanyProfile);



            //Standard Meal
            var mealPlanTC = MigrationUtils.EnsureRecordCreated(unitOfWork.TransactionCodes, TcStandardMeals,
                                                                "Стандартное питание", p);
            if (mealPlanTC.IsNew)
            {
                mealPlanTC.TransactionType = unitOfWork.TransactionTypes.Single(a =>
                    a.SystemCode == TransactionType.SysRestorant);
                mealPlanTC.IsZeroPostAllowed = true;
                mealPlanTC.IsCorrectionAllowed = true;
                mealPlanTC.IsRevenue = true;
                mealPlanTC.RevenueType =
                    unitOfWork.RevenueTypes.Single(a => a.PropertyId == p.Id && a.SystemCode == RevenueType.SysFood);
                // Meals can be posted while a guest is in house, temporarily out or out, but not
                // at the Reservation stage.
                ApplyReservationStatus2TransactionCode(mealPlanTC, ReservationStatus.InHouse,
                                                       ReservationStatus.TemporaryOut,
                                                       ReservationStatus.Out);
            }

            //Cash
            var cashTC = MigrationUtils.EnsureRecordCreated(unitOfWork.TransactionCodes, TcCash, "Наличные", p);
            if (cashTC.IsNew)
            {
                // Payment codes find their type by Code == ttPayment. Single throws if the
                // payments type is missing or duplicated.
                cashTC.TransactionType = unitOfWork.TransactionTypes.Single(a => a.Code == ttPayment);
                cashTC.IsZeroPostAllowed = true;
                cashTC.IsCorrectionAllowed = true;
                cashTC.IsRevenue = false;
                cashTC.PaymentType = PaymentType.Cash;
                // Cash needs fiscal processing. It is limited to three group booking statuses,
                // four reservation statuses and the company and guest profile account types.
                cashTC.NeedFiscalProcessing = true;
                ApplyGroupBookingStatus2TransactionCode(cashTC,
                                                        GroupBookingStatus.New, GroupBookingStatus.InHouse,
                                                        GroupBookingStatus.Confirmed);
                ApplyReservationStatus2TransactionCode(cashTC,
                                                       ReservationStatus.Reservation, 
                                                       ReservationStatus.InHouse,
                                                       ReservationStatus.TemporaryOut, 
                                                       ReservationStatus.Out);
                ApplyAccountType2TransactionCode(cashTC, AccountType.CompanyProfile, AccountType.GuestProfile);
            }

            //No Cash
            var nocashTC = MigrationUtils.EnsureRecordCreated(unitOfWork.TransactionCodes, TcNonCash, "Безнал", p);
            if (nocashTC.IsNew)
            {
                nocashTC.TransactionType = unitOfWork.TransactionTypes.Single(a => a.Code == ttPayment);
                nocashTC.IsZeroPostAllowed = true;
                nocashTC.IsCorrectionAllowed = true;
                nocashTC.IsRevenue = false;
                nocashTC.PaymentType = PaymentType.NonCash;
                // Non-cash defaults to the first pocket whose payer is CompanyPayment. First
                // throws when no such pocket exists.
                nocashTC.DefaultFolioPocketId = unitOfWork.StandardFolioPockets.First(pc=> pc.FolioPocketPayer == StandardFolioPocketPayer.CompanyPayment).Id;
                ApplyReservationStatus2TransactionCode(nocashTC, ReservationStatus.Reservation, ReservationStatus.InHouse,
                                                       ReservationStatus.TemporaryOut,
                                                       ReservationStatus.Out);
            }

            //Balance Transfer
            var transferTC = MigrationUtils.EnsureRecordCreated(unitOfWork.TransactionCodes, TcBalanceTransfer, "Перенос баланса",
                                                                p);

            if (transferTC.IsNew)
            {
                transferTC.TransactionType =
                    unitOfWork.TransactionTypes.Single(a => a.SystemCode == TransactionType.SysSpecial);
                // Balance transfers reject zero postings, unlike most codes here, and use
                // BalanceTransfer as both payment type and payment kind.
                transferTC.IsZeroPostAllowed = false;
                transferTC.IsCorrectionAllowed = true;
                transferTC.IsRevenue = false;
                transferTC.PaymentType = PaymentType.BalanceTransfer;
                transferTC.PaymentKind = PaymentKind.BalanceTransfer;
                ApplyReservationStatus2TransactionCode(transferTC, ReservationStatus.Reservation, ReservationStatus.InHouse,
                                                       ReservationStatus.TemporaryOut,
                                                       ReservationStatus.Out);
            }


            //Credit Cards
            var ccTC = MigrationUtils.EnsureRecordCreated(unitOfWork.TransactionCodes, TcCreditCard, "Кредитные карты", p);
            if (ccTC.IsNew)
            {
                ccTC.TransactionType = unitOfWork.TransactionTypes.Single(a => a.Code == ttPayment);
                ccTC.IsZeroPostAllowed = true;
                ccTC.IsCorrectionAllowed = true;
                ccTC.IsRevenue = false;
                ccTC.PaymentType = PaymentType.CrediCard;
                ccTC.NeedFiscalProcessing = true;
                // The credit card code is the only code here given a colour, and it needs fiscal
                // processing like cash.
                ccTC.Color = "#15B04E";

                ApplyReservationStatus2TransactionCode(ccTC,
                                                       ReservationStatus.Reservation, 
                                                       ReservationStatus.InHouse,
                                                       ReservationStatus.TemporaryOut, 
                                                       ReservationStatus.Out);
            }


            //Bank Statement
            var bankTC = MigrationUtils.EnsureRecordCreated(unitOfWork.TransactionCodes, TcBankStatement, "Банковская выписка", p);
            if (bankTC.IsNew)
            {
                bankTC.TransactionType = unitOfWork.TransactionTypes.Single(a =>
                    a.SystemCode == TransactionType.SysSpecial);
                bankTC.IsZeroPostAllowed = true;
                bankTC.IsCorrectionAllowed = true;
                bankTC.IsRevenue = false;
                bankTC.PaymentType = PaymentType.BankStatement;
                // The bank statement code is a special-type, non-revenue code limited by account
                // type only. No reservation statuses are attached.
                ApplyAccountType2TransactionCode(bankTC, AccountType.GuestProfile, AccountType.CompanyProfile);
            }

            //Loyalty points
            var loyPoints = MigrationUtils.EnsureRecordCreated(unitOfWork.TransactionCodes, "LOY", "Баллы системы лояльности", p);
            if (loyPoints.IsNew)
            {
                // The loyalty points code is created inactive and names LoyaltyPaymentProcessor as
                // its custom processing interface.
                loyPoints.IsActive = false;
                loyPoints.TransactionType =
                    unitOfWork.TransactionTypes.Single(a => a.SystemCode == TransactionType.SysSpecial);
                loyPoints.IsCorrectionAllowed = true;
                loyPoints.IsRevenue = false;
                loyPoints.PaymentType = PaymentType.LoyaltySystemPayment;
                loyPoints.CustomProcessingInterface = "LoyaltyPaymentProcessor";
                ApplyReservationStatus2TransactionCode(loyPoints, ReservationStatus.Reservation,
                                                        ReservationStatus.InHouse,
                                                        ReservationStatus.TemporaryOut,
                                                        ReservationStatus.Out);
            }

            //Остальные системы
            var onlinePayment = MigrationUtils.EnsureRecordCreated(unitOfWork.TransactionCodes, "ONLINE", "Оплата из платёжной системы", p);
            if (onlinePayment.IsNew)
            {
                onlinePayment.TransactionType = unitOfWork.TransactionTypes.Single(a => a.Code == ttPayment);
                onlinePayment.IsZeroPostAllowed = false;
                onlinePayment.IsCorrectionAllowed = true;
                onlinePayment.IsRevenue = false;
                onlinePayment.PaymentType = PaymentType.ToBeInvestigated;
                onlinePayment.NeedFiscalProcessing = true;
                onlinePayment.PaymentKind = PaymentKind.BalanceTransfer;
                // The default pocket is the one coded sipMain. The null-conditional leaves the
                // default empty when that pocket is missing, instead of throwing.
                onlinePayment.DefaultFolioPocketId = unitOfWork.StandardFolioPockets
                    .FirstOrDefault(sfp => sfp.Code == sipMain)?.Id;
                ApplyReservationStatus2TransactionCode(onlinePayment,
                                                       ReservationStatus.Reservation,
                                                       ReservationStatus.InHouse,
                                                       ReservationStatus.TemporaryOut,
                                                       ReservationStatus.Out);
            }

            // Codes must be saved before the tax step, which loads TransactionCodes from the
            // database by PropertyId.
            unitOfWork.SaveChanges();

            ApplyTaxSchemaToTransactionCodes(unitOfWork, p);

            unitOfWork.SaveChanges();
        }

        /// <summary>
        /// Adds each given reservation status to the code unless an entry with the same string form
        /// exists. The check sees entries added earlier in the same call, so passing InHouse twice
        /// adds one entry. A null collection is first replaced with an empty list.
        /// </summary>
        public static void ApplyReservationStatus2TransactionCode(TransactionCode code, params ReservationStatus[] statuses)
        {
            if (code.ApplicableReservationStatuses == null)
                code.ApplicableReservationStatuses = new List<TransactionCodeReservationStatus>();

            foreach (var status in statuses)
            {
                // Statuses are stored and compared as the string produced by casting through
                // EntityEnum.
                if(code.ApplicableReservationStatuses.All(a=> a.ReservationStatus != (string)(EntityEnum<ReservationStatus>)status))
                {
                    code.ApplicableReservationStatuses.Add(new TransactionCodeReservationStatus
                    {
                        TransactionCode = code,
                        ReservationStatus = (string)(EntityEnum<ReservationStatus>)status
                    });
                }
            }
        }

        /// <summary>
        /// Same pattern for group booking statuses: the list is created if null, and a status
        /// already present, or repeated in the arguments, is added once.
        /// </summary>
        public static void ApplyGroupBookingStatus2TransactionCode(TransactionCode code, params GroupBookingStatus[] statuses)
        {
            if (code.ApplicableGroupBookingStatuses == null)
                code.ApplicableGroupBookingStatuses = new List<TransactionCodeGroupBookingStatus>();

            foreach (var status in statuses)
            {
                if (code.ApplicableGroupBookingStatuses.All(a => a.GroupBookingStatus != (string)(EntityEnum<GroupBookingStatus>)status))
                {
                    code.ApplicableGroupBookingStatuses.Add(new TransactionCodeGroupBookingStatus()
                    {
                        TransactionCode = code,
                        GroupBookingStatus = (string)(EntityEnum<GroupBookingStatus>)status
                    });
                }
            }
        }

	    /// <summary>
	    /// Same pattern for account types. The commission code passes through here on every run
	    /// without gaining duplicates.
	    /// </summary>
	    public static void ApplyAccountType2TransactionCode(TransactionCode code, params AccountType[] accountTypes)
	    {
		    if (code.ApplicableAccountTypes == null)
			    code.ApplicableAccountTypes = new List<TransactionCodeAccountType>();

		    foreach (var type in accountTypes)
		    {
			    if (code.ApplicableAccountTypes.All(a => a.AccountType != (string)(EntityEnum<AccountType>)type))
			    {
				    code.ApplicableAccountTypes.Add(new TransactionCodeAccountType
				    {
					    TransactionCode = code,
					    AccountType = (string)(EntityEnum<AccountType>)type
				    });
			    }
		    }
	    }

        /// <summary>
        /// Alfa3 codes that InsertCountries assigns the CIS country type to. RUS is checked first
        /// and gets the resident type, and every other code gets the foreign type.
        /// </summary>
        private static readonly List<string> CisType = new List<string> { "AZE", "ARM", "BLR", "KAZ", "KGZ", "MDA", "TJK", "TKM", "UZB", "UKR" };
        /// <summary>
        /// Imports countries from the embedded countries.csv resource. Missing countries are added;
        /// existing ones get their codes, full name and sort order refreshed. The final order is
        /// RUS, then a ? entry, then the rest by short name. Country types are assigned only to new
        /// rows.
        /// </summary>
        private static void InsertCountries(TorvitroContext context, Property p)
        {
            #region Опрелеление типов стран, нужно для ЕРП

            var resident = context.CountryTypes.FirstOrDefault(ct => ct.SystemCode.Equals(CountryType.SysResident));
            var cis = context.CountryTypes.FirstOrDefault(ct => ct.SystemCode.Equals(CountryType.SysCis));
            var foreignCountry = context.CountryTypes.FirstOrDefault(ct => ct.SystemCode.Equals(CountryType.SysForeign));

            // Returns without importing if any of the three country types is missing.
            // SeedWithValues creates them earlier through InsertSystemRecords.
            if (resident == null || cis == null || foreignCountry == null)
            {
                return;
            }
            #endregion

            // CsvHelper reads the file with semicolons as field separators.
            var csvConfiguration = new Configuration
            {
                Delimiter = ";"
            };

            List<CountryCsvRecord> records;
            // If no embedded resource has this name, GetManifestResourceStream returns null and
            // the StreamReader constructor throws.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Torvitro.HMS.DAL.EF.countries.csv"))
            using (var reader = new StreamReader(stream))
            {
                var csvReader = new CsvReader(reader, csvConfiguration);
                // The registered class map decides which CSV columns fill each CountryCsvRecord
                // property.
                csvReader.Configuration.RegisterClassMap<CsvCountryProfileClassMap>();
                records = csvReader.GetRecords<CountryCsvRecord>().ToList();
            }

            // Sorting by Shortname sets the base order. The two inserts below then place special
            // rows in front of it.
            var orderedCodes = records.OrderBy(x => x.Shortname).ToList();

            // The ? entry is put at the head. Its Fullname and Alfa2 stay null.
            orderedCodes.Insert(0, new CountryCsvRecord { Code = "?", Alfa3 = "?", Shortname = "? уточнить" });

            // First throws if the CSV has no RUS row. Moving Russia to index 0 pushes the ? entry
            // to second place.
            var russia = orderedCodes.First(x => x.Alfa3 == "RUS");
            orderedCodes.Remove(russia);
            orderedCodes.Insert(0, russia);

            // Sort orders grow by 100 in list order: RUS gets 100, ? gets 200 and the first
            // alphabetical country 300.
            float sortOrder = 100;
            foreach (var csvRecord in orderedCodes)
            {
                // Existing countries are matched first by Code against Alfa3, then by
                // case-insensitive name. Older rows without Alfa3 codes are therefore recognised
                // and updated rather than duplicated.
                var country = context.Countries.FirstOrDefault(x => x.Code == csvRecord.Alfa3);
                if (country == null)
                {
                    country = context.Countries.FirstOrDefault(x => x.Name.ToLower() == csvRecord.Shortname.ToLower());
                }

                if (country == null)
                {
                    country = new Country
                    {
                        Code = csvRecord.Alfa3,
                        Name = csvRecord.Shortname,
                        FullName = csvRecord.Fullname,
                        Alfa2 = csvRecord.Alfa2,
                        Alfa3 = csvRecord.Alfa3,
                        NumericalCode = csvRecord.Code,
                        PropertyId = p.Id,
                        ModifiedDate = DateTime.Now,
                        SortOrder = sortOrder
                    };
                    if (csvRecord.Alfa3 == "RUS")
                    {
                        country.CountryTypeId = resident.Id;
                    }
                    else if (CisType.Contains(csvRecord.Alfa3))
                    {
                        country.CountryTypeId = cis.Id;
                    }
                    else
                    {
                        country.CountryTypeId = foreignCountry.Id;
                    }
                }
                else
                {
                    // A matched row gets new codes, full name and sort order. It keeps its Name
                    // and country type.
                    country.Code = csvRecord.Alfa3;
                    country.FullName = csvRecord.Fullname;
                    country.Alfa2 = csvRecord.Alfa2;
                    country.Alfa3 = csvRecord.Alfa3;
                    country.NumericalCode = csvRecord.Code;
                    country.ModifiedDate = DateTime.Now;
                    country.SortOrder = sortOrder;
                }

                // AddOrUpdate is keyed on Id. A new country whose Id is not yet set is inserted,
                // and a matched one is updated.
                context.Countries.AddOrUpdate(c => c.Id, country);

                sortOrder += 100;
            }

            context.SaveChanges();
        }
    }

    /// <summary>
    /// One row of countries.csv as read by CsvHelper. Code holds the numeric country code, which is
    /// copied to NumericalCode. Alfa3 fills both Code and Alfa3 of Country, and Shortname becomes
    /// Name and drives sorting.
    /// </summary>
    public class CountryCsvRecord
    {
        public string Code { get; set; }
        public string Alfa3 { get; set; }
        public string Shortname { get; set; }
        public string Fullname { get; set; }
        public string Alfa2 { get; set; }
    }
}
