/*
 * Code-behind for the tag group card. Its only logic copies an emoji chosen in a picker into the
 * Code of the tag view model held in that picker's Tag.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// TagGroupDetailsView.xaml etkileşim mantığı
    /// </summary>
    public partial class TagGroupDetailsView : CardUserControl
    {
        public TagGroupDetailsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Throws if the sender is not a Picker or its Tag is not a TagViewModel.
        /// </summary>
        private void Picker_OnPicked(object sender, Emoji.Wpf.EmojiPickedEventArgs e)
        {
            ((TagViewModel)((Emoji.Wpf.Picker)sender).Tag).Code = e.Emoji;
        }

    }
}
