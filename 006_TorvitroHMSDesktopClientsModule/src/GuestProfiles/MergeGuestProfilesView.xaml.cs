using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Markup;

namespace Torvitro.HMS.Desktop.ClientsModule.GuestProfiles
{
    /// <summary>
    /// Interaction logic for MergeGuestProfilesView.xaml
    /// </summary>
    public class MergeGuestProfilesView : Quirco.Common.WPF.Controls.CardViewControl, IComponentConnector
    {
        private bool _contentLoaded;

        public MergeGuestProfilesView()
        {
            InitializeComponent();
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            Uri resourceLocator = new Uri("/Torvitro.HMS.Desktop.ClientsModule;component/guestprofiles/mergeguestprofilesview.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocator);
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}
