/*
 * Backs a dynamic Blazor form by talking to a server through the injected AppService. It pulls
 * field definitions page by page, filters them, groups them into named sections and hands the
 * grouping to the parent through OnGroupedFieldsReady. Other public methods fetch a record's
 * values, dropdown catalogs, attached-file lists and contract-type options, and most of them turn
 * failures into empty results; UploadFileAsync sends a file as multipart. DownloadFileBytesAsync
 * branches on the response content type and, for multipart bodies, passes to ParseMultipartAsync,
 * which sniffs bytes, part content type and file name to pick an extension and trims leading bytes
 * before a known signature. The byte-scanning helpers are static and share no state; the only
 * instance state written here is GroupedFields, replaced wholesale on each metadata fetch.
 */
using FenviLix.Models;
using FenviLix.Services;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace FenviLix.Components
{
    public class DynamicForm : ComponentBase
    {
        [Inject] private AppService ApiService { get; set; }
        [Inject] private AppState AppState { get; set; }

        [Parameter] public string Endpoint { get; set; }
        [Parameter] public string RecordId { get; set; }
        [Parameter, SupplyParameterFromQuery] public string? ContractType { get; set; }
        /// <summary>
        /// Raised once at the end of every FetchFieldMetaAsync call with the freshly built
        /// grouping; when the parent binds no handler, InvokeAsync completes without doing
        /// anything.
        /// </summary>
        [Parameter] public EventCallback<Dictionary<string, List<DynamicFieldApi>>> OnGroupedFieldsReady { get; set; }

        protected List<DynamicFieldApi> Fields { get; set; } = new();
        /// <summary>
        /// Maps a section name to its ordered fields and is rebuilt from scratch by each
        /// FetchFieldMetaAsync call; fields with a blank DataGroup land under "Details".
        /// </summary>
        protected Dictionary<string, List<DynamicFieldApi>> GroupedFields { get; set; } = new();

        public List<UploadModel> uploads { get; set; } = new();

        /// <summary>
        /// Pulls every field definition in pages, then keeps only those meant for the add form and
        /// groups them by DataGroup. Unlike the other fetch methods it has no try/catch, so a
        /// failed request or malformed item throws to the caller and GroupedFields keeps its
        /// previous value. The returned list is the unfiltered full set, while the filtered
        /// grouping is only exposed through GroupedFields and the callback.
        /// </summary>
        public async Task<List<DynamicFieldApi>> FetchFieldMetaAsync(string endpoint, object baseBody)
        {
            var allFields = new List<DynamicFieldApi>();
            // A page shorter than pageSize ends the loop, so 2,300 fields take three requests
            // (startIndex 0, 1000 and 2000, the last returning 300), while exactly 2,000 fields
            // take a third request that returns none.
            int pageSize = 1000;
            int startIndex = 0;
            bool hasMore = true;

            while (hasMore)
            {
                // The base body is copied with startIndex and length added, so the caller's object
                // is never modified between pages.
                object paginatedBody = CloneWithPagination(baseBody, startIndex, pageSize);
                var response = await ApiService.SendRequest<JsonDocument>(endpoint, HttpMethod.Post, paginatedBody);
                var element = response.RootElement;

                // A non-array reply, such as an error object, stops paging and keeps whatever
                // pages were already collected.
                if (element.ValueKind != JsonValueKind.Array) break;

                // Each item is deserialized on its own with case-insensitive property matching;
                // items that come back null are dropped, and the page count used below is taken
                // after that drop.
                var page = element.EnumerateArray()
                    .Select(item => JsonSerializer.Deserialize<DynamicFieldApi>(item.GetRawText(), new JsonSerializerOptions { PropertyNameCaseInsensitive = true }))
                    .Where(f => f != null)
                    .ToList();

                allFields.AddRange(page);

                if (page.Count < pageSize)
                    hasMore = false;
                else
                    startIndex += pageSize;
            }

            // Lookup is case-insensitive and is applied to both DisplayName and DataKey after
            // trimming, so a field is hidden if either one matches.
            var excludedFields = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "SolicitationsGUID", "PunchoutGUID", "Purchase Orders GUID", "EmployeesGUID"
            };

            // A field survives only when it is flagged ShowOnAdd, has no conditional count or a
            // count of zero, is not excluded, and has a non-blank DisplayName. Survivors are
            // bucketed by DataGroup and sorted by OrderNumber within each bucket. Example: two
            // fields with a null DataGroup and OrderNumber 5 and 2 end up under "Details" in the
            // order 2, 5.
            GroupedFields = allFields
                .Where(f => f.ShowOnAdd)
                .Where(f => !f.ConditionalCount.HasValue || f.ConditionalCount.Value == 0)
                .Where(f => !excludedFields.Contains(f.DisplayName?.Trim() ?? string.Empty))
                .Where(f => !excludedFields.Contains(f.DataKey?.Trim() ?? string.Empty))
                .Where(f => !string.IsNullOrWhiteSpace(f.DisplayName))
                .GroupBy(f => string.IsNullOrWhiteSpace(f.DataGroup) ? "Details" : f.DataGroup)
                .ToDictionary(g => g.Key, g => g.OrderBy(f => f.OrderNumber).ToList());

            // The callback runs after GroupedFields is assigned, so a handler that reads the
            // component sees the new grouping.
            await OnGroupedFieldsReady.InvokeAsync(GroupedFields);
            return allFields;
        }

        /// <summary>
        /// Expects a JSON array of row objects and returns only the first row; rows after it are
        /// ignored. An empty array, a JSON null or any exception yields an empty dictionary. The
        /// values are typed object, so System.Text.Json leaves each one as a JsonElement that
        /// callers must convert themselves.
        /// </summary>
        public async Task<Dictionary<string, object>> FetchFieldValuesAsync(string endpoint, object body)
        {
            try
            {
                var response = await ApiService.SendRequest<JsonDocument>(endpoint, HttpMethod.Post, body);
                var json = JsonSerializer.Deserialize<List<Dictionary<string, object>>>(response.RootElement, new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                });
                var result = json?.FirstOrDefault();
                return result ?? new Dictionary<string, object>();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Error fetching field values: " + ex.Message);
                return new Dictionary<string, object>();
            }
        }

        /// <summary>
        /// Builds a parameter list naming the table, the signed-in employee and the column, posts
        /// it, and maps each option's value to its label. Keys compare case-insensitively, so two
        /// options whose values differ only in case, or an option with a null value, make
        /// ToDictionary throw. The whole catalog then comes back empty through the catch.
        /// </summary>
        public async Task<Dictionary<string, string>> FetchDropdownCatalogAsync(string endpoint, string tableName, string columnName, string fieldId)
        {
            var body = new DropdownRequestBody
            {
                Parameters = new List<ApiParameters>
                {
                    new() { Name = "tableName", Value = tableName },
                    new() {Name="EmpID", Value = AppState.EmpID },
                    new() { Name = "columnName", Value = columnName }
                },
                ReturnResult = true
            };

            try
            {
                var response = await ApiService.SendRequest<JsonDocument>(endpoint, HttpMethod.Post, body);
                var result = JsonSerializer.Deserialize<List<DropdownOption>>(
                   response.RootElement,
                   new JsonSerializerOptions { PropertyNameCaseInsensitive = true }
                );

                // A JSON null deserializes to a null list, which throws here and is turned into an
                // empty dictionary by the catch below.
                return result.ToDictionary(
                    x => x.OptionValue,
                    x => x.OptionLabel,
                    StringComparer.OrdinalIgnoreCase
                );
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"Error loading dropdown catalog for {columnName}: {ex.Message}");
                return new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Deserializes the server's file list; a JSON null or any failure yields an empty list
        /// instead of an exception.
        /// </summary>
        public async Task<List<UploadModel>> FetchFileValuesAsync(string endpoint, object body)
        {
            try
            {
                var response = await ApiService.SendRequest<JsonDocument>(endpoint, HttpMethod.Post, body);
                var json = JsonSerializer.Deserialize<List<UploadModel>>(response.RootElement, new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                });
                return json ?? new List<UploadModel>();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Error fetching upload files: " + ex.Message);
                return new List<UploadModel>();
            }
        }

        /// <summary>
        /// Never throws: every failure, including a null response or a non-success status from
        /// EnsureSuccessStatusCode, is caught and returned as an error.txt download holding "Error:
        /// " plus the message. Callers must therefore inspect FileName or ContentType to tell a
        /// file from an error. The body is classified by content type in a fixed order: HTML, then
        /// multipart, then Word, octet-stream or zip, then JSON carrying base64, and finally a raw
        /// fallback.
        /// </summary>
        public async Task<FileDownload> DownloadFileBytesAsync(string endpoint, object body)
        {
            try
            {
                using var response = await ApiService.SendRawAsync(endpoint, HttpMethod.Post, body, "/");
                if (response == null)
                    throw new InvalidOperationException("No response from server.");

                response.EnsureSuccessStatusCode();

                // The media type is lowercased so that the substring checks below match whatever
                // casing the server sends; the file name prefers FileNameStar over the plain
                // FileName.
                var ct = response.Content.Headers.ContentType?.MediaType?.ToLowerInvariant();
                var fileName = response.Content.Headers.ContentDisposition?.FileNameStar
                            ?? response.Content.Headers.ContentDisposition?.FileName;

                Console.WriteLine($"📥 Response: ContentType={ct}, FileName={fileName}");


                // An HTML reply is treated as an error page and re-encoded as UTF-8 under the
                // fixed name error.html, rather than saved as the requested file.
                if (!string.IsNullOrEmpty(ct) && ct.Contains("text/html"))
                {
                    var html = await response.Content.ReadAsStringAsync();
                    var htmlBytes = Encoding.UTF8.GetBytes(html);
                    return new FileDownload
                    {
                        Bytes = htmlBytes,
                        FileName = "error.html",
                        ContentType = "text/html"
                    };
                }


                // A null result from the multipart parser, for example when the boundary is
                // missing or no part has content, falls through to the checks below instead of
                // failing.
                if (!string.IsNullOrEmpty(ct) && ct.StartsWith("multipart/"))
                {
                    var mp = await ParseMultipartAsync(response, fileName);
                    if (mp is not null) return mp;
                }

                // DOCX raw
                if (!string.IsNullOrEmpty(ct) &&
                   (ct.Contains("officedocument.wordprocessingml.document") ||
                    ct.Contains("octet-stream") ||
                    ct.Contains("zip")))
                {
                    // Octet-stream and zip responses are handled exactly like Word documents here,
                    // and the whole body is buffered before the archive header is searched for.
                    var all = await response.Content.ReadAsByteArrayAsync();

                    // Any bytes before the first archive header are cut off. If the header starts
                    // at offset 3 of a 1,000-byte body, a 997-byte copy from offset 3 replaces the
                    // body. Offset 0 keeps the array as it is, and -1 means no header was found
                    // anywhere.
                    int idx = FindPkHeader(all);
                    if (idx > 0)
                    {
                        var tmp = new byte[all.Length - idx];
                        Buffer.BlockCopy(all, idx, tmp, 0, tmp.Length);
                        all = tmp;
                    }
                    else if (idx == -1)
                    {
                        // With no header, the first 200 bytes are logged for diagnosis and the raw
                        // body is returned labelled as HTML under invalid.html.
                        var preview = Encoding.UTF8.GetString(all.Take(200).ToArray());
                        Console.WriteLine("⚠️ Contenido no es DOCX válido. Preview: " + preview);
                        return new FileDownload
                        {
                            Bytes = all,
                            FileName = "invalid.html",
                            ContentType = "text/html"
                        };
                    }

                    // A missing header file name falls back to file.docx, and the Word content
                    // type is always set here even when the server said octet-stream or zip.
                    return new FileDownload
                    {
                        Bytes = all,
                        FileName = string.IsNullOrWhiteSpace(fileName) ? "file.docx" : fileName,
                        ContentType = "application/vnd.openxmlformats-officedocument.wordprocessingml.document"
                    };
                }

                // JSON base64
                if (!string.IsNullOrEmpty(ct) && ct.Contains("application/json"))
                {
                    // The body is parsed as one JSON document; a root that is not an object makes
                    // TryGetProperty throw, which the outer catch turns into error.txt.
                    var json = await response.Content.ReadAsStringAsync();
                    using var doc = JsonDocument.Parse(json);
                    var el = doc.RootElement;

                    string? b64 = null;
                    // Property names are matched case-sensitively and in this order, so dataBase64
                    // wins over FileContent, which wins over data.
                    if (el.TryGetProperty("dataBase64", out var jProp)) b64 = jProp.GetString();
                    else if (el.TryGetProperty("FileContent", out var jCont)) b64 = jCont.GetString();
                    else if (el.TryGetProperty("data", out var jData)) b64 = jData.GetString();

                    // The JSON FileName only fills in when no header name was found, while a JSON
                    // ContentType always replaces the header type.
                    if (el.TryGetProperty("FileName", out var jName) && string.IsNullOrWhiteSpace(fileName))
                        fileName = jName.GetString();
                    if (el.TryGetProperty("ContentType", out var jCt))
                        ct = jCt.GetString();

                    if (string.IsNullOrWhiteSpace(b64))
                        throw new InvalidOperationException("JSON response has no base64 content.");

                    // Malformed base64 throws FormatException here, which ends up as an error.txt
                    // download.
                    var raw = Convert.FromBase64String(b64);

                    // Only decoded content that begins with 'P' and 'K' is returned with its
                    // resolved name and type, either of which can still be null; anything else is
                    // relabelled as invalid.html.
                    if (raw.Length >= 2 && raw[0] == 'P' && raw[1] == 'K')
                    {
                        return new FileDownload { Bytes = raw, FileName = fileName, ContentType = ct };
                    }
                    else
                    {
                        return new FileDownload
                        {
                            Bytes = raw,
                            FileName = "invalid.html",
                            ContentType = "text/html"
                        };
                    }
                }

                // fallback
                var rawBytes = await response.Content.ReadAsByteArrayAsync();
                // Anything unmatched is returned as is, including multipart replies the parser
                // could not handle; unknown.bin and application/octet-stream stand in for a
                // missing name or type.
                return new FileDownload { Bytes = rawBytes, FileName = fileName ?? "unknown.bin", ContentType = ct ?? "application/octet-stream" };
            }
            catch (Exception ex)
            {
                // The exception message itself becomes the file body, so the caller can show or
                // save it like any other download.
                Console.Error.WriteLine("❌ Error downloading file: " + ex.Message);
                var errorBytes = Encoding.UTF8.GetBytes("Error: " + ex.Message);
                return new FileDownload
                {
                    Bytes = errorBytes,
                    FileName = "error.txt",
                    ContentType = "text/plain"
                };
            }
        }

        /// <summary>
        /// Walks the multipart body section by section and returns a FileDownload for the first
        /// section with any bytes, since every path after the empty check returns. It yields null
        /// only when the header has no usable boundary or all sections are empty. The extension
        /// comes from the part's own bytes first, then its content type, then its file name.
        /// Several formats have their leading bytes trimmed to the first matching signature before
        /// being returned.
        /// </summary>
        private static async Task<FileDownload?> ParseMultipartAsync(HttpResponseMessage response, string? fallbackFileName)
        {
            var contentTypeHeader = response.Content.Headers.ContentType;
            var boundaryParam = contentTypeHeader.Parameters?
                .FirstOrDefault(p => p.Name.Equals("boundary", StringComparison.OrdinalIgnoreCase));
            if (boundaryParam == null) return null;

            // RemoveQuotes turns a quoted boundary value into the bare token that MultipartReader
            // expects.
            var boundary = Microsoft.Net.Http.Headers.HeaderUtilities.RemoveQuotes(boundaryParam.Value).Value;
            if (string.IsNullOrWhiteSpace(boundary)) return null;

            var stream = await response.Content.ReadAsStreamAsync();
            var reader = new Microsoft.AspNetCore.WebUtilities.MultipartReader(boundary, stream);
            Microsoft.AspNetCore.WebUtilities.MultipartSection section;
            while ((section = await reader.ReadNextSectionAsync()) is not null)
            {
                string? partFileName = null;
                // The part's own file name, FileNameStar first, feeds extension guessing and the
                // PNG and generic branches; the other branches name the result from
                // fallbackFileName.
                if (Microsoft.Net.Http.Headers.ContentDispositionHeaderValue.TryParse(section.ContentDisposition, out var cd))
                    partFileName = cd.FileNameStar.Value ?? cd.FileName.Value;

                byte[] partBytes;
                // Each section body is copied fully into memory before any checks run.
                using (var ms = new MemoryStream())
                {
                    await section.Body.CopyToAsync(ms);
                    partBytes = ms.ToArray();
                }
                // Empty sections are skipped, so an empty leading part does not end the search.
                if (partBytes.Length == 0) continue;

                // Only the first 50 bytes are decoded, with leading whitespace trimmed, so an HTML
                // error page sent as a part is caught before any binary sniffing.
                var start = Encoding.UTF8
                    .GetString(partBytes, 0, Math.Min(50, partBytes.Length))
                    .TrimStart();
                if (start.StartsWith("<!DOCTYPE", StringComparison.OrdinalIgnoreCase) ||
                    start.StartsWith("<html", StringComparison.OrdinalIgnoreCase))
                {
                    return new FileDownload
                    {
                        Bytes = partBytes,
                        FileName = "error.html",
                        ContentType = "text/html"
                    };
                }

                var extByType = GuessExtFromContentType(section.ContentType);
                var extByBytes = GuessExtFromBytes(partBytes);
                var extByName = ExtFromName(partFileName);

                // Bytes outrank the declared type and the name. A part declared as application/pdf
                // whose bytes begin with the PNG signature gets .png, and .bin is used only when
                // all three guesses are empty.
                var ext = !string.IsNullOrEmpty(extByBytes) ? extByBytes
                        : !string.IsNullOrEmpty(extByType) ? extByType
                        : !string.IsNullOrEmpty(extByName) ? extByName
                        : ".bin";

                if (ext == ".docx")
                {
                    // A .docx part is trimmed to its first archive header in the same way as the
                    // raw Word branch. With no header, a short text message is returned as
                    // invalid.html instead of the part.
                    int idx = FindPkHeader(partBytes);
                    if (idx > 0)
                    {
                        var tmp = new byte[partBytes.Length - idx];
                        Buffer.BlockCopy(partBytes, idx, tmp, 0, tmp.Length);
                        partBytes = tmp;
                    }
                    else if (idx == -1)
                    {
                        return new FileDownload
                        {
                            Bytes = Encoding.UTF8.GetBytes("Invalid DOCX payload (no ZIP signature found)."),
                            FileName = "invalid.html",
                            ContentType = "text/html"
                        };
                    }
                }

                // baseName comes from the response header's name, not the part's. The PDF, XLSX
                // and XLS branches can therefore also be chosen by that outer name, even when the
                // bytes suggested another extension.
                var baseName = CleanName(fallbackFileName, "download");

                if (ext == ".pdf" || baseName?.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) == true)
                {
                    // Searches for "%PDF" only near the start (positions 0 through 2048) and cuts
                    // everything before it; when it is not found, the bytes are returned
                    // untrimmed.
                    var offset = IndexOfAscii(partBytes, "%PDF", 2048);
                    if (offset > 0)
                    {
                        var tmp = new byte[partBytes.Length - offset];
                        Buffer.BlockCopy(partBytes, offset, tmp, 0, tmp.Length);
                        partBytes = tmp;
                    }

                    var safe = CleanName(fallbackFileName, "download");
                    // ChangeExtension forces .pdf, so a null header name becomes download.pdf and
                    // report.tmp becomes report.pdf.
                    var fileOut = Path.ChangeExtension(safe, ".pdf");
                    return new FileDownload
                    {
                        Bytes = partBytes,
                        FileName = fileOut,
                        ContentType = "application/pdf"
                    };
                }

                if (ext == ".xlsx" || baseName?.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) == true)
                {
                    // Trims to the first "PK" within the same 2048-position window; unlike
                    // FindPkHeader, this accepts any two bytes after it.
                    var offset = IndexOfAscii(partBytes, "PK", 2048);
                    if (offset > 0)
                    {
                        var tmp = new byte[partBytes.Length - offset];
                        Buffer.BlockCopy(partBytes, offset, tmp, 0, tmp.Length);
                        partBytes = tmp;
                    }

                    var safe = CleanName(fallbackFileName, "download");
                    var fileOut = Path.ChangeExtension(safe, ".xlsx");
                    return new FileDownload
                    {
                        Bytes = partBytes,
                        FileName = fileOut,
                        ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"
                    };
                }

                // --- XLS (legacy Excel) ---
                if (ext == ".xls" || baseName?.EndsWith(".xls", StringComparison.OrdinalIgnoreCase) == true)
                {
                    // The signature is searched with IndexOfBytes's default window of 2048
                    // positions, and any bytes before it are dropped.
                    var csfb = new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };
                    int offset = IndexOfBytes(partBytes, csfb);
                    if (offset > 0)
                    {
                        var tmp = new byte[partBytes.Length - offset];
                        Buffer.BlockCopy(partBytes, offset, tmp, 0, tmp.Length);
                        partBytes = tmp;
                    }

                    var safe = CleanName(fallbackFileName, "download");
                    var fileOut = Path.ChangeExtension(safe, ".xls");
                    return new FileDownload
                    {
                        Bytes = partBytes,
                        FileName = fileOut,
                        ContentType = "application/vnd.ms-excel"
                    };
                }

                // --- PNG ---
                var ctRaw = section.ContentType?.ToLowerInvariant();
                // From here on, the part's own file name is preferred over the header name, unlike
                // in the branches above.
                var fileNameResolved = partFileName ?? fallbackFileName;
                bool isPngMime = !string.IsNullOrEmpty(ctRaw) && ctRaw.Contains("image/png");
                bool isPngName = fileNameResolved?.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ?? false;
                // The PNG signature may sit anywhere in the first 8192 positions. A match, a png
                // MIME type or a .png name each select this branch, so a part whose name ends in
                // .png is labelled image/png even if its bytes guessed .jpg.
                int pngOffset = IndexOfPattern(partBytes, PngSig, 8192);

                if (isPngMime || isPngName || pngOffset >= 0)
                {
                    if (pngOffset > 0)
                    {
                        var tmp = new byte[partBytes.Length - pngOffset];
                        Buffer.BlockCopy(partBytes, pngOffset, tmp, 0, tmp.Length);
                        partBytes = tmp;
                    }

                    var safe = CleanName(fileNameResolved, "download");
                    var fileOut = Path.ChangeExtension(safe, ".png");
                    return new FileDownload
                    {
                        Bytes = partBytes,
                        FileName = fileOut,
                        ContentType = "image/png"
                    };
                }

                // --- Generic binary part ---
                var cleanName = CleanName(partFileName ?? fallbackFileName, "download");
                // Whatever extension was chosen, including .bin, replaces the name's extension,
                // and the content type is derived from it. An unlisted extension such as .pptx
                // therefore goes out as application/octet-stream.
                var ensured = Path.ChangeExtension(cleanName, ext);
                var ct = ContentTypeFromExt(ext);

                return new FileDownload
                {
                    Bytes = partBytes,
                    FileName = ensured,
                    ContentType = ct
                };
            }

            // Reached only when no section had content; the caller then falls back to its other
            // checks.
            return null;
        }


        private static readonly byte[] PngSig = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        /// <summary>
        /// Returns the first offset of pattern in data, trying start positions 0 through
        /// min(data.Length - pattern.Length, max(pattern.Length, maxScan)). Example: with 10 bytes
        /// of data and an 8-byte pattern, only offsets 0, 1 and 2 are tried. When data is shorter
        /// than the pattern the bound goes negative and the result is -1.
        /// </summary>
        private static int IndexOfPattern(byte[] data, byte[] pattern, int maxScan = 8192)
        {
            if (data == null || data.Length == 0 || pattern == null || pattern.Length == 0) return -1;

            int end = Math.Min(data.Length - pattern.Length, Math.Max(pattern.Length, maxScan));
            for (int i = 0; i <= end; i++)
            {
                int j = 0;
                for (; j < pattern.Length; j++)
                    if (data[i + j] != pattern[j]) break;
                if (j == pattern.Length) return i;
            }
            return -1;
        }

        /// <summary>
        /// Performs the same search, but the bound uses max(0, maxScan), so a zero window still
        /// tries offset 0. A haystack shorter than the needle, including an empty one, gives a
        /// negative bound and -1.
        /// </summary>
        private static int IndexOfBytes(byte[] haystack, byte[] needle, int maxScan = 2048)
        {
            if (haystack == null || needle == null || needle.Length == 0) return -1;
            int limit = Math.Min(haystack.Length - needle.Length, Math.Max(0, maxScan));
            for (int i = 0; i <= limit; i++)
            {
                bool match = true;
                for (int j = 0; j < needle.Length; j++)
                {
                    if (haystack[i + j] != needle[j]) { match = false; break; }
                }
                if (match) return i;
            }
            return -1;
        }


        /// <summary>
        /// The token is encoded as ASCII and searched like IndexOfPattern, and an empty token
        /// matches at offset 0. GuessExtFromBytes passes larger windows so that names deep inside
        /// an archive are found.
        /// </summary>
        private static int IndexOfAscii(byte[] data, string token, int maxScan = 4096)
        {
            if (data == null || data.Length == 0) return -1;
            var pat = System.Text.Encoding.ASCII.GetBytes(token);
            int end = Math.Min(data.Length - pat.Length, Math.Max(pat.Length, maxScan));
            for (int i = 0; i <= end; i++)
            {
                int j = 0;
                for (; j < pat.Length; j++)
                    if (data[i + j] != pat[j]) break;
                if (j == pat.Length) return i;
            }
            return -1;
        }

        /// <summary>
        /// Trims whitespace and stray quotes before taking the lowercased extension:
        /// "\"Report.PDF\"" gives ".pdf", and a name without a dot gives "".
        /// </summary>
        private static string ExtFromName(string? name)
        {
            if (string.IsNullOrWhiteSpace(name)) return "";
            name = name.Trim().Trim('"', '\'', ' ');
            return Path.GetExtension(name).ToLowerInvariant();
        }

        /// <summary>
        /// Decodes at most the first 200 bytes and checks, case-insensitively and after leading
        /// whitespace, for a doctype or an html tag.
        /// </summary>
        private static bool LooksHtml(byte[] bytes)
        {
            var head = Encoding.UTF8.GetString(bytes, 0, Math.Min(bytes.Length, 200)).TrimStart();
            return head.StartsWith("<!DOCTYPE", StringComparison.OrdinalIgnoreCase)
                || head.StartsWith("<html", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Decodes the whole buffer, trims it and drops one pair of surrounding double quotes. The
        /// result is accepted only if it is at least 32 characters long, a multiple of 4, and made
        /// of letters, digits, whitespace, '+', '/' and '='. Whitespace counts toward the length
        /// check, and the cleaned text is returned through text even when the result is false.
        /// </summary>
        private static bool LooksBase64Text(byte[] bytes, out string text)
        {
            text = Encoding.UTF8.GetString(bytes).Trim();

            if (text.Length > 2 && text.StartsWith("\"") && text.EndsWith("\""))
                text = text.Substring(1, text.Length - 2);

            if (text.Length < 32 || (text.Length % 4) != 0) return false;

            foreach (var ch in text)
                if (!(char.IsWhiteSpace(ch) || char.IsLetterOrDigit(ch) || ch == '+' || ch == '/' || ch == '=')) return false;

            return true;
        }

        /// <summary>
        /// Stricter than FindPkHeader: only one exact four-byte sequence, and only at offset 0, is
        /// accepted.
        /// </summary>
        private static bool StartsWithPK(byte[] b)
            => b.Length >= 4 && b[0] == 0x50 && b[1] == 0x4B && b[2] == 0x03 && b[3] == 0x04;

        /// <summary>
        /// Requires the archive header at offset 0, then opens the bytes read-only as a ZIP and
        /// demands both a [Content_Types].xml entry and at least one entry under word/. Any
        /// exception while reading, such as one from a corrupt archive, returns false.
        /// </summary>
        private static bool IsValidDocx(byte[] bytes)
        {
            if (!StartsWithPK(bytes)) return false;
            try
            {
                using var ms = new MemoryStream(bytes, writable: false);
                using var zip = new System.IO.Compression.ZipArchive(ms, System.IO.Compression.ZipArchiveMode.Read, leaveOpen: true);

                bool hasContentTypes = zip.Entries.Any(e => e.FullName.Equals("[Content_Types].xml", StringComparison.OrdinalIgnoreCase));
                bool hasWordFolder = zip.Entries.Any(e => e.FullName.StartsWith("word/", StringComparison.OrdinalIgnoreCase));
                return hasContentTypes && hasWordFolder;
            }
            catch { return false; }
        }


        /// <summary>
        /// Applies the FindPkHeader test at a single index, with bounds checked so that an index
        /// within three bytes of the end returns false instead of throwing.
        /// </summary>
        private static bool IsPkAt(byte[] b, int i)
            => i >= 0 && i + 3 < b.Length && b[i] == 0x50 && b[i + 1] == 0x4B &&
               (b[i + 2] == 0x03 || b[i + 2] == 0x05 || b[i + 2] == 0x07) &&
               (b[i + 3] == 0x04 || b[i + 3] == 0x06 || b[i + 3] == 0x08);

        /// <summary>
        /// Substring checks run in order, so a type containing "pdf" maps to file.pdf before the
        /// Word and zip tests; null, blank or unmatched types give file.bin.
        /// </summary>
        private static string GuessNameByContentType(string? ct)
        {
            if (string.IsNullOrWhiteSpace(ct)) return "file.bin";
            if (ct.Contains("pdf")) return "file.pdf";
            if (ct.Contains("officedocument.wordprocessingml.document")) return "file.docx";
            if (ct.Contains("msword")) return "file.doc";
            if (ct.Contains("zip")) return "file.zip";
            return "file.bin";
        }

        /// <summary>
        /// Blank input becomes defaultName. Otherwise quotes and spaces are stripped and
        /// Path.GetFileName keeps only the last path segment, so "\"docs/q1.pdf\"" becomes
        /// "q1.pdf". A name ending in a separator falls back to defaultName.
        /// </summary>
        private static string CleanName(string? name, string defaultName)
        {
            if (string.IsNullOrWhiteSpace(name))
                name = defaultName;
            name = name.Trim().Trim('"', '\'', ' ');
            name = Path.GetFileName(name);
            return string.IsNullOrWhiteSpace(name) ? defaultName : name;
        }

        /// <summary>
        /// Lowercases the type and maps it by substring, checking the Word type before msword and
        /// pdf; an empty result tells ParseMultipartAsync to try the file name next.
        /// </summary>
        static string GuessExtFromContentType(string? ct)
        {
            if (string.IsNullOrWhiteSpace(ct)) return "";
            ct = ct.ToLowerInvariant();
            if (ct.Contains("wordprocessingml.document")) return ".docx";
            if (ct.Contains("msword")) return ".doc";
            if (ct.Contains("pdf")) return ".pdf";
            if (ct.Contains("png")) return ".png";
            if (ct.Contains("jpeg") || ct.Contains("jpg")) return ".jpg";
            if (ct.Contains("gif")) return ".gif";
            if (ct.Contains("bmp")) return ".bmp";
            if (ct.Contains("tiff")) return ".tif";
            return "";
        }

        /// <summary>
        /// Signatures are only tested when at least 8 bytes are present, so buffers of 2 to 7 bytes
        /// always return "". The checks run in a fixed order and the first hit wins.
        /// </summary>
        static string GuessExtFromBytes(byte[] b)
        {
            if (b == null || b.Length < 2) return "";

            if (b.Length >= 8)
            {
                if (b[0] == 0x25 && b[1] == 0x50 && b[2] == 0x44 && b[3] == 0x46) return ".pdf";
                if (b[0] == 0x89 && b[1] == 0x50 && b[2] == 0x4E && b[3] == 0x47 &&
                    b[4] == 0x0D && b[5] == 0x0A && b[6] == 0x1A && b[7] == 0x0A) return ".png";
                if (b[0] == 0xFF && b[1] == 0xD8) return ".jpg";
                if (b[0] == 0x47 && b[1] == 0x49 && b[2] == 0x46 && b[3] == 0x38) return ".gif";
                if (b[0] == 0x42 && b[1] == 0x4D) return ".bmp";
                if ((b[0] == 0x49 && b[1] == 0x49 && b[2] == 0x2A && b[3] == 0x00) ||
                    (b[0] == 0x4D && b[1] == 0x4D && b[2] == 0x00 && b[3] == 0x2A)) return ".tif";

                // Archive bodies are told apart by searching the first 128 KB for folder names,
                // xl/ before word/ before ppt/. An archive containing none of them is still
                // reported as .docx.
                if (b[0] == 0x50 && b[1] == 0x4B)
                {
                    int scanBytes = Math.Min(b.Length, 128 * 1024);

                    // xlsx
                    if (IndexOfAscii(b, "xl/", scanBytes) >= 0) return ".xlsx";
                    // docx
                    if (IndexOfAscii(b, "word/", scanBytes) >= 0) return ".docx";
                    // pptx
                    if (IndexOfAscii(b, "ppt/", scanBytes) >= 0) return ".pptx";

                    // fallback
                    return ".docx";
                }

                // .xls
                if (b[0] == 0xD0 && b[1] == 0xCF && b[2] == 0x11 && b[3] == 0xE0 &&
                    b[4] == 0xA1 && b[5] == 0xB1 && b[6] == 0x1A && b[7] == 0xE1)
                {
                    // The legacy signature alone is not enough: "Workbook" or "Book" must appear
                    // within 256 KB. Otherwise detection falls through to the HTML check.
                    int scanBytes = Math.Min(b.Length, 256 * 1024);
                    if (IndexOfAscii(b, "Workbook", scanBytes) >= 0 || IndexOfAscii(b, "Book", scanBytes) >= 0)
                        return ".xls";
                }

                try
                {
                    // A doctype or html tag within the first 32 bytes, after leading whitespace,
                    // yields .html; decoding problems are swallowed and the result is "".
                    var head = Encoding.UTF8.GetString(b, 0, Math.Min(32, b.Length)).TrimStart();
                    if (head.StartsWith("<!DOCTYPE", StringComparison.OrdinalIgnoreCase) ||
                        head.StartsWith("<html", StringComparison.OrdinalIgnoreCase))
                        return ".html";
                }
                catch {  }
            }

            return "";
        }


        /// <summary>
        /// Unknown extensions, including .bin, .xlsx, .xls and .pptx, map to
        /// application/octet-stream.
        /// </summary>
        static string ContentTypeFromExt(string ext) => ext switch
        {
            ".docx" => "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            ".doc" => "application/msword",
            ".pdf" => "application/pdf",
            ".png" => "image/png",
            ".jpg" => "image/jpeg",
            ".jpeg" => "image/jpeg",
            ".gif" => "image/gif",
            ".bmp" => "image/bmp",
            ".tif" => "image/tiff",
            ".tiff" => "image/tiff",
            ".html" => "text/html",
            _ => "application/octet-stream"
        };

        /// <summary>
        /// Scans the whole array, with no window limit, for the first offset where the two archive
        /// bytes are followed by one of three third bytes and one of three fourth bytes, in any
        /// pairing. Returns -1 when nothing matches or the array is shorter than four bytes.
        /// </summary>
        private static int FindPkHeader(byte[] b)
        {
            for (int i = 0; i <= b.Length - 4; i++)
            {
                if (b[i] == 0x50 && b[i + 1] == 0x4B &&
                    (b[i + 2] == 3 || b[i + 2] == 5 || b[i + 2] == 7) &&
                    (b[i + 3] == 4 || b[i + 3] == 6 || b[i + 3] == 8))
                    return i;
            }
            return -1;
        }



        /// <summary>
        /// Sends the stream and its metadata as one multipart request. The outcome is only written
        /// to the console and is not returned, and exceptions from SendMultipartRequest are not
        /// caught here.
        /// </summary>
        public async Task UploadFileAsync(string fileName, Stream fileStream, string endpoint, string RegisterId,string EmployeeID, string filterfieldName, string ModuleType)
        {
            HttpResponseMessage response = await ApiService.SendMultipartRequest(
                endpoint,
                HttpMethod.Post,
                fileStream,
                fileName,
                RegisterId,
                EmployeeID,
                filterfieldName,
                ModuleType
            );

            if (response.IsSuccessStatusCode)
                Console.WriteLine("Archivo subido correctamente");
            else
                Console.WriteLine("Error al subir archivo: " + await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// Has the same shape as the other fetchers: a JSON null or any failure yields an empty
        /// list, logged to standard output rather than standard error.
        /// </summary>
        public async Task<List<ContractTypeOptions>> GetContractTypeDropdownAsync(string endpoint, object body)
        {
            try
            {
                // Send the request and deserialize the JSON response
                var response = await ApiService.SendRequest<JsonDocument>(endpoint, HttpMethod.Post, body);
                var json = JsonSerializer.Deserialize<List<ContractTypeOptions>>(
                    response.RootElement,
                    new JsonSerializerOptions { PropertyNameCaseInsensitive = true }
                );

                return json ?? new List<ContractTypeOptions>();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error loading ContractType dropdown: " + ex.Message);
                return new List<ContractTypeOptions>();
            }
        }

        /// <summary>
        /// Round-trips baseBody through JSON into a dictionary and sets startIndex and length,
        /// overwriting keys of the same name. baseBody must serialize to a JSON object: an array or
        /// a primitive throws on deserialization, and null gives a null dictionary that throws on
        /// the assignment. The existing values come back as JsonElement, which serializes back to
        /// the same JSON when the dictionary is sent.
        /// </summary>
        private object CloneWithPagination(object baseBody, int start, int length)
        {
            var dict = JsonSerializer.Deserialize<Dictionary<string, object>>(
                JsonSerializer.Serialize(baseBody)
            );

            // Set the pagination
            dict["startIndex"] = start;
            dict["length"] = length;

            return dict;
        }
    }
}
