/*
 * Moves node lists between files and the node manager. Exports build the whole text in memory and
 * pass it to WriteAsync, which writes UTF-8 without a byte order mark and logs the count. Imports
 * parse JSON or CSV into Pinger objects, and ImportAsync then feeds each one to INodeManager add,
 * update or delete calls. Any exception from reading or importing is turned into a failed
 * ImportExportResult by FailAsync rather than thrown. PreviewImportAsync uses the same readers but
 * changes nothing.
 */
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace PingMonitor.Services;

/// <summary>
/// Writes node lists to JSON or CSV and reads them back through the node manager, so imported
/// nodes are stored, pinged, audited and counted against the license like nodes added by hand.
/// </summary>
public class NodeImportExportService : INodeImportExportService
{
    /// <summary>
    /// Column order used when exporting. Import looks fields up by header name, so columns may come
    /// in any order, and a missing column reads as an empty string.
    /// </summary>
    private static readonly string[] CsvColumns =
    {
        "Name", "IP", "PingInterval", "PingTimeout", "MaxConsecutiveTimeouts", "OnlineMessage", "OfflineMessage",
        "EnableEmail", "RecipientsEmail", "EnableTelegram", "EnableBale", "EnableSms", "GatewaySms", "RecipientsSms"
    };

    /// <summary>
    /// Shared by export and import. Case-insensitive names let "ip" and "IP" both map to the same
    /// property on import.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
    {
        WriteIndented = true,
        PropertyNameCaseInsensitive = true
    };

    private readonly INodeManager _nodeManager;
    private readonly ILogService _logService;

    public NodeImportExportService(INodeManager nodeManager, ILogService logService)
    {
        _nodeManager = nodeManager;
        _logService = logService;
    }

    public Task<ImportExportResult> ExportToJsonAsync(string filePath, List<Pinger> nodes)
    {
        return WriteAsync(filePath, nodes.Count, () => JsonSerializer.Serialize(nodes, JsonOptions));
    }

    public Task<ImportExportResult> ExportToJsonSingleAsync(string filePath, Pinger node)
    {
        return WriteAsync(filePath, 1, () => JsonSerializer.Serialize(node, JsonOptions));
    }

    public Task<ImportExportResult> ExportToCsvAsync(string filePath, List<Pinger> nodes)
    {
        return WriteAsync(filePath, nodes.Count, () =>
        {
            var csv = new StringBuilder();
            csv.AppendLine(string.Join(",", CsvColumns));
            foreach (var n in nodes)
            {
                // The order of this array must match CsvColumns, since export writes fields by
                // position.
                var fields = new object[]
                {
                    n.Name, n.IP, n.PingInterval, n.PingTimeout, n.MaxConsecutiveTimeouts, n.OnlineMessage, n.OfflineMessage,
                    n.EnableEmail, string.Join(";", n.RecipientsEmail ?? Array.Empty<string>()), n.EnableTelegram, n.EnableBale,
                    n.EnableSms, n.GatewaySms, string.Join(";", n.RecipientsSms ?? Array.Empty<string>())
                };
                // Null fields become empty strings. List fields were joined with ';' above, so two
                // addresses x and y become "x;y", which import splits back on ';'.
                csv.AppendLine(string.Join(",", fields.Select(f => EscapeCsv(f?.ToString() ?? ""))));
            }
            return csv.ToString();
        });
    }

    public async Task<ImportExportResult> ImportFromJsonAsync(string filePath, bool mergeWithExisting = false)
    {
        try
        {
            // Read errors and the InvalidDataException from ImportAsync both end in FailAsync.
            return await ImportAsync(await ReadJsonAsync(filePath), mergeWithExisting);
        }
        catch (Exception ex)
        {
            return await FailAsync(ex, filePath);
        }
    }

    public async Task<ImportExportResult> ImportFromCsvAsync(string filePath, bool mergeWithExisting = false)
    {
        try
        {
            var errors = new List<string>();
            // Rows whose numbers fail to parse are skipped and described in errors, while the
            // remaining rows are still imported.
            var nodes = await ReadCsvAsync(filePath, errors);
            var result = await ImportAsync(nodes, mergeWithExisting);
            // Row errors go in front of the node errors. Success is recomputed, so a single
            // skipped row marks the import failed even though the other nodes were added.
            result.Errors.InsertRange(0, errors);
            result.Success = result.Errors.Count == 0;
            return result;
        }
        catch (Exception ex)
        {
            return await FailAsync(ex, filePath);
        }
    }

    public async Task<string> PreviewImportAsync(string filePath)
    {
        try
        {
            // The format is chosen by extension alone: any file not ending in .csv is parsed as
            // JSON. Row errors are discarded in a preview.
            var nodes = IsCsv(filePath) ? await ReadCsvAsync(filePath, new List<string>()) : await ReadJsonAsync(filePath);
            var existing = await _nodeManager.GetAllNodesAsync();
            // At most 10 nodes are listed. For example, a file of 25 nodes gives 10 lines plus
            // "... and 15 more".
            var preview = new StringBuilder($"{nodes.Count} node(s) in {Path.GetFileName(filePath)}:\n");
            foreach (var node in nodes.Take(10))
            {
                // "(exists)" is decided by exact IP string match, the same rule ImportAsync uses
                // to choose between update and add.
                var known = existing.Any(e => e.IP == node.IP) ? " (exists)" : "";
                preview.AppendLine($"- {node.Name} ({node.IP}){known}");
            }
            if (nodes.Count > 10)
                preview.AppendLine($"... and {nodes.Count - 10} more");
            return preview.ToString();
        }
        catch (Exception ex)
        {
            // The preview returns an error text instead of throwing, so callers always get a
            // displayable string.
            return $"Cannot read file: {ex.Message}";
        }
    }

    /// <summary>
    /// Without merge the existing nodes are replaced by the imported ones. With merge, a node
    /// whose IP already exists is updated in place and the others are added. A file without any
    /// node that has a name and an IP is refused before anything is deleted.
    /// </summary>
    private async Task<ImportExportResult> ImportAsync(List<Pinger> nodes, bool mergeWithExisting)
    {
        // One node with both fields is enough to pass this check. Other incomplete nodes still
        // reach AddNodeAsync, which rejects them with "Name and IP are required.".
        if (!nodes.Any(n => !string.IsNullOrWhiteSpace(n.Name) && !string.IsNullOrWhiteSpace(n.IP)))
            throw new InvalidDataException("The file holds no node with a name and an IP; the existing nodes are kept.");

        var result = new ImportExportResult();
        var existing = await _nodeManager.GetAllNodesAsync();

        if (!mergeWithExisting)
        {
            // Each node is deleted through the node manager, so deletions are audited and removed
            // from the ping service. Clearing the copy makes every imported node take the add
            // path.
            foreach (var node in existing)
                await _nodeManager.DeleteNodeAsync(node.Id.ToString());
            existing.Clear();
        }

        int added = 0, updated = 0;
        foreach (var node in nodes)
        {
            // Matching is by IP only. In replace mode a second node with an IP already used
            // earlier in the file is refused by AddNodeAsync as a duplicate, because that list is
            // never refilled.
            var match = existing.FirstOrDefault(e => e.IP == node.IP);
            NodeOperationResult op;
            if (match != null)
            {
                // Taking the stored Id is what lets UpdateNodeAsync find the node; the file's own
                // Id is overwritten.
                node.Id = match.Id;
                op = await _nodeManager.UpdateNodeAsync(node);
                if (op.Success) updated++;
            }
            else
            {
                // AddNodeAsync checks the license limit on each call, so once the limit is reached
                // every remaining new node is recorded as an error.
                op = await _nodeManager.AddNodeAsync(node);
                if (op.Success) added++;
            }

            if (!op.Success)
                result.Errors.Add($"{node.Name} ({node.IP}): {op.Message}");
        }

        // For example, 3 added, 2 updated and 1 failed gives Count 5, Success false and a message
        // naming all three numbers.
        result.Count = added + updated;
        result.Success = result.Errors.Count == 0;
        result.Message = $"Imported {added} new and {updated} updated node(s); {result.Errors.Count} failed.";
        await _logService.LogInformationAsync(result.Message);
        return result;
    }

    private static async Task<List<Pinger>> ReadJsonAsync(string filePath)
    {
        // A document starting with '{' is read as one node; anything else must be an array. A
        // literal null array becomes an empty list, which ImportAsync then refuses.
        var json = (await Task.Run(() => File.ReadAllText(filePath))).Trim();
        if (json.StartsWith("{"))
            return new List<Pinger> { JsonSerializer.Deserialize<Pinger>(json, JsonOptions) };
        return JsonSerializer.Deserialize<List<Pinger>>(json, JsonOptions) ?? new List<Pinger>();
    }

    private static async Task<List<Pinger>> ReadCsvAsync(string filePath, List<string> errors)
    {
        // Lines are split before quotes are parsed, so each record must sit on a single line.
        var lines = await Task.Run(() => File.ReadAllLines(filePath));
        var nodes = new List<Pinger>();
        if (lines.Length == 0)
            return nodes;

        var header = SplitCsv(lines[0]);
        // The header check is an exact, case-sensitive match on the column names.
        if (!header.Contains("Name") || !header.Contains("IP"))
            throw new InvalidDataException("The first line must name the Name and IP columns.");
        for (int i = 1; i < lines.Length; i++)
        {
            if (string.IsNullOrWhiteSpace(lines[i]))
                continue;

            var values = SplitCsv(lines[i]);
            // Returns an empty string for a column the header lacks or a row too short to reach
            // it.
            string Field(string name)
            {
                var index = header.IndexOf(name);
                return index >= 0 && index < values.Count ? values[index] : "";
            }

            try
            {
                // Empty numeric cells fall back to the values a new Pinger starts with. A
                // non-numeric cell makes int.Parse throw FormatException, which skips the row.
                var defaults = new Pinger();
                nodes.Add(new Pinger
                {
                    Name = Field("Name"),
                    IP = Field("IP"),
                    PingInterval = Field("PingInterval") == "" ? defaults.PingInterval : int.Parse(Field("PingInterval")),
                    PingTimeout = Field("PingTimeout") == "" ? defaults.PingTimeout : int.Parse(Field("PingTimeout")),
                    MaxConsecutiveTimeouts = Field("MaxConsecutiveTimeouts") == "" ? defaults.MaxConsecutiveTimeouts : int.Parse(Field("MaxConsecutiveTimeouts")),
                    OnlineMessage = Field("OnlineMessage"),
                    OfflineMessage = Field("OfflineMessage"),
                    EnableEmail = Field("EnableEmail").Equals("true", StringComparison.OrdinalIgnoreCase),
                    RecipientsEmail = Field("RecipientsEmail").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries),
                    EnableTelegram = Field("EnableTelegram").Equals("true", StringComparison.OrdinalIgnoreCase),
                    EnableBale = Field("EnableBale").Equals("true", StringComparison.OrdinalIgnoreCase),
                    EnableSms = Field("EnableSms").Equals("true", StringComparison.OrdinalIgnoreCase),
                    GatewaySms = Field("GatewaySms"),
                    RecipientsSms = Field("RecipientsSms").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries),
                    MuteUntil = Field("MuteUntil") == "" ? null : DateTime.Parse(Field("MuteUntil"), CultureInfo.InvariantCulture)
                });
            }
            catch (FormatException ex)
            {
                errors.Add($"Line {i + 1}: {ex.Message}");
            }
        }
        return nodes;
    }

    /// <summary>
    /// Splits on commas outside quotes. Inside quotes a doubled quote becomes one quote and commas
    /// are kept. For example, a,"b,c","""" yields a, b,c and a single quote character.
    /// </summary>
    private static List<string> SplitCsv(string line)
    {
        var fields = new List<string>();
        var current = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { current.Append('"'); i++; }
                else if (c == '"') quoted = false;
                else current.Append(c);
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { fields.Add(current.ToString()); current.Clear(); }
            else current.Append(c);
        }
        // The last field is always added, so an empty line gives one empty field and a trailing
        // comma gives an extra empty field.
        fields.Add(current.ToString());
        return fields;
    }

    private static string EscapeCsv(string value)
    {
        // Only values containing a comma, quote or line break are quoted. Inner quotes are
        // doubled, so He said "hi" is written as "He said ""hi""", which SplitCsv reads back
        // unchanged.
        return value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? $"\"{value.Replace("\"", "\"\"")}\"" : value;
    }

    private static bool IsCsv(string filePath) => string.Equals(Path.GetExtension(filePath), ".csv", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// build runs inside the try, so serialization errors also come back as a failed result.
    /// </summary>
    private async Task<ImportExportResult> WriteAsync(string filePath, int count, Func<string> build)
    {
        try
        {
            var text = build();
            await Task.Run(() => File.WriteAllText(filePath, text, new UTF8Encoding(false)));
            await _logService.LogInformationAsync($"Exported {count} node(s) to {filePath}");
            return new ImportExportResult { Success = true, Count = count, Message = $"Exported {count} node(s) to {filePath}" };
        }
        catch (Exception ex)
        {
            return await FailAsync(ex, filePath);
        }
    }

    private async Task<ImportExportResult> FailAsync(Exception ex, string filePath)
    {
        await _logService.LogErrorAsync(ex, $"Import/export failed for {filePath}");
        // The Errors = { ... } initializer adds to the list the result already holds rather than
        // assigning a new one.
        return new ImportExportResult { Success = false, Message = ex.Message, Errors = { ex.Message } };
    }
}
