/*
 * The CSSAPI endpoints of each module, by module key, with the table, key field and view the
 * record detail page reads. The stored procedures are the same for every module.
 */
namespace FenviLix.Models
{
    /// <summary>
    /// Holds one module's paths and names. The first six have no default and are set for each
    /// module in the registry. The last three default to paths shared by every module.
    /// </summary>
    public class EndpointSet
    {
        public string UploadFile { get; set; }
        public string TableName { get; set; }
        public string PrimaryKey { get; set; }
        /// <summary>
        /// For requests, solicitations and purchaseorders, GetRecord points at a vw_ view rather
        /// than the table in TableName, so the record read and the table name can differ.
        /// </summary>
        public string GetRecord { get; set; }
        public string FileList { get; set; }
        public string DownloadFile { get; set; }
        public string FieldMeta { get; set; } = "/CSSAPI/v2/SP/971D6089-828F-46D3-951F-7BF1387C5728/Exec";
        public string DropdownCatalog { get; set; } = "/CSSAPI/v2/SP/DropdownOptions/Exec";
        public string ContractTypes { get; set; } = "/CSSAPI/v2/ContractTypes/Get";
    }

    public static class EndpointRegistry
    {
        /// <summary>
        /// Keys are lowercase module names, and a Dictionary built this way compares keys
        /// case-sensitively, so "Contracts" is not found. Only the reference is readonly: entries
        /// and their settable properties can still change at run time, and every reader sees the
        /// change.
        /// </summary>
        public static readonly Dictionary<string, EndpointSet> Modules = new()
        {
            ["contracts"] = new EndpointSet { UploadFile = "/CSSAPI/v2/Contracts/UploadFile", TableName = "tblContracts", PrimaryKey = "Contract_ID",
                GetRecord = "/CSSAPI/v2/Contracts/Get", FileList = "/CSSAPI/v2/Contracts/Files", DownloadFile = "/CSSAPI/v2/Contracts/DownloadFile" },
            ["requests"] = new EndpointSet { UploadFile = "/CSSAPI/v2/Requests/UploadFile", TableName = "tblContractExternalRequest", PrimaryKey = "RequestID",
                GetRecord = "/CSSAPI/v2/vw_ContractExternalRequest/Get", FileList = "/CSSAPI/v2/Requests/Files", DownloadFile = "/CSSAPI/v2/Requests/DownloadFile" },
            ["solicitations"] = new EndpointSet { UploadFile = "/CSSAPI/v2/Solicitations/UploadFile", TableName = "tblSolicitations", PrimaryKey = "SolicitationID",
                GetRecord = "/CSSAPI/v2/vw_Solicitations_All/Get", FileList = "/CSSAPI/v2/Solicitations/Files", DownloadFile = "/CSSAPI/v2/Solicitations/DownloadFile" },
            ["purchaseorders"] = new EndpointSet { UploadFile = "/CSSAPI/v2/PurchaseOrders/UploadFile", TableName = "tblPurchaseOrders", PrimaryKey = "POID",
                GetRecord = "/CSSAPI/v2/vw_PO_view_sum/Get", FileList = "/CSSAPI/v2/PurchaseOrders/Files", DownloadFile = "/CSSAPI/v2/PurchaseOrders/DownloadFile" },
            ["employees"] = new EndpointSet { UploadFile = "/CSSAPI/v2/Employees/UploadFile", TableName = "tblEmployees", PrimaryKey = "EmployeeID",
                GetRecord = "/CSSAPI/v2/Employees/Get", FileList = "/CSSAPI/v2/Employees/Files", DownloadFile = "/CSSAPI/v2/Employees/DownloadFile" }
        };
    }
}
