/*
 * Hosts one dictionary editor at a time. On navigation it takes an IDictionaryEntityPresentation
 * from the region's navigation intent, makes it the DataContext, and fills the list, details and
 * commands regions with the views it names. Activation, navigation and leave-confirmation are
 * passed to the presentation's WrappedContext whenever it implements the matching Prism interface.
 * A grid drop does one of two things. If every row implements ISortOrderAware, it renumbers
 * SortOrder on the dragged items. Otherwise it moves those items inside the grid's IList source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Torvitro.HMS.Desktop.AdministrationModule.ModuleViews;
using Prism;
using Prism.Regions;
using Quirco.Common.Prism.Navigation.Base;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    [ExcludeFromCodeCoverage]
    public partial class DictionaryManagementView : IConfirmNavigationRequest
    {
        /// <summary>
        /// Used to clear and refill the three dictionary regions on every navigation.
        /// </summary>
        readonly IRegionManager _regionManager;

        public DictionaryManagementView(IRegionManager regionManager)
        {
            _regionManager = regionManager;
            InitializeComponent();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The region's Context must be a ViewNavigationIntent whose own Context is the
            // presentation; any other type throws on the cast, while a null inner context skips
            // all the work below.
            var viewContext = (IDictionaryEntityPresentation) ((ViewNavigationIntent) navigationContext.NavigationService.Region.Context).Context;

            if (viewContext != null)
            {

                // Clearing first stops views from the previous dictionary lingering in regions the
                // new one leaves empty, such as details or commands.
                ResetViews();

                DataContext = viewContext;
                // The wrapped view model is marked active and gets the same navigation context
                // before any of its views are requested.
                var activeAware = ((IDictionaryEntityPresentation) DataContext).WrappedContext as IActiveAware;
                if (activeAware != null)
                {
                    activeAware.IsActive = true;
                }

                var navigateAware = ((IDictionaryEntityPresentation) DataContext).WrappedContext as INavigationAware;
                if (navigateAware != null)
                {
                    navigateAware.OnNavigatedTo(navigationContext);
                }

                // The list view is always requested. Details is requested only when a name is set
                // and the dictionary is not saved per element. Commands is requested only when a
                // name is set.
                _regionManager.RequestNavigate(Regions.DictionaryContentListRegion, ((IDictionaryEntityPresentation) viewContext).ListViewName);

                if (!string.IsNullOrEmpty(((IDictionaryEntityPresentation) viewContext).DetailsViewName) && !((IDictionaryEntityPresentation) viewContext).IsSavePerElement)
                {
                    _regionManager.RequestNavigate(Regions.DictionaryContentDetailsRegion, ((IDictionaryEntityPresentation) viewContext).DetailsViewName);
                }

                if (!string.IsNullOrEmpty(((IDictionaryEntityPresentation) viewContext).CommandsViewName ))
                {
                    _regionManager.RequestNavigate(Regions.DictionaryCommandListRegion, ((IDictionaryEntityPresentation) viewContext).CommandsViewName);
                }
            }
        }

        void ResetViews()
        {
            var listRegion = _regionManager.Regions[Regions.DictionaryContentListRegion];

            // ToList takes a snapshot because removing views while enumerating the region's live
            // Views collection would change it mid-loop.
            listRegion.Views.ToList().ForEach(v => listRegion.Remove(v));

            var detailsRegion = _regionManager.Regions[Regions.DictionaryContentDetailsRegion];
            detailsRegion.Views.ToList().ForEach(v => detailsRegion.Remove(v));

            var commandRegion = _regionManager.Regions[Regions.DictionaryCommandListRegion];
            commandRegion.Views.ToList().ForEach(v => commandRegion.Remove(v));
        }

        /// <summary>
        /// Returning true makes Prism reuse this instance for every navigation to the view rather
        /// than creating another.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }


        /// <summary>
        /// When the wrapped context implements IConfirmNavigationRequest, it decides and takes
        /// ownership of the callback. With no presentation or no such context, navigation is
        /// allowed at once.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            var viewModel = DataContext as IDictionaryEntityPresentation;
            if (viewModel != null)
            {
                var confirmAware = viewModel.WrappedContext as IConfirmNavigationRequest;
                if (confirmAware != null)
                {
                    confirmAware.ConfirmNavigationRequest(navigationContext, continuationCallback);
                    return;
                }
            }
            continuationCallback(true);
        }

        void GridDragDropManager_OnDrop(object sender, GridDropEventArgs e)
        {
            var sourceList = e.GridControl.ItemsSource as IList;
            if (sourceList == null) return;

            // Nothing happens when the first dragged row is dropped onto its own row or the target
            // row handle is negative.
            if (e.GridControl.DataController.FindRowByRowValue(e.DraggedRows[0]) == e.TargetRowHandle || e.TargetRowHandle < 0) return;
         
            // The target row handle is used directly as an index into the source list; an After
            // drop moves the insertion point one past the target.
            var currentDropIndex = e.TargetRowHandle;

            if (e.DropTargetType == DropTargetType.After)
                currentDropIndex++;//insert dragged items after target item

            // With sortable rows the list itself is not reordered; only the dragged items'
            // SortOrder changes, spread evenly between the neighbours at the drop point. Example:
            // neighbours 10 and 20 with two dragged items give a step of (20-10)/3, so the values
            // are 13.33 and 16.67. At the top, begin is 0; past the last row the range is begin to
            // begin+100.
            if (sourceList.Cast<object>().All(o => o is ISortOrderAware))
            {
                var prevRow = default(ISortOrderAware);
                if (currentDropIndex - 1 >= 0)
                    prevRow = sourceList[currentDropIndex - 1] as ISortOrderAware;

                var nextRow = default(ISortOrderAware);
                if (currentDropIndex < sourceList.Count)
                    nextRow = sourceList[currentDropIndex] as ISortOrderAware;

                float begin = 0;
                if (prevRow != null)
                {
                    begin = prevRow.SortOrder;
                }

                float end = begin + 100;

                if (nextRow != null)
                {
                    end = nextRow.SortOrder;
                }

                var draggedItems = e.DraggedRows.Cast<ISortOrderAware>().ToList();

                // Min and Max keep the spacing inside the range even when the neighbours' values
                // are out of order.
                var min = Math.Min(begin, end);
                var max = Math.Max(begin, end);

                for (int i = 0; i < draggedItems.Count; i++)
                    draggedItems[i].SortOrder = min + ((max - min) / (draggedItems.Count + 1)) * (i + 1);
                return;
            }

            // Fixed-size lists such as arrays cannot take Remove and Insert, so the drop is
            // ignored.
            if (sourceList.IsFixedSize) return;

            var draggedItems2 = e.DraggedRows.Cast<object>().ToList();

            // Removal runs first and returns the index shifted for removed items that sat above
            // it. Trace: in [A,B,C,D], A dropped after C gives index 3, which A's removal lowers
            // to 2. Removing A leaves [B,C,D], and inserting at 2 gives [B,C,A,D].
            var updatedDropIndex = RemoveDraggedItems(sourceList, draggedItems2, currentDropIndex);
            AddDraggedItems(sourceList, draggedItems2, updatedDropIndex);
        }

        /// <summary>
        /// Inserts the items at consecutive positions starting at the index, keeping their dragged
        /// order.
        /// </summary>
        void AddDraggedItems(IList sourceList, IEnumerable<object> draggedItems, int currentDropIndex)
        {
            for (int i = 0; i < draggedItems.Count(); i++)
                sourceList.Insert(currentDropIndex + i, draggedItems.Skip(i).FirstOrDefault());
        }

        int RemoveDraggedItems(IList sourceList, IEnumerable<object> draggedItems, int currentDropIndex)
        {
            var newDropIndex = UpdateDropIndex(draggedItems, sourceList, currentDropIndex);
            foreach (var item in draggedItems)
                sourceList.Remove(item);

            return newDropIndex;
        }

        /// <summary>
        /// Each dragged item whose current index is below the drop index lowers it by one, since
        /// its removal shifts later rows up; the result never goes below 0.
        /// </summary>
        static int UpdateDropIndex(IEnumerable<object> draggedItems, IList sourceList, int currentDropIndex)
        {
            var updatedDropIndex = currentDropIndex;
            foreach (var item in draggedItems.Cast<object>().Where(item => sourceList.IndexOf(item) < currentDropIndex))
            {
                if (updatedDropIndex > 0)
                    updatedDropIndex--;
            }
            return updatedDropIndex;
        }
    }
}
