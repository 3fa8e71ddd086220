/*
 * Exposes one guest identity document for editing. Each setter writes straight into the wrapped
 * DocumentData, raises a property-change notification and, when a guest view model was supplied,
 * asks it to re-evaluate its commands. The document type is stored only as an id and the issuing
 * authority only as a code. Both are resolved through the dictionaries on the shared
 * ViewModelContext. Convenience properties such as DocumentTypeName, AuthorityOrgan and
 * DocumentFullNo route through the plain properties, so the same change handling runs for them
 * too.
 */
using System;
using System.Linq;

using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Booking.GuestInfo
{
    public sealed class DocumentDataViewModel : ViewModel<DocumentData>
    {
        /// <summary>
        /// Chains to the two-argument constructor, so Context and the model are set before
        /// GuestViewModel is assigned; when built through the other constructor, GuestViewModel
        /// stays null and edits notify no command owner.
        /// </summary>
        public DocumentDataViewModel( IUpdateCommands guestViewModel, DocumentData model, ViewModelContext context) : this(model, context)
        {
            GuestViewModel = guestViewModel;
        }
        public DocumentDataViewModel( DocumentData model, ViewModelContext context)
        {
            Context = context;
            UpdateModel(model);
        }
        public IUpdateCommands GuestViewModel { get; }
        public ViewModelContext Context { get; }
        public long? DocumentTypeId
        {
            get { return Model.DocumentTypeId; }
            set
            {
                if (Model.DocumentTypeId == value) return;

                Model.DocumentTypeId = value;
                OnPropertyChanged();
                GuestViewModel?.UpdateCommands();
            }
        }
        public DocumentTypeViewModel DocumentType
        {
            // Resolves the stored id through the document-type dictionary on every read; the cast
            // fails if that dictionary returns a non-null entry of another type.
            get { return (DocumentTypeViewModel) Context.Dictionaries.DocumentType.Get(Model.DocumentTypeId); }
            set
            {
                // Clearing an already empty type, or choosing the type already stored, returns
                // without notifying.
                if (value?.Id == Model.DocumentTypeId) return;

                Model.DocumentTypeId = value?.Model?.Id;

                OnPropertyChanged();
                GuestViewModel?.UpdateCommands();

            }
        }
        public string DocumentTypeName
        {
            get { return DocumentType?.Name; }
            set
            {
                // Matches by exact name among active types only; a name with no active match
                // yields null and so clears the type, just as an empty name does.
                if (string.IsNullOrEmpty(value))
                    DocumentType = null;
                else
                    DocumentType =
                    Context.Dictionaries.DocumentType.GetAllActive().FirstOrDefault(d => d.Name == value);
            }
        }
        public AuthorityOrgan AuthorityOrgan
        {
            get
            {
                return string.IsNullOrEmpty(Model.AuthorityOrganCode) ? null : Context.Dictionaries.InfrastructureService.AuthorityOrganGetByCode(Model.AuthorityOrganCode);
            }
            set
            {
                // A null value always passes this check, so clearing repeats the reset and the
                // notification even when no code was stored.
                if (value == null || Model.AuthorityOrganCode != value.AuthorityOrganCode) {
                    Model.AuthorityOrganCode = value?.AuthorityOrganCode;
                    // Issuer text is overwritten with the organ's name, replacing anything typed
                    // by hand; going through the IssuerInfo setter also triggers a command update
                    // when that text changes.
                    IssuerInfo = value?.Name;
                    OnPropertyChanged();
                    GuestViewModel?.UpdateCommands();

                }
            }
        }
        public string AuthorityOrganCode
        {
            get { return Model.AuthorityOrganCode; }
            set
            {
                if (Model.AuthorityOrganCode == value) return;
                Model.AuthorityOrganCode = value;
                // A code the lookup cannot resolve leaves IssuerInfo null, because the result is
                // null-propagated before Name is read.
                IssuerInfo = value == null ? null : Context.Dictionaries.InfrastructureService.AuthorityOrganGetByCode(value)?.Name;
                OnPropertyChanged();
                // AuthorityOrgan is computed from the code, so bindings to it are told to re-read
                // as well.
                OnPropertyChanged(nameof(AuthorityOrgan));
            }
        }
        public string DocumentNumber
        {
            get { return Model.DocumentNumber; }
            set
            {
                if (Model.DocumentNumber == value) return;

                Model.DocumentNumber = value;
                OnPropertyChanged();
                GuestViewModel?.UpdateCommands();
            }
        }
        public string DocumentSeries
        {
            get { return Model.DocumentSeries; }
            set
            {
                if (Model.DocumentSeries == value) return;
                Model.DocumentSeries = value;
                // Unlike the other document fields, a series change does not call UpdateCommands.
                OnPropertyChanged();
            }
        }

        public string DocumentFullNo
        {
            // Number comes first: number "567890" and series "1234" give "567890 1234", and with
            // both null this yields a single space.
            get { return DocumentNumber + " " + DocumentSeries; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    DocumentNumber = null;
                    DocumentSeries = null;
                }
                else if (value.Length == 10)
                {
                    // A 10-character value splits into a 4-character series and a 6-character
                    // number, so "1234567890" gives series "1234" and number "567890"; any other
                    // non-empty length replaces only the number and keeps the existing series.
                    DocumentSeries = value.Substring(0, 4);
                    DocumentNumber = value.Substring(4);
                }
                else
                    DocumentNumber = value;

                OnPropertyChanged();
            }
        }
        public DateTime? IssueDate
        {
            get { return Model.IssueDate; }
            set
            {
                if (Model.IssueDate == value) return;

                // The time of day is dropped and Kind is set to Unspecified before storing.
                // DateTime equality above compares ticks only, so a value carrying a time still
                // gets past the check against its stored midnight, then stores the same date and
                // notifies.
                Model.IssueDate = value.HasValue ? DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified) : (DateTime?)null;
                OnPropertyChanged();
                GuestViewModel?.UpdateCommands();
            }
        }
        public DateTime? ExpirationDate
        {
            get { return Model.ExpirationDate; }
            set
            {
                if (Model.ExpirationDate == value) return;

                // Stored as given, without the date truncation applied to IssueDate and
                // RegistrationDate.
                Model.ExpirationDate = value;
                OnPropertyChanged();
                GuestViewModel?.UpdateCommands();
            }
        }
        public DateTime? RegistrationDate
        {
            get { return Model.RegistrationDate; }
            set
            {
                if (Model.RegistrationDate == value) return;

                Model.RegistrationDate = value.HasValue ? DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified) : (DateTime?)null;
                OnPropertyChanged();
                GuestViewModel?.UpdateCommands();
            }
        }
        public string IssuerInfo
        {
            get { return Model.IssuerInfo; }
            set
            {
                if (Model.IssuerInfo == value) return;

                Model.IssuerInfo = value;
                OnPropertyChanged();
                GuestViewModel?.UpdateCommands();
            }
        }
    }
}
