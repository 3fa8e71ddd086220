/*
 * Supplies company and address autocomplete sources and a gender lookup backed by a DaData
 * suggestion client. The constructor reads configuration once: the enabled flag, the service URL
 * and a comma-separated token list, from which one token is chosen through Random() to build the
 * client. Companies and Addresses build their autocomplete view models lazily on first read, each
 * wrapping a service query in an Operation handed to the task manager. GetAddresses and GetGender
 * query the same client directly and synchronously. All address and company queries share the
 * helpers that optionally widen the search to all countries.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DaData.Client;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Infrastructure.Linq;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Annotations;
using Quirco.Common.WPF.Behaviours;

namespace Torvitro.HMS.Desktop.Infrastructure.DaData
{
    public class DaDataAutocompleteRegistry : INotifyPropertyChanged
    {
        private readonly SuggestClient _service;
        private readonly ITaskManager _taskManager;
        private AutoCompleteBoxItemsViewModel _companies;
        private AutoCompleteBoxItemsViewModel _addresses;
        private readonly bool _enabled;

        /// <summary>
        /// The client stays null when DaData is disabled or DaData:ApiTokens is absent, and every
        /// lookup below checks for that before calling it.
        /// </summary>
        public DaDataAutocompleteRegistry(ITaskManager taskManager)
        {
            _taskManager = taskManager;
            _enabled = ConfigurationManager.Get("DaData:Enabled", true);
            if (_enabled)
            {
                var url = ConfigurationManager.Get("DaData:Url", "https://dadata.ru/api/v2");
                var tokens = ConfigurationManager.Get<string>("DaData:ApiTokens", null);
                if (tokens != null)
                {
                    // With a setting such as "a,b", Random() chooses one of the two tokens, and
                    // that token serves this instance for its whole lifetime.
                    var token = tokens.Split(',').Random();
                    _service = new SuggestClient(token, url);
                }
            }
        }

        public AutoCompleteBoxItemsViewModel Companies
        {
            get
            {
                // Built once and then cached. While disabled or without a client it stays null, so
                // the bound control gets no items source.
                if (_companies == null && _enabled && _service != null)
                {
                    _companies = new AutoCompleteBoxItemsViewModel(_taskManager, text =>
                         new Operation<IEnumerable>("Получаю информацию о компании", new System.Threading.Tasks.Task<IEnumerable>(() =>
                         {
                             // Empty input returns null without a service round trip.
                             if (string.IsNullOrEmpty(text))
                                 return null;
                             return _service.QueryParty(CreatePartySuggestQuery(text)).suggestions;
                         })));
                }
                return _companies;
            }
        }

        public AutoCompleteBoxItemsViewModel Addresses
        {
            get
            {
                // Same lazy caching and null rules as Companies, but querying addresses.
                if (_addresses == null && _enabled && _service != null)
                {
                    _addresses = new AutoCompleteBoxItemsViewModel(_taskManager, text =>
                        new Operation<IEnumerable>("Получаю информацию об адресе", new System.Threading.Tasks.Task<IEnumerable>(() =>
                        {
                            if (string.IsNullOrEmpty(text))
                                return null;
                            return _service.QueryAddress(CreateAddressSuggestQuery(text)).suggestions;
                        })));
                }
                return _addresses;
            }
        }

        public List<SuggestAddressResponse.Suggestions> GetAddresses(string text)
        {
            // Runs on the caller's thread. Without a client, or when the response has null
            // suggestions, an empty list is returned instead of null.
            return _service?.QueryAddress(CreateAddressSuggestQuery(text)).suggestions ?? new List<SuggestAddressResponse.Suggestions>();
        }

        private AddressSuggestQuery CreateAddressSuggestQuery(string text)
        {
            var q = new AddressSuggestQuery(text);
            // The setting is read on every query, so a change applies to the next search. The "*"
            // country asks the service to search every country.
            if (ConfigurationManager.Get("DaData:SearchAllCountries", false))
                q.locations = new[] { new AddressData { country = "*" } };
            return q;
        }

        private PartySuggestQuery CreatePartySuggestQuery(string text)
        {
            var q = new PartySuggestQuery(text);
            if (ConfigurationManager.Get("DaData:SearchAllCountries", false))
                q.locations = new[] { new AddressData { country = "*" } };
            return q;
        }

        public Gender? GetGender(string fullName)
        {
            // Only the first suggestion is used. No client, no suggestions or a gender other than
            // MALE or FEMALE all produce null.
            var person = _service?.QueryFio(fullName).suggestions?.FirstOrDefault();
            if (person != null)
            {
                switch (person.data?.gender)
                {
                    case "MALE":
                        return Gender.Male;
                    case "FEMALE":
                        return Gender.Female;
                    default:
                        return null;

                }
            }
            return null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
