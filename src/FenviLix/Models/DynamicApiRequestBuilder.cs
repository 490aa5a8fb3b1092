/*
 * Turns a filter dictionary into a DynamicRequestBody with one rule per entry, all joined under a
 * single AND clause.
 */
using System.Collections.Generic;
using System.Linq;

namespace FenviLix.Models
{
    public static class DynamicApiRequestBuilder
    {
        // Build a DynamicRequestBody from dictionary
        public static DynamicRequestBody Build(Dictionary<string, object> filters, string defaultOperator = "equal")
        {
            // For example, {"Status": "Active"} gives a rule whose Id and Field are "Status", with
            // Operator "equal" and Value "Active". An empty dictionary gives an empty rules list,
            // and null filters make Select throw.
            var rules = filters.Select(f => new Rule
            {
                Id = f.Key,
                Field = f.Key,
                Operator = defaultOperator,
                Value = f.Value
            }).ToList();

            return new DynamicRequestBody
            {
                Clause = new Clause
                {
                    Condition = "AND",
                    Rules = rules
                }
            };
        }
    }
}
