// Stand-in for the Quirco Stimulsoft report wrapper: the report engine is not here, so the
// report keeps its template, parameter values and rendered document; showing it opens the
// rendered document with the program registered for it.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Quirco.Common.Reporting.Stimulsoft
{
    public class StiReportEx : IReport
    {
        /// <summary>
        /// Report variables (parameters) by name.
        /// </summary>
        public Dictionary<string, object> Report { get; } = new Dictionary<string, object>();

        public EmailReportParameters EmailParameters { get; set; }

        public byte[] Template { get; set; }

        public byte[] RenderedDocument { get; private set; }

        public void Load(byte[] renderedReport)
        {
            RenderedDocument = renderedReport;
        }

        public void Render(bool showProgress = false)
        {
            if (RenderedDocument == null)
                RenderedDocument = Template;
        }

        public void ShowDialog()
        {
            Render();
            if (RenderedDocument == null)
                return;
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            File.WriteAllBytes(file, RenderedDocument);
            Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
        }

        public void ShowDesign()
        {
        }
    }
}
