// Stand-in for the Quirco reporting library: a report that can be loaded, rendered and shown.
namespace Quirco.Common.Reporting
{
    public interface IReport
    {
        /// <summary>
        /// Loads a report already rendered (for example by the server).
        /// </summary>
        void Load(byte[] renderedReport);

        void Render(bool showProgress = false);

        void ShowDialog();

        void ShowDesign();
    }
}
