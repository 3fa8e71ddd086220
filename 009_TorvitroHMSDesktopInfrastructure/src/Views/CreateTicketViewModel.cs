/*
 * Offers a command that opens the configured support address in the default shell handler and
 * appends a signed token that describes the current user. The token is an HS256 JWT built from the
 * thread principal's names and email plus the current property name. It is signed with a secret
 * from configuration and passed as the token query parameter. The property name is read through a
 * lazily resolved context and falls back to empty when it can't be read.
 */
using System;
using System.Diagnostics;
using System.Threading;
using DevExpress.Mvvm;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;
using JWT.Builder;
using JWT.Algorithms;
using Torvitro.HMS.BL.Contracts.Security;

namespace Torvitro.HMS.Desktop.Infrastructure.Views
{
    public class CreateTicketViewModel : ViewModel
    {
        public static string UrlAddress => ConfigurationManager.Get<string>("Support:UrlAddress", null);
        private readonly Lazy<ViewModelContext> _context;
        public string OrganizationName => GetOrganizationName();
        public bool CreateTicketEnable => ConfigurationManager.Get<bool>("Support:Enabled", false);
        private NamedCommand _cmdCreateTicket;
        /// <summary>
        /// The command is created on first access and then reused.
        /// </summary>
        public NamedCommand CmdCreateTicket => _cmdCreateTicket ??
                                               (_cmdCreateTicket =
                                                   new NamedCommand("Contact support".Loc(),
                                                       new DelegateCommand(CmdCreateTicketExecute)).WithIcon(
                                                           "\uF145", false));
        public CreateTicketViewModel(Lazy<ViewModelContext> context)
        {
            _context = context;
        }

        private void CmdCreateTicketExecute()
        {
            Process.Start(new ProcessStartInfo(UrlAddress + GetTokenForUrl(GetJwtToken())) { UseShellExecute = true });
        }

        private string GetTokenForUrl(string token)
        {
            // A null or empty token yields no query string, so only the configured address is
            // opened.
            if(string.IsNullOrEmpty(token))
                return string.Empty;

            return "?token=" + token;
        }
        private string GetOrganizationName()
        {
            // Any failure in reading the lazy context or the current property gives an empty
            // organization name instead of stopping token creation.
            try
            {
                return _context.Value.CurrentProperty.Name;
            }
            catch
            {
                return string.Empty;
            }
        }

        private string GetJwtToken()
        {
            // Requires the thread principal to be a TorvitroPrincipal; the cast throws if it is
            // any other type.
            var principal = (TorvitroPrincipal)Thread.CurrentPrincipal;

            // The claims carry the user's names and email plus the organization name; the signing
            // secret comes from the required Modules:Forms:JwtSecret setting.
            return JwtBuilder.Create()
                .WithAlgorithm(new HMACSHA256Algorithm())
                .WithSecret(ConfigurationManager.GetRequired<string>("Modules:Forms:JwtSecret"))
                .AddClaim("firstname", principal.User.FirstName)
                .AddClaim("lastname", principal.User.LastName)
                .AddClaim("middlename", principal.User.MiddleName)
                .AddClaim("organization", OrganizationName)
                .AddClaim("email", principal.User.Email)
                .Encode();
        }
    }
}
