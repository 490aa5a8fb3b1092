/*
 * Converts filter rules stored as JSON into Syncfusion query-builder models, and declares the data
 * shapes the settings page uses. ToQueryBuilderRule accepts a root that is an array, a group
 * object or a single rule, and always returns a group whose children come from ToRuleModel, which
 * recurses into nested "rules". Each property is looked up first by its lowercase name and then by
 * its capitalized name. AnyToString and NormalizeValue flatten JsonElement values into strings or
 * string lists. The two Map methods translate a stored type word into query-builder and editor
 * type names.
 */
using FenviLix.Models;
using FenviLix.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.QueryBuilder;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Metrics;
using System.Reflection.Metadata;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using static FenviLix.Page.BackupManager;
using static FenviLix.Page.Login;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Net.NetworkInformation;
using System.Net.WebSockets;

namespace FenviLix.Page
{
    public partial class BackupManager : ComponentBase
    {
        internal static Syncfusion.Blazor.QueryBuilder.QueryBuilderRule ToQueryBuilderRule(JsonElement el)
        {
            // An array root becomes an "and" group with one child per element, so
            // [{field:"a"},{field:"b"}] gives a group holding two rules.
            if (el.ValueKind == JsonValueKind.Array)
            {
                var group = new Syncfusion.Blazor.QueryBuilder.QueryBuilderRule
                {
                    Condition = "and",
                    Rules = new List<Syncfusion.Blazor.QueryBuilder.RuleModel>()
                };
                foreach (var r in el.EnumerateArray())
                    group.Rules.Add(ToRuleModel(r));
                return group;
            }

            // grupo o regla simple
            var rule = new Syncfusion.Blazor.QueryBuilder.QueryBuilderRule
            {
                Condition = el.TryGetProperty("condition", out var c) && c.ValueKind == JsonValueKind.String
                                     ? c.GetString()
                                     : (el.TryGetProperty("Condition", out var C) && C.ValueKind == JsonValueKind.String ? C.GetString() : "and"),
                Rules = new List<Syncfusion.Blazor.QueryBuilder.RuleModel>()
            };

            // si trae "rules", es un grupo
            if (el.TryGetProperty("rules", out var rs) || el.TryGetProperty("Rules", out rs))
            {
                // A "rules" property that is not an array leaves the group empty, and the object
                // is not read as a simple rule.
                if (rs.ValueKind == JsonValueKind.Array)
                    foreach (var r in rs.EnumerateArray())
                        rule.Rules.Add(ToRuleModel(r));
            }
            else
            {
                // regla simple como raíz: la convertimos a grupo con un hijo
                rule.Rules.Add(ToRuleModel(el));
            }

            // The result is always a group. Its condition comes from a string "condition" or
            // "Condition" and otherwise defaults to "and".
            return rule;
        }

        /// <summary>
        /// Builds one rule from an object. Properties that are missing stay null, and nested groups
        /// recurse without a depth limit.
        /// </summary>
        internal static Syncfusion.Blazor.QueryBuilder.RuleModel ToRuleModel(System.Text.Json.JsonElement e)
        {
            string GetStr(string a, string b)
            {
                // A non-string value under the lowercase name falls through to the capitalized
                // name, and then to null.
                if (e.TryGetProperty(a, out var p) && p.ValueKind == System.Text.Json.JsonValueKind.String) return p.GetString();
                if (e.TryGetProperty(b, out p) && p.ValueKind == System.Text.Json.JsonValueKind.String) return p.GetString();
                return null;
            }

            object GetVal(string a, string b)
            {
                // Unlike GetStr, the first name found is used whatever its kind, so a present
                // "value" hides "Value", and a JSON null comes back as its raw text.
                if (e.TryGetProperty(a, out var p) || e.TryGetProperty(b, out p))
                {
                    // Integers become long (5 gives 5L), and other numbers become double (2.5).
                    // Arrays become List<object> through System.Text.Json, whose items stay
                    // JsonElement. Objects are kept as raw JSON text.
                    return p.ValueKind switch
                    {
                        System.Text.Json.JsonValueKind.String => p.GetString(),
                        System.Text.Json.JsonValueKind.Number => p.TryGetInt64(out var l) ? l : (p.TryGetDouble(out var d) ? d : p.GetRawText()),
                        System.Text.Json.JsonValueKind.True => true,
                        System.Text.Json.JsonValueKind.False => false,
                        System.Text.Json.JsonValueKind.Array => System.Text.Json.JsonSerializer.Deserialize<List<object>>(p.GetRawText()),
                        _ => p.GetRawText()
                    };
                }
                return null;
            }

            // Rules starts as null so that a leaf has no child list. It is replaced only when a
            // "rules" array is present; a nested group keeps its condition.
            var rule = new Syncfusion.Blazor.QueryBuilder.RuleModel
            {
                Condition = GetStr("condition", "Condition"),
                Field = GetStr("field", "Field"),
                Label = GetStr("label", "Label"),
                Type = GetStr("type", "Type"),
                Operator = GetStr("operator", "Operator"),
                Value = GetVal("value", "Value"),
                Rules = null
            };

            // grupo anidado
            if (e.TryGetProperty("rules", out var rs) || e.TryGetProperty("Rules", out rs))
            {
                if (rs.ValueKind == System.Text.Json.JsonValueKind.Array)
                {
                    rule.Rules = new List<Syncfusion.Blazor.QueryBuilder.RuleModel>();
                    foreach (var r in rs.EnumerateArray())
                        rule.Rules.Add(ToRuleModel(r));
                }
            }

            return rule;
        }

        // Acepta string | number | bool | array | JsonElement y lo vuelve string
        internal static string AnyToString(object o)
        {
            // Null in gives null out. A plain string is returned as is.
            if (o is null) return null;
            if (o is string s) return s;

            if (o is System.Text.Json.JsonElement el)
            {
                // Numbers keep their raw JSON text, so 1.50 stays "1.50". Booleans become "True"
                // or "False" through bool.TrueString and bool.FalseString.
                return el.ValueKind switch
                {
                    System.Text.Json.JsonValueKind.String => el.GetString(),
                    System.Text.Json.JsonValueKind.Number => el.GetRawText(),
                    System.Text.Json.JsonValueKind.True => bool.TrueString,
                    System.Text.Json.JsonValueKind.False => bool.FalseString,
                    System.Text.Json.JsonValueKind.Null => null,
                    _ => el.GetRawText() // arrays/objetos → raw para revisar o parsear si querés
                };
            }

            // Any other object uses its own ToString.
            return o.ToString();
        }

        // Normaliza el valor: los arreglos JSON se vuelven List<string>, los demás JsonElement se vuelven string
        internal static object NormalizeValue(object v)
        {
            // si viene como arreglo JSON
            if (v is System.Text.Json.JsonElement el && el.ValueKind == System.Text.Json.JsonValueKind.Array)
            {
                // Each item goes through AnyToString, so [1,"a",true] becomes ["1","a","True"].
                var list = new List<string>();
                foreach (var item in el.EnumerateArray()) list.Add(AnyToString(item));
                return list;
            }
            if (v is System.Text.Json.JsonElement)
                return AnyToString(v);

            // Values that are not JsonElement, including the lists built by ToRuleModel, are
            // returned unchanged.
            return v;
        }

        internal static string MapTypeToQB(string t)
        {
            // Null counts as "string", and the match ignores case, so "Number" gives "int". Any
            // other word falls back to "string".
            return ((t ?? "string").ToLowerInvariant()) switch
            {
                "number" => "int",
                "date" => "date",
                "boolean" => "boolean",
                _ => "string"
            };
        }

        internal static string MapTypeToEditor(string t)
        {
            // Reads the same type words as MapTypeToQB. "boolean" gives "checkbox", and anything
            // unrecognized gives "text".
            return ((t ?? "string").ToLowerInvariant()) switch
            {
                "number" => "number",
                "date" => "date",
                "boolean" => "checkbox",
                _ => "text"
            };
        }

        // The first of the two spellings that holds a string, else null.
        private static string GetStringAny(JsonElement e, string a, string b)
        {
            if (e.TryGetProperty(a, out var p) && p.ValueKind == JsonValueKind.String) return p.GetString();
            if (e.TryGetProperty(b, out p) && p.ValueKind == JsonValueKind.String) return p.GetString();
            return null;
        }

        // The first of the two spellings present, as a plain value: text, long or double, bool, a list, else raw JSON.
        private static object GetValueAny(JsonElement e, string a, string b)
        {
            if (!e.TryGetProperty(a, out var p) && !e.TryGetProperty(b, out p))
                return null;
            return p.ValueKind switch
            {
                JsonValueKind.String => p.GetString(),
                JsonValueKind.Number => p.TryGetInt64(out var l) ? l : (p.TryGetDouble(out var d) ? d : p.GetRawText()),
                JsonValueKind.True => true,
                JsonValueKind.False => false,
                JsonValueKind.Array => System.Text.Json.JsonSerializer.Deserialize<List<object>>(p.GetRawText()),
                _ => p.GetRawText()
            };
        }

        public sealed class MetaFieldDto
        {
            public string DataKey { get; set; }   // ej. "B1.Column"
            public string FieldName { get; set; } // interno de tu metadata
            public string DisplayName { get; set; }
            public string DataType { get; set; }
            public string FieldType { get; set; }
        }

        public sealed class ColumnDef
        {
            public string Field { get; set; }
            public string Label { get; set; }
            public ColumnType Type { get; set; }
            public IEnumerable<string> Values { get; set; }
        }

        /// <summary>
        /// Names and groups start at fixed values. entities starts as an empty array, and days and
        /// months as empty lists. The nullable schedule fields stay null until assigned.
        /// </summary>
        public sealed class JobRequest
        {
            public string Baseurl { get; set; } = string.Empty;
            public string token { get; set; } = string.Empty;
            public string cronExpression { get; set; }
            public bool isAutomatic { get; set; }

            public string jobName { get; set; } = "BackUpMetadataJob";
            public string jobGroup { get; set; } = "DynamicJobs";
            public string triggerName { get; set; } = "BackUpTrigger";
            public string triggerGroup { get; set; } = "TriggerGroup1";
            public object entities { get; set; } = Array.Empty<object>();
            public int? frequencyMinutes { get; set; }

            public TimeSpan? time { get; set; }
             public List<string> days { get; set; } = new();
    public List<string> months { get; set; } = new();
    public DateTime? startDate { get; set; }
    public DateTime? expireDate { get; set; }
            public string outputFolder { get; set; }   // carpeta elegida por el usuario

        }

        public class BackupType
        {
            public string Text { get; set; } = "";
            public string Code { get; set; } = "";
        }

        public class Type
        {
            public string Name { get; set; }
            public string Code { get; set; }

        }

        /// <summary>
        /// DataType defaults to "string" when it is not set.
        /// </summary>
        private sealed class FieldMeta
        {
            public string FieldName { get; set; }
            public string DisplayName { get; set; }
            public string DataType { get; set; } = "string";   // string|number|date
            public string SubType { get; set; }
            public List<string> PicklistValues { get; set; }
        }

    }
}
