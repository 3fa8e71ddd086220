using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Reporting;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Dictionaries.Interfaces;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Reporting;
using Quirco.Common.Reporting.Stimulsoft;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure
{
    /// <summary>
    /// Builds Stimulsoft reports, filling them with hotel, user and guest-category values, or
    /// builds them on the server when asked.
    /// </summary>
    public class TorvitroClientReportFactory : StimulsoftReportFactory
    {
        private readonly IClientContext _clientContext;
        private readonly IReportingServiceAsync _reportingService;

        public TorvitroClientReportFactory(IClientContext clientContext, IReportDefinitionProvider reportDefinitionProvider, IReportingServiceAsync reportingService)
            : base(reportDefinitionProvider)
        {
            _clientContext = clientContext;
            _reportingService = reportingService;
        }

        /// <summary>
        /// Имя параметра, который содержит наименование отеля. 
        /// </summary>
        public static readonly string cParamPropertyName = "PropertyName";
        /// <summary>
        /// Имя параметра, который содержит идентификатор отеля. 
        /// </summary>
        public static readonly string cParamPropertyId = "PropertyId";

        /// <summary>
        /// Имя параметра, который содержит текущую дату отеля. 
        /// </summary>
        public static readonly string cParamPropertyDate = "PropertyDate";

        /// <summary>
        /// Имя параметра, который содержит Id текущего пользователя.
        /// </summary>
        public static readonly string cParamUserId = "UserId";

        /// <summary>
        /// Имя параметра, который содержит полное имя текущего пользователя. 
        /// </summary>
        public static readonly string cParamUserFullName = "UserFullName";

        /// <summary>
        /// Имя параметра, который содержит фамилию текущего пользователя. 
        /// </summary>
        public static readonly string cParamUserLastName = "UserLastName";

        /// <summary>
        /// Имя параметра, который содержит имя текущего пользователя. 
        /// </summary>
        public static readonly string cParamUserFirstName = "UserFirstName";

        /// <summary>
        /// Имя параметра, который содержит отчество текущего пользователя. 
        /// </summary>
        public static readonly string cParamUserMiddleName = "UserMiddleName";

        /// <summary>
        /// Имя параметра, который содержит дату рождения текущего пользователя. 
        /// </summary>
        public static readonly string cParamUserBirthDate = "UserBirthDate";

        /// <summary>
        /// Имя параметра, который содержит название кат. взрослый.
        /// </summary>
        public static readonly string cParamAdultClassName = "AdultClassName";
        /// <summary>
        /// Имя параметра, который содержит название кат. ребенок 1.
        /// </summary>
        public static readonly string cParamChild1ClassName = "Child1ClassName";
        /// <summary>
        /// Имя параметра, который содержит название кат. ребенок 2.
        /// </summary>
        public static readonly string cParamChild2ClassName = "Child2ClassName";
        /// <summary>
        /// Имя параметра, который содержит название кат. ребенок 3.
        /// </summary>
        public static readonly string cParamChild3ClassName = "Child3ClassName";
        /// <summary>
        /// Имя параметра, который содержит название кат. ребенок 4.
        /// </summary>
        public static readonly string cParamChild4ClassName = "Child4ClassName";
        /// <summary>
        /// Имя параметра, который содержит название кат. ребенок 5.
        /// </summary>
        public static readonly string cParamChild5ClassName = "Child5ClassName";

        /// <summary>
        /// Имя параметра, который содержит является ли активной категория ребенок 1.
        /// </summary>
        public static readonly string cParamChild1ClassIsEnabled = "Child1ClassIsEnabled";
        /// <summary>
        /// Имя параметра, который содержит является ли активной категория ребенок 2.
        /// </summary>
        public static readonly string cParamChild2ClassIsEnabled = "Child2ClassIsEnabled";
        /// <summary>
        /// Имя параметра, который содержит является ли активной категория ребенок 3.
        /// </summary>
        public static readonly string cParamChild3ClassIsEnabled = "Child3ClassIsEnabled";
        /// <summary>
        /// Имя параметра, который содержит является ли активной категория ребенок 4.
        /// </summary>
        public static readonly string cParamChild4ClassIsEnabled = "Child4ClassIsEnabled";
        /// <summary>
        /// Имя параметра, который содержит является ли активной категория ребенок 5.
        /// </summary>
        public static readonly string cParamChild5ClassIsEnabled = "Child5ClassIsEnabled";

        /// <summary>
        /// The base parameters are set first, so the hotel and user values written after them win
        /// on any shared name.
        /// </summary>
        protected override void InitializeReportParameters(StiReportEx report, Dictionary<string, object> parameters)
        {
            base.InitializeReportParameters(report, parameters);
            report.Report[cParamPropertyDate] = _clientContext.CurrentProperty.CurrentDate;
            report.Report[cParamPropertyId] = _clientContext.CurrentPropertyId;
            report.Report[cParamPropertyName] = _clientContext.CurrentProperty.Name;

            // Each custom field becomes a parameter named prefix + "CustomField_" + code, e.g.
            // "PropertyCustomField_VIP".
            AppendCustomFields(report, _clientContext.CurrentProperty.Model, "Property");
            var user = _clientContext.CurrentPrincipal.UserProfile;
            report.Report[cParamUserId] = user.UserId;
            report.Report[cParamUserFullName] = NamesFormatter.GetFullName(user.User.LastName, user.User.FirstName, user.User.MiddleName);
            report.Report[cParamUserLastName] = user.User.LastName;
            report.Report[cParamUserFirstName] = user.User.FirstName;
            report.Report[cParamUserMiddleName] = user.User.MiddleName;
            report.Report[cParamUserBirthDate] = user.BirthDate;
            AppendCustomFields(report, user, "User");

            report.Report[cParamAdultClassName] = "Adult".Loc();
            // Child1 to Child3 use First, so the method throws when the current hotel lacks any of
            // these categories.
            var childClass1 = _clientContext.CurrentPropertyGuestClasses.First(a => a.SystemCode == (EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child1);
            report.Report[cParamChild1ClassName] = childClass1.Name;
            report.Report[cParamChild1ClassIsEnabled] = childClass1.IsActive;

            var childClass2 = _clientContext.CurrentPropertyGuestClasses.First(a => a.SystemCode == (EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child2);
            report.Report[cParamChild2ClassName] = childClass2.Name;
            report.Report[cParamChild2ClassIsEnabled] = childClass2.IsActive;

            var childClass3 = _clientContext.CurrentPropertyGuestClasses.First(a => a.SystemCode == (EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child3);
            report.Report[cParamChild3ClassName] = childClass3.Name;
            report.Report[cParamChild3ClassIsEnabled] = childClass3.IsActive;

            // Child4 and Child5 may be absent; their parameters are then left unset rather than
            // filled with a default.
            var childClass4 = _clientContext.CurrentPropertyGuestClasses.FirstOrDefault(a => a.SystemCode == (EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child4);
            if (childClass4 != null)
            {
                report.Report[cParamChild4ClassName] = childClass4.Name;
                report.Report[cParamChild4ClassIsEnabled] = childClass4.IsActive;
            }

            var childClass5 = _clientContext.CurrentPropertyGuestClasses.FirstOrDefault(a => a.SystemCode == (EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child5);
            if (childClass5 != null)
            {
                report.Report[cParamChild5ClassName] = childClass5.Name;
                report.Report[cParamChild5ClassIsEnabled] = childClass5.IsActive;
            }
        }


        /// <summary>
        /// Does nothing when the entity has no custom field collection; two fields with the same
        /// code would leave the later value.
        /// </summary>
        private void AppendCustomFields(StiReportEx report, IHasCustomFieldValues iHasCustomFieldValues, string prefix)
        {
            if (iHasCustomFieldValues.CustomFieldValues == null) return;

            foreach (CustomFieldValue customField in iHasCustomFieldValues.CustomFieldValues)
            {
                var value = new CustomFields.CustomFieldValueViewModel(customField, _clientContext.Dictionaries);
                // The value is formatted according to the field's type; the false argument is
                // passed through unchanged.
                report.Report[prefix + "CustomField_" + value.CustomField.Code] = value.GetValueBasedOnFieldType(false);
            }
        }

        [CanBeNull]
        public override IReport CreateReport([NotNull] string reportUri, [CanBeNull] Dictionary<string, object> parameters, [CanBeNull] Dictionary<string, object> data, [CanBeNull] Dictionary<string, object> businessObjects, bool serverSide)
        {
            // Client-side reports are built locally from their definition, and this class adds
            // nothing to that path.
            if (!serverSide)
            {
                return base.CreateReport(reportUri, parameters, data, businessObjects, false);
            }

            // Only the URI and parameters go to the server; the data and business objects passed
            // in are not sent.
            var requestParameters = new ReportRenderRequest
            {
                Uri = reportUri,
                ReportParameters = parameters,
            };
            var renderedReport = _reportingService.BuildReport(requestParameters);

            // The rendered result is loaded into a new report object; the email parameters come
            // from the caller's parameters, not from the hotel and user values.
            StiReportEx result = new StiReportEx
            {
                EmailParameters = new EmailReportParameters(parameters)
            };
            ((IReport)result).Load(renderedReport);

            return result;
        }
    }
}
