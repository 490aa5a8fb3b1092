/*
 * Request and option shapes for API-driven dropdowns and filtered list calls. ApiRequestBody
 * carries optional paging values and name/value parameters, and its ReturnResult defaults to true.
 * DropdownRequestBody has the same shape without paging, but uses ApiParameters, whose strings
 * start null where ApiParameter's start empty.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json;

namespace FenviLix.Models
{
    public class DropdownOption
    {
        public string OptionValue { get; set; }
        public string OptionLabel { get; set; }
    }

    public class ApiParameter
    {
        public string Name { get; set; }= string.Empty;
        public string Value { get; set; } = string.Empty;
    }

    public class ApiRequestBody
    {
        public int? StartIndex { get; set; }
        /// <summary>
        /// The property name is lower-case, so its serialized key keeps that casing unless a naming
        /// policy changes it.
        /// </summary>
        public int? length { get; set; }
        /// <summary>
        /// It starts as an empty list, so callers can Add parameters without a null check.
        /// </summary>
        public List<ApiParameter> Parameters { get; set; } = new List<ApiParameter>();
        public bool ReturnResult { get; set; } = true;
    }

    public class ContractTypeOptions
    {
        public string TypeName { get; set; }
        public int TypeID { get; set; }
    }

    //Dynamic Field Rendring

    public class DropdownItem
    {
        public string TypeName { get; set; }
        public int TypeID { get; set; }
    }

    public class DropdownRequestBody
    {
        public List<ApiParameters> Parameters { get; set; } = new List<ApiParameters>();
        public bool ReturnResult { get; set; } = true;
    }

    public class ApiParameters
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
