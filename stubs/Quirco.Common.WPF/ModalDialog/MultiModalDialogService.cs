// Stand-in for the Quirco WPF library: shows dialog view models in modal windows (one above the
// other when a dialog opens another), with a button for each of the dialog's commands.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels;

namespace Quirco.Common.WPF.ModalDialog
{
    public class MultiModalDialogService : ViewModel, IModalDialogService
    {
        /// <summary>
        /// The dialogs open now, the topmost last.
        /// </summary>
        public ObservableCollection<IBaseModalDialogViewModel> OpenDialogs { get; } = new ObservableCollection<IBaseModalDialogViewModel>();

        public bool HasOpenDialogs => OpenDialogs.Count > 0;

        public TResult ShowDialog<TResult>(IBaseModalDialogViewModel<TResult> dialog)
        {
            ShowDialog((IBaseModalDialogViewModel)dialog);
            return dialog.Result;
        }

        public void ShowDialog(IBaseModalDialogViewModel dialog)
        {
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(8) };
            foreach (var command in dialog.MainCommands)
            {
                var named = command as NamedCommand;
                buttons.Children.Add(new Button
                {
                    Content = named?.Name ?? command.ToString(),
                    Command = command,
                    IsDefault = named?.IsDefault == true,
                    Margin = new Thickness(4, 0, 0, 0),
                    MinWidth = 80
                });
            }
            var body = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            body.Children.Add(buttons);
            body.Children.Add(new ContentControl { Content = dialog, Margin = new Thickness(8) });

            var owner = Application.Current?.Windows.OfType<Window>().LastOrDefault(w => w.IsActive) ?? Application.Current?.MainWindow;
            var window = new Window
            {
                Content = body,
                DataContext = dialog,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false
            };
            window.SetBinding(Window.TitleProperty, new System.Windows.Data.Binding("Title"));
            if (owner != null && owner != window)
                window.Owner = owner;

            void OnClosedExecuted(object sender, System.EventArgs e)
            {
                window.Close();
            }
            dialog.CmdClosedExecuted += OnClosedExecuted;
            window.Closed += (s, e) => dialog.CmdClosedExecuted -= OnClosedExecuted;
            OpenDialogs.Add(dialog);
            OnPropertyChanged(nameof(HasOpenDialogs));
            try
            {
                window.ShowDialog();
            }
            finally
            {
                OpenDialogs.Remove(dialog);
                OnPropertyChanged(nameof(HasOpenDialogs));
            }
        }
    }
}
