/*
 * The record detail page at /DetailsForm/{id}?moduleType=&contractType=&title=, which a grid row
 * opens. It hosts DynamicForm and, after the first render, loads through it the module's fields
 * (grouped into sections), the record's values, the dropdown labels, the contract type and the
 * record's attachments. Download saves a file through IFileSaver; Upload sends one and lists it.
 */
using FenviLix.Components;
using FenviLix.Models;
using FenviLix.Service;
using FenviLix.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace FenviLix.Page
{
    [Route("/DetailsForm/{Id}")]
    public class DetailManager : ComponentBase
    {
        [Parameter] public string Id { get; set; }
        [SupplyParameterFromQuery] public string ModuleType { get; set; }
        [SupplyParameterFromQuery] public string ContractType { get; set; }
        [SupplyParameterFromQuery] public string Title { get; set; }

        [Inject] private AppState AppState { get; set; }
        [Inject] private IFileSaver FileSaver { get; set; }

        private DynamicForm form;
        private Dictionary<string, List<DynamicFieldApi>> sections = new();
        private Dictionary<string, object> values = new();
        private Dictionary<string, Dictionary<string, string>> catalogs = new();
        private List<UploadModel> files = new();
        private string contractTypeName;
        private string message;

        // The grid sends "employee" and "purchaseorder", the registry's keys are plural.
        private EndpointSet Endpoints => EndpointRegistry.Modules.GetValueOrDefault(ModuleType ?? "") ?? EndpointRegistry.Modules.GetValueOrDefault(ModuleType + "s");

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<FenviLix.Components.UI.SectionHeader>(0);
            __builder.AddComponentParameter(1, "Title", Title ?? "Detail");
            __builder.CloseComponent();

            __builder.OpenComponent<DynamicForm>(2);
            __builder.AddComponentParameter(3, "Endpoint", Endpoints?.FieldMeta);
            __builder.AddComponentParameter(4, "RecordId", Id);
            __builder.AddComponentParameter(5, "OnGroupedFieldsReady", EventCallback.Factory.Create<Dictionary<string, List<DynamicFieldApi>>>(this, grouped => sections = grouped));
            __builder.AddComponentReferenceCapture(6, value => form = (DynamicForm)value);
            __builder.CloseComponent();

            if (contractTypeName != null)
            {
                __builder.OpenElement(7, "p");
                __builder.AddContent(8, "Type: " + contractTypeName);
                __builder.CloseElement();
            }

            foreach (var section in sections)
            {
                __builder.OpenElement(10, "fieldset");
                __builder.AddAttribute(11, "class", "detail-section");
                __builder.OpenElement(12, "legend");
                __builder.AddContent(13, section.Key);
                __builder.CloseElement();
                foreach (var field in section.Value)
                {
                    __builder.OpenElement(14, "div");
                    __builder.AddAttribute(15, "class", "detail-field");
                    __builder.OpenElement(16, "label");
                    __builder.AddContent(17, field.DisplayName);
                    __builder.CloseElement();
                    __builder.OpenElement(18, "span");
                    __builder.AddContent(19, ValueOf(field));
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                __builder.CloseElement();
            }

            __builder.OpenElement(20, "fieldset");
            __builder.AddAttribute(21, "class", "detail-section");
            __builder.OpenElement(22, "legend");
            __builder.AddContent(23, "Attachments");
            __builder.CloseElement();
            __builder.OpenElement(24, "ul");
            foreach (var file in files)
            {
                __builder.OpenElement(25, "li");
                __builder.AddContent(26, file.FileName + " ");
                __builder.OpenElement(27, "button");
                __builder.AddAttribute(28, "onclick", EventCallback.Factory.Create(this, () => DownloadAsync(file.FileName)));
                __builder.AddContent(29, "Download");
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.OpenComponent<InputFile>(30);
            __builder.AddComponentParameter(31, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, UploadAsync));
            __builder.CloseComponent();
            __builder.OpenElement(32, "p");
            __builder.AddContent(33, message);
            __builder.CloseElement();
            __builder.CloseElement();
        }

        // The text of a field's value; a dropdown shows the label of its value.
        private string ValueOf(DynamicFieldApi field)
        {
            var value = values.TryGetValue(field.DataKey ?? "", out var v) ? v?.ToString() ?? "" : "";
            return catalogs.TryGetValue(field.DataKey ?? "", out var options) && options.TryGetValue(value, out var label) ? label : value;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender || Endpoints == null)
                return;
            var set = Endpoints;
            await form.FetchFieldMetaAsync(set.FieldMeta, new ApiRequestBody
            {
                Parameters = new List<ApiParameter>
                {
                    new ApiParameter { Name = "tableName", Value = set.TableName },
                    new ApiParameter { Name = "contractType", Value = ContractType ?? "0" }
                }
            });
            values = await form.FetchFieldValuesAsync(set.GetRecord, DynamicApiRequestBuilder.Build(new() { [set.PrimaryKey] = Id }));
            foreach (var field in sections.Values.SelectMany(f => f).Where(f => f.FieldType == "Dropdown"))
                catalogs[field.DataKey] = await form.FetchDropdownCatalogAsync(set.DropdownCatalog, set.TableName, field.DataKey, field.FieldGUID);
            contractTypeName = (await form.GetContractTypeDropdownAsync(set.ContractTypes, new { }))
                .FirstOrDefault(t => t.TypeID.ToString() == ContractType)?.TypeName;
            files = await form.FetchFileValuesAsync(set.FileList, new { RegisterId = Id });
            StateHasChanged();
        }

        private async Task DownloadAsync(string fileName)
        {
            var file = await form.DownloadFileBytesAsync(Endpoints.DownloadFile, new { RegisterId = Id, FileName = fileName });
            var path = await FileSaver.SaveFile(file.FileName, file.Bytes);
            message = path == null ? "" : "Saved " + path;
        }

        private async Task UploadAsync(InputFileChangeEventArgs e)
        {
            var set = Endpoints;
            await using var stream = e.File.OpenReadStream(long.MaxValue);
            await form.UploadFileAsync(e.File.Name, stream, set.UploadFile, Id, AppState.EmpID, set.PrimaryKey, ModuleType);
            files = await form.FetchFileValuesAsync(set.FileList, new { RegisterId = Id });
        }
    }
}
