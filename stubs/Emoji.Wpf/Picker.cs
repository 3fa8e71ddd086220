// Stand-in for the Emoji.Wpf Picker (a color emoji renderer's picker control): raises Picked with
// the emoji the user picks. The stand-in draws no emoji, so none is picked.
using System;
using System.Windows.Controls;

namespace Emoji.Wpf
{
    public class Picker : Control
    {
        public event EventHandler<EmojiPickedEventArgs> Picked;
    }
}
