// Stand-in for the DevExpress MVVM Behavior (commercial library): the base of a behavior for a
// control, told when it is attached and detached. The project attaches none (no view uses
// Interaction.Behaviors), so the stand-in keeps no attaching of its own.
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace DevExpress.Mvvm.UI.Interactivity
{
    public abstract class Behavior : Animatable
    {
        protected DependencyObject AssociatedObject { get; }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }
}
