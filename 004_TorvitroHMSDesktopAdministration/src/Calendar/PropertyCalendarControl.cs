/*
 * A Form subclass that adds no members of its own.
 */
using Quirco.Common.WPF.Forms;

namespace Torvitro.HMS.Desktop.AdministrationModule.Calendar
{
    public class PropertyCalendarControl : Form
    {
    }
}
