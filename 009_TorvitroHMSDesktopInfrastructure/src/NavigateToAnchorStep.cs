using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.EF;
using Quirco.Common.Mvvm.Confirmations;

namespace Torvitro.HMS.Desktop.Infrastructure
{
    /// <summary>
    /// The wizard step for causing navigation to a particular (linked) element.
    /// </summary>
    /// <typeparam name="T">The entity type of the card being browsed.</typeparam>
    /// <remarks>
    /// The step is always available. When clicked, asks confirmation from where navigation to the anchor is being called.
    /// In case of confirmation, calls <see cref="EntityCardViewModel{T}.TryNavigateToAnchor"/> passing this step anchor name.
    /// </remarks>
    public class NavigateToAnchorStep<T> : NotificationsWizardStepViewModel
        where T : IEntity<long>
    {
        private readonly string _anchorName;
        private readonly EntityCardViewModel<T> _viewModel;

        /// <summary>
        /// No services are passed to the base step, so it relies only on the card view model it was
        /// given.
        /// </summary>
        public NavigateToAnchorStep(EntityCardViewModel<T> viewModel, string anchorName)
            : base(null, null)
        {
            _viewModel = viewModel;
            _anchorName = anchorName;
        }

        public override bool CanBePerformed
        {
            get { return true; }
        }

        /// <summary>
        /// Navigation happens only on an explicit true result, before the base closes the dialog.
        /// </summary>
        protected override void CmdCloseDialogExecute(bool? result)
        {
            if (result == true)
            {
                PerformNavigation();
            }

            base.CmdCloseDialogExecute(result);
        }

        protected virtual void PerformNavigation()
        {
            // Try navigate to the selected related entity.
            _viewModel.TryNavigateToAnchor(_anchorName);
        }
    }
}
