// Stand-in for the Quirco Prism extensions: command that opens a card whose intent is built
// asynchronously (for example after the server created the entity).
using System;
using Quirco.Common.Entities.Security;

namespace Quirco.Common.Prism.Navigation.Base
{
    public abstract class CardActivationAsyncCommand : BaseModuleCommand
    {
        private readonly IModuleNavigationManager _navigationManager;

        protected CardActivationAsyncCommand(IModuleNavigationManager navigationManager, string name, params Permission[] requiredPermissions)
            : base(requiredPermissions)
        {
            _navigationManager = navigationManager;
            Name = name;
        }

        public override string Name { get; }

        /// <summary>
        /// Builds the intent and hands it to the action once ready.
        /// </summary>
        protected abstract void IntentBuilder(Action<CardActivationIntent> intentCreatedAction);

        public override void Execute(object parameter)
        {
            IntentBuilder(_navigationManager.ActivateCard);
        }
    }
}
