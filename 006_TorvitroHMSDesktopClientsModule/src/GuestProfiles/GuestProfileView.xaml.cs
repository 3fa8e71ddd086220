namespace Torvitro.HMS.Desktop.ClientsModule.GuestProfiles
{
    public partial class GuestProfileView
    {
        /// <summary>
        /// The guest profile card layout lives entirely in its XAML.
        /// </summary>
        public GuestProfileView()
        {
            InitializeComponent();
        }
    }
}
