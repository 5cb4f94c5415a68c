/*
 * Contract for moving Pinger node lists to and from JSON or CSV files, each operation reporting an
 * ImportExportResult, plus a text preview of a file before it is imported.
 */
namespace PingMonitor.Core.Interfaces
{
    using PingMonitor.Core.Models;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface INodeImportExportService
    {
        // Export methods
        Task<ImportExportResult> ExportToJsonAsync(string filePath, List<Pinger> nodes);
        Task<ImportExportResult> ExportToCsvAsync(string filePath, List<Pinger> nodes);
        Task<ImportExportResult> ExportToJsonSingleAsync(string filePath, Pinger node);

        // Import methods
        Task<ImportExportResult> ImportFromJsonAsync(string filePath, bool mergeWithExisting = false);
        Task<ImportExportResult> ImportFromCsvAsync(string filePath, bool mergeWithExisting = false);

        // Preview
        Task<string> PreviewImportAsync(string filePath);
    }
}
