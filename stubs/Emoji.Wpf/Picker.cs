// Stand-in for the Emoji.Wpf Picker (a color emoji renderer's picker control): choosing an emoji
// sets Selection and raises Picked with it. The stand-in draws no emoji.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Emoji.Wpf
{
    public class Picker : Control
    {
        public static readonly DependencyProperty SelectionProperty =
            DependencyProperty.Register("Selection", typeof(string), typeof(Picker),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectionChanged));

        public event EventHandler<EmojiPickedEventArgs> Picked;

        public string Selection
        {
            get { return (string)GetValue(SelectionProperty); }
            set { SetValue(SelectionProperty, value); }
        }

        private static void OnSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (Picker)d;
            var emoji = (string)e.NewValue;
            if (!string.IsNullOrEmpty(emoji))
                picker.Picked?.Invoke(picker, new EmojiPickedEventArgs(emoji));
        }
    }
}
