// Stand-in for the Quirco Prism extensions: command that opens the card built by a delegate.
using System;
using Quirco.Common.Entities.Security;

namespace Quirco.Common.Prism.Navigation.Base
{
    public class CardActivationDelegateCommand : BaseModuleCommand
    {
        private readonly IModuleNavigationManager _navigationManager;
        private readonly string _name;
        private readonly Func<CardActivationIntent> _intentFactory;

        public CardActivationDelegateCommand(IModuleNavigationManager navigationManager, string name, Func<CardActivationIntent> intentFactory, params Permission[] requiredPermissions)
            : base(requiredPermissions)
        {
            _navigationManager = navigationManager;
            _name = name;
            _intentFactory = intentFactory;
        }

        public override string Name => _name;

        public override void Execute(object parameter)
        {
            _navigationManager.ActivateCard(_intentFactory());
        }

        public void Execute()
        {
            Execute(null);
        }
    }
}
