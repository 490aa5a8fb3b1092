/*
 * The CSSAPI endpoints of each module, by module key.
 */
namespace FenviLix.Models
{
    public class EndpointSet
    {
        public string UpdloadFile { get; set; }
    }

    public static class EndpointRegistry
    {
        public static readonly Dictionary<string, EndpointSet> Modules = new()
        {
            ["contracts"] = new EndpointSet { UpdloadFile = "/CSSAPI/v2/Contracts/UploadFile" },
            ["requests"] = new EndpointSet { UpdloadFile = "/CSSAPI/v2/Requests/UploadFile" },
            ["solicitations"] = new EndpointSet { UpdloadFile = "/CSSAPI/v2/Solicitations/UploadFile" },
            ["purchaseorders"] = new EndpointSet { UpdloadFile = "/CSSAPI/v2/PurchaseOrders/UploadFile" },
            ["employees"] = new EndpointSet { UpdloadFile = "/CSSAPI/v2/Employees/UploadFile" }
        };
    }
}
