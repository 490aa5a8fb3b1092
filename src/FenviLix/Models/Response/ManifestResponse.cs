/*
 * Holds the deployment manifest as plain string properties: login type, API address, CI version,
 * and one string per optional module, component or feed connector.
 */
namespace FenviLix.Models.Response;

public class ManifestResponse
{
    public string LoginType { get; set; }
    public string ApiUrl { get; set; }
    public string CiVersion { get; set; }
    /// <summary>
    /// Module and connector entries are strings rather than booleans, so any meaning is read from
    /// their text elsewhere.
    /// </summary>
    public string POModule { get; set; }
    public string SolicitationModule { get; set; }
    public string DocCollabModule { get; set; }
    public string MassSignJobsModule { get; set; }
    public string VisdomPlusComponent { get; set; }
    public string ExternalEsignConnector { get; set; }
    public string OFACFeedConnector { get; set; }
    public string SAMFeedConnector { get; set; }
    public string DNBFeedConnector { get; set; }
    public string BackupManagerComponent { get; set; }
}
