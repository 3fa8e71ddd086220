/*
 * Exposes a company contact's name, email, phone, job title and notes for binding. Each setter
 * writes to the model and notifies only on a real change, and ToString builds a one-line summary
 * for display.
 */
using System.Collections.Generic;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles
{
    public class CompanyContactInfoViewModel : ViewModel<CompanyContactInfo>
    {
        public CompanyContactInfoViewModel(CompanyContactInfo ci)
        {
            UpdateModel(ci);
        }

        public string FullName
        {
            get { return Model.FullName; }
            set
            {
                if (Model.FullName == value) return;
                Model.FullName = value;
                OnPropertyChanged("FullName");
            }
        }

        public string Email
        {
            get { return Model.Email; }
            set
            {
                if(Model.Email == value) return;
                Model.Email = value;
                OnPropertyChanged("Email");
            }
        }

        public string Phone
        {
            get { return Model.Phone; }
            set
            {
                if(Model.Phone == value) return;
                Model.Phone = value;
                OnPropertyChanged("Phone");
            }
        }

        public string JobTitle
        {
            get { return Model.JobTitle; }
            set
            {
                if (Model.JobTitle == value) return;
                Model.JobTitle = value;
                OnPropertyChanged("JobTitle");
            }
        }

        public string Notes
        {
            get { return Model.Notes; }
            set
            {
                if (Model.Notes == value) return;
                Model.Notes = value;
                OnPropertyChanged("Notes");
            }
        }

        public override string ToString()
        {
            // Collects the non-empty parts and joins them with spaces, so an all-empty contact
            // yields an empty string.
            var sb = new List<string>();
            if (!string.IsNullOrEmpty(FullName))
            {
                sb.Add(FullName);
            }
            if (!string.IsNullOrEmpty(Phone) || !string.IsNullOrEmpty(Email))
            {
                // The parenthesised group is added when either the phone or the email is present,
                // and both are joined regardless. Phone "123" with email "a@b" gives "(123 a@b)";
                // phone "123" with a null email gives "(123 )", because Join treats null as empty.
                sb.Add(string.Format("({0})", string.Join(" ", new []{Phone, Email})));
            }
            return string.Join(" ", sb);
        }
    }
}
