/*
 * Uploads a file as a multipart POST through AppService, passing the register, employee and filter
 * field values with it. It reports success on the console; a failed status throws with the server's error body.
 */
using FenviLix.Services;
using Microsoft.AspNetCore.Components;
using System.IO;
using System.Net.Http;



namespace FenviLix.Components
{
    public class DynamicFileImporter : ComponentBase
    {
        private readonly AppService _appService;
        public DynamicFileImporter(AppService appService)
        {
            _appService = appService;
        }

        [Parameter]
        public string Endpoint { get; set; }

        [Parameter]
        public string RecordId  { get; set; }
        public async Task UploadFileAsync(string fileName,Stream fileStream,string endpoint, string RegisterId , string EmployeeID , string filterfieldName)
        {
            var response = await _appService.SendMultipartRequest(endpoint, HttpMethod.Post, fileStream, fileName, RegisterId, EmployeeID, filterfieldName,"");

            if (response.IsSuccessStatusCode)
            {
                Console.WriteLine("Archive upload sucessfully ");
            }
            else
            {
                // A failed status throws with the error body, so the caller marks the file Failed.
                throw new HttpRequestException("Error upload archive: " + await response.Content.ReadAsStringAsync());
            }
        }
    }
}
