// Stand-in for System.Windows.Interactivity (Blend SDK) Behavior: the base of a behavior for a
// control. The project attaches none (no view uses Interaction.Behaviors), so the stand-in keeps
// no attaching of its own.
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    public abstract class Behavior : Animatable
    {
        protected DependencyObject AssociatedObject { get; }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }
}
